/*
 * Checks the ledger's account posting list, its running balance and state change, the recent
 * voucher query, the edit date dialog for copied or undone entries, and the journal navigation
 * parameters. Page builds one page of postings in JSON, and ListPostings answers the opening
 * balance request and the paged request, choosing the page by the PageNumber in the request body.
 * The list is refreshed and the test waits until all three postings from both pages are present
 * and the period total is set, then reads the recorded request bodies. The other tests hook a
 * context, navigate with parameters and assert on alerts, commands or opened views.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.Ledger;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels;
using Newtonsoft.Json.Linq;
using Xunit;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 040: the ledger's listing of an account's postings with its running balance and their change of state, the recent vouchers
    /// and the date of a copied or undone journal entry. (The transaction list dialog, the transaction tab and
    /// the start page's company detail hold grid-typed members, so they load only where WPF does; the
    /// listing they build is driven here as they build it.)
    /// </summary>
    public class LedgerTests
    {
        /// <summary>
        /// Each amount becomes a USD posting with equal base and original amounts, id "T" + page +
        /// index and date day (page + index) of February 2026; Page(1, 100, -30) gives T10 = 100 on
        /// the 1st and T11 = -30 on the 2nd, Page(2, 5) gives T20 = 5 on the 2nd. The day is a
        /// single digit, so page + index must stay under 10, and the paging totals are fixed at 2
        /// pages and 3 records whatever is passed.
        /// </summary>
        private static string Page(int page, params int[] amounts)
        {
            var rows = string.Join(",", amounts.Select((a, i) => "{\"GltId\":\"T" + page + i + "\",\"CurId\":\"USD\",\"GltAmountBase\":" + a + ",\"GltAmountOrig\":" + a + ",\"GltDateTran\":\"2026-02-0" + (page + i) + "T00:00:00\"}"));
            return "{\"Result\":[" + rows + "],\"PageNumber\":" + page + ",\"PageSize\":" + amounts.Length + ",\"RequestedPageSize\":2,\"TotalPages\":2,\"TotalRecords\":3}";
        }

        /// <summary>The postings of an account's sub-account, as the transaction list dialog and tab build their list.</summary>
        private static async Task<TransactionPreviewViewModel> ListPostings(ModuleHost host, string openingBalance, bool runningBalanceChecked)
        {
            // The paged reply reads PagedRequest.PageNumber from the request body: page 2 gets the
            // single 5, any other page, including a missing number, gets 100 and -30.
            host.Answer("GetRunningBalanceUptoTransLine", openingBalance)
                .Answer("GetTransactionsByAccountCodePaged", body => (int?)JObject.Parse(body).SelectToken("PagedRequest.PageNumber") == 2 ? Page(2, 5) : Page(1, 100, -30));
            // TransactionState and AuxValue are set here so their values can be found again in the
            // request body; AuxValue AUX1 is checked by the first test.
            var filter = new GLTransactionFilter { AccountCode = "1000", AccountingCompanyId = "C1", FromDate = new DateTime(2026, 1, 1), ToDate = new DateTime(2026, 3, 31), TransactionState = TransactionState.PostedRevised, AuxValue = "AUX1" };
            var list = new TransactionPreviewViewModel(new NavigationContext("Ledger", Constants.TransactionListDialogView), filter, null, new DateTime(2026, 1, 1), "CH1", AccountingCompanyType.VGL, runningBalanceChecked);
            list.Refresh();
            // Three rows come only once both pages have loaded, and a nonzero period total shows
            // the totals have been worked out.
            await ModuleHost.Until(() => list.Count() == 3 && list.TotalPeriodAccountBalance != 0m);
            return list;
        }

        [Fact]
        public async Task AnAccountsPostingsAreListedPageByPageWithTheRunningBalanceCarriedFromItsOpeningBalance()
        {
            using (var host = new ModuleHost())
            {
                var list = await ListPostings(host, "{\"RunningBalanceBase\":1000,\"RunningBalanceOrig\":900,\"DistinctCurrencies\":1}", false);

                var filter = JObject.Parse(host.BodyOf("GetTransactionsByAccountCodePaged"))["RequestEntity"];
                Assert.Equal("1000", (string)filter["AccountCode"]);
                Assert.Equal("AUX1", (string)filter["AuxValue"]);
                // Single shows the opening balance is asked for once, even though two pages were
                // fetched.
                var opening = JObject.Parse(host.Requests.Single(r => r.PathAndQuery.Contains("GetRunningBalanceUptoTransLine")).Body);
                Assert.Equal("CH1", (string)opening["ChartId"]);
                // The opening balance is asked up to the first posting's date, T10 on 1 February.
                Assert.Equal(new DateTime(2026, 2, 1), (DateTime)opening["GLLineDateTran"]);
                // Starting from the opening base of 1000: 1000 + 100 = 1100, 1100 - 30 = 1070,
                // 1070 + 5 = 1075, carried across the page boundary.
                Assert.Equal(new decimal?[] { 1100m, 1070m, 1075m }, list.Select(t => t.RunningBalance));
                // The period total leaves out the opening balance: 100 - 30 + 5 = 75.
                Assert.Equal(75m, list.TotalPeriodAccountBalance);
                Assert.Empty(host.Dialogs.Alerts);

                list.Refresh();
                // A second Refresh fetches both pages again, four paged calls in all, and the
                // total stays 75 instead of adding up twice.
                await ModuleHost.Until(() => host.Requests.Count(r => r.PathAndQuery.Contains("GetTransactionsByAccountCodePaged")) == 4 && list.Count() == 3);
                Assert.Equal(75m, list.TotalPeriodAccountBalance);
            }
        }

        [Fact]
        public async Task ARunningBalanceAskedForPostingsInSeveralCurrenciesIsRefusedAndNotShown()
        {
            using (var host = new ModuleHost())
            {
                // DistinctCurrencies 2 with the running balance checkbox on is the case that must
                // be refused.
                var list = await ListPostings(host, "{\"RunningBalanceBase\":0,\"RunningBalanceOrig\":50,\"DistinctCurrencies\":2}", true);

                Assert.Equal("Error: Running Balance cannot be calculated.", host.Dialogs.Alerts.Single());
                Assert.False(list.CanCalculateRunningBalance);
                Assert.All(list, t => Assert.Equal(0m, t.RunningBalanceOrig));
                // With an opening base of 0 in this reply, the base running balance is just the
                // cumulative sum 100, 70, 75, while every original-currency running balance is
                // left at 0.
                Assert.Equal(new decimal?[] { 100m, 70m, 75m }, list.Select(t => t.RunningBalance));
            }
        }

        [Fact]
        public async Task PostingsWhoseStateChangeGetsNoAnswerStayListedAndTheFailureIsShown()
        {
            using (var host = new ModuleHost())
            {
                // No reply is registered for UpdateGLTransactionState, so the state change gets no
                // answer.
                host.Answer("GetTransactionsByAccountCodePaged", "{\"Result\":[{\"GltId\":\"T1\",\"CurId\":\"USD\",\"GltAmountBase\":50,\"GltAmountOrig\":50},"
                    + "{\"GltId\":\"T2\",\"CurId\":\"USD\",\"GltAmountBase\":-50,\"GltAmountOrig\":-50}],\"PageNumber\":1,\"PageSize\":2,\"TotalPages\":1,\"TotalRecords\":2}");
                var filter = new GLTransactionFilter { AccountCode = "1000", AccountingCompanyId = "C1", FromDate = new DateTime(2026, 1, 1), ToDate = new DateTime(2026, 3, 31), TransactionState = TransactionState.Valid };
                var list = new TransactionPreviewViewModel(new NavigationContext("Ledger", Constants.TransactionListDialogView), filter, null, new DateTime(2026, 1, 1), "CH1", AccountingCompanyType.VGL, false);
                list.Refresh();
                await ModuleHost.Until(() => list.Count() == 2);
                // Every listed posting is passed as selected, so both ids are sent.
                list.SelectedItemsChanged(new ObservableCollection<TransactionViewModelWrapper>(list));

                list.OpenTransactionsCommand.Execute(null);
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());

                Assert.Equal(new[] { "T1", "T2" }, JObject.Parse(host.BodyOf("UpdateGLTransactionState"))["GltIds"].Select(t => (string)t));
                Assert.Equal("Error: " + Messages.TransactionFailedMessage, host.Dialogs.Alerts.Single());
                // The failed state change leaves both postings in the list.
                Assert.Equal(2, list.Count());
            }
        }

        [Fact]
        public async Task TheRecentVouchersOfTheLastYearAreListedForTheLedgersCompanyType()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetVoucherSummaryListPaged", "{\"Result\":[{\"VoucherId\":\"J1\",\"CoyId\":\"C1\"},{\"VoucherId\":\"J2\",\"CoyId\":\"C1\"}],\"PageNumber\":1,\"PageSize\":2,\"TotalPages\":1,\"TotalRecords\":2}");
                var recent = new RecentVouchersViewModel();
                recent.HookContext(new NavigationContext("Ledger", "RecentVouchersView"));
                await recent.OnNavigatedTo(AccountingCompanyType.VGL);
                await ModuleHost.Until(() => recent.RecentTransaction != null);

                var sent = JObject.Parse(host.BodyOf("GetVoucherSummaryListPaged"));
                // The window runs from 365 days before today to tomorrow, and 20 vouchers are
                // asked for per page.
                Assert.Equal(DateTime.Today.AddDays(-365), (DateTime)sent["RequestEntity"]["FromDate"]);
                Assert.Equal(DateTime.Today.AddDays(1), (DateTime)sent["RequestEntity"]["ToDate"]);
                Assert.Equal(20, (int)sent["PagedRequest"]["PageSize"]);
                Assert.Equal(new[] { "J1", "J2" }, recent.RecentTransaction.Select(v => v.Entity.VoucherId));
            }
        }

        [Fact]
        public async Task ACopiedOrReversedEntrysNewDateMustFollowTheCutOffAndAReversalPostsAtMonthEnd()
        {
            using (var host = new ModuleHost())
            {
                // The cut-off is placed 40 days back so the first selectable day is in the past
                // and today is a valid date.
                var cutOff = DateTime.Today.AddDays(-40);
                DateTime? saved = null;
                var edit = new LedgerEntryEditDateViewModel();
                edit.HookContext(new NavigationContext("Ledger", "LedgerEntryEditDateView"));
                await edit.OnNavigatedTo(new Dictionary<string, object>
                {
                    { Constants.accountingCompanyLedgerCutoffDate, (DateTime?)cutOff },
                    { Constants.dateSavedAction, (Action<DateTime>)(d => saved = d) },
                    { "IsReversal", true },
                    { Constants.callingView, (MainGridMenu?)MainGridMenu.UndoJournalEntry },
                });
                // The title comes from the calling view, UndoJournalEntry.
                Assert.Equal("Undo voucher - Edit Date", edit.Title);
                Assert.Equal(cutOff.AddDays(1), edit.SelectableStartDate);

                // A date on the cut-off itself is refused and the property is reset to null, which
                // leaves SaveCommand disabled.
                edit.TransactionDate = cutOff;
                Assert.Null(edit.TransactionDate);
                Assert.False(edit.SaveCommand.CanExecute(null));
                // Nineteen months ahead is past the 18-month limit and is reset in the same way.
                edit.TransactionDate = DateTime.Now.AddMonths(19);
                Assert.Null(edit.TransactionDate);
                // Only the last two alerts are compared, in the order the two refusals were made.
                Assert.Equal(new[] { "Information: " + Messages.LedgerCutOffDateMessage, "Information: " + Messages.MaximumFromDate18MonthsMessage },
                    host.Dialogs.Alerts.Skip(host.Dialogs.Alerts.Count - 2));

                var chosen = DateTime.Today.AddMonths(1);
                // The first day of next month is chosen; with IsReversal set, the saved date is
                // the last day of that month, e.g. the 28th for a February outside a leap year.
                edit.TransactionDate = new DateTime(chosen.Year, chosen.Month, 1);
                edit.SaveCommand.Execute(null);
                Assert.Equal(new DateTime(chosen.Year, chosen.Month, DateTime.DaysInMonth(chosen.Year, chosen.Month)), saved);
            }
        }

        [Fact]
        public void AVouchersLinkOpensItsJournalTabWithTheVoucherAndAnInvoicesVoucherItsPreviousYearJournalWithItsCompany()
        {
            // The tabs' journal details hold grid-typed members, so they load only where WPF does; what they are
            // opened with is checked here.
            using (var host = new ModuleHost())
            {
                var views = ServiceLocator.Current.GetInstance<IModuleService>();
                views.RegisterModule(new ModuleInfo("Ledger", null));
                // Both tab views are registered so the navigation calls reach the recorded shell.
                views.RegisterView<object>("Ledger", "LedgerTabView");
                views.RegisterView<object>("Ledger", "PreviousYearJournalLedgerTabView");
                var opened = host.UseShell();
                var navigation = ServiceLocator.Current.GetInstance<IModuleNavigationService>().Ledger;
                var voucher = new Dictionary<string, object> { { "voucherId", "JV100" }, { "accountingCompanyId", "C1" }, { "voucherType", "X" } };

                navigation.CreateVesselAccountLedger(voucher, "JV100C1");
                navigation.JournalLedgerNavigation("C2", "JV200", null);

                Assert.Equal(new[] { "Ledger/LedgerTabView", "Ledger/PreviousYearJournalLedgerTabView" }, opened.Select(o => o.Item1));
                // CreateVesselAccountLedger passes on the caller's own dictionary instance, while
                // JournalLedgerNavigation builds a new dictionary from its company and voucher
                // arguments.
                Assert.Same(voucher, opened[0].Item2);
                var journal = Assert.IsType<Dictionary<string, object>>(opened[1].Item2);
                Assert.Equal("C2", journal["accountingCompanyId"]);
                Assert.Equal("JV200", journal["voucherId"]);
            }
        }
    }
}
