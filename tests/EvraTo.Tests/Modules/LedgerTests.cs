using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Common.ModuleNavigation.Ledger;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Ledger.ViewModel.Start;
using EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels;
using EvraTo.Framework.Ledger.ViewModel.Start.VesselGeneralLedger;
using Newtonsoft.Json.Linq;
using Xunit;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 040: the ledger's transaction listing of an account with its running balance, the search by
    /// dates, the recent vouchers and the date of a copied or undone journal entry.
    /// </summary>
    public class LedgerTests
    {
        private const string TwoPostings = "{\"Result\":[{\"GltId\":\"T1\",\"CurId\":\"USD\",\"GltAmountBase\":100,\"GltAmountOrig\":90,\"GltDateTran\":\"2026-02-03T00:00:00\"},"
            + "{\"GltId\":\"T2\",\"CurId\":\"USD\",\"GltAmountBase\":-30}],\"PageNumber\":1,\"PageSize\":2,\"TotalPages\":1,\"TotalRecords\":2}";

        private static async Task<TransactionListDialogViewModel> OpenAccount(ModuleHost host, string openingBalance)
        {
            host.Answer("GetAccountingCompanyById", "{\"CoyId\":\"C1\",\"CoyCurr\":\"USD\",\"CoyLocalCurr\":\"EUR\"}")
                .Answer("GetRunningBalanceUptoTransLine", openingBalance)
                .Answer("GetTransactionsByAccountCodePaged", TwoPostings);
            var dialog = new TransactionListDialogViewModel();
            dialog.HookContext(new NavigationContext("Ledger", Constants.TransactionListDialogView));
            await dialog.OnNavigatedTo(new Dictionary<string, object>
            {
                { Constants.SelectedAux, new AccountBalanceAuxDetailResponseViewModel(new AccountBalanceAuxDetailResponse { ShortCode = "AUX1" }, null) },
                { Constants.AuxDetailRequest, new AuxDetailRequest { CoyId = "C1", AccountId = "1000", DateFrom = new DateTime(2026, 1, 1), DateTo = new DateTime(2026, 3, 31), IsVessel = true } },
                { Constants.AccountDescription, "Cash" },
            });
            await ModuleHost.Until(() => dialog.TransactionListControl?.TransactionList?.Count() == 2);
            return dialog;
        }

        [Fact]
        public async Task AnAccountsPostingsAreListedWithTheRunningBalanceCarriedFromItsOpeningBalance()
        {
            using (var host = new ModuleHost())
            {
                var dialog = await OpenAccount(host, "{\"RunningBalanceBase\":1000,\"RunningBalanceOrig\":900,\"DistinctCurrencies\":1}");
                var list = dialog.TransactionListControl;

                var filter = JObject.Parse(host.BodyOf("GetTransactionsByAccountCodePaged"))["RequestEntity"];
                Assert.Equal("1000", (string)filter["AccountCode"]);
                Assert.Equal("C1", (string)filter["AccountingCompanyId"]);
                Assert.Equal("AUX1", (string)filter["AuxValue"]);
                var opening = JObject.Parse(host.BodyOf("GetRunningBalanceUptoTransLine"));
                Assert.Equal(new DateTime(2026, 2, 3), (DateTime)opening["GLLineDateTran"]);
                Assert.Equal(new decimal?[] { 1100m, 1070m }, list.TransactionList.Select(t => t.RunningBalance));
                await ModuleHost.Until(() => list.TransactionList.TotalPeriodAccountBalance == 70m);
                Assert.Equal(70m, list.TransactionList.TotalPeriodAccountBalance);
                Assert.Equal("1000 - Cash", list.SelectedAccount);
                Assert.Equal("LOCAL\nAMOUNT (EUR)", list.LocalAmountCurrency);
                Assert.False(dialog.IsEntity);
                Assert.Empty(host.Dialogs.Alerts);
            }
        }

        [Fact]
        public async Task AskingForTheRunningBalanceOfPostingsInSeveralCurrenciesIsRefused()
        {
            using (var host = new ModuleHost())
            {
                var dialog = await OpenAccount(host, "{\"RunningBalanceBase\":0,\"RunningBalanceOrig\":0,\"DistinctCurrencies\":2}");
                var list = dialog.TransactionListControl;
                Assert.Empty(host.Dialogs.Alerts);

                var column = list.AdditionalColumnsWrapper.Single(c => Equals(c.AdditionalColumn, LedgerListAdditionalColumnsEnum.RunningBalance));
                column.IsSelected = true;
                list.AdditionalColumnCheckUncheckedCommand.Execute(column);

                Assert.True(list.IsRunningBalanceOrigChecked);
                Assert.Equal("Error: Running Balance cannot be calculated.", host.Dialogs.Alerts.Single());
                Assert.All(list.TransactionList, t => Assert.Equal(0m, t.RunningBalanceOrig));
            }
        }

        [Fact]
        public async Task ASearchNeedsAFromDateNotAfterItsToDateAndThenListsThatPeriod()
        {
            using (var host = new ModuleHost())
            {
                var dialog = await OpenAccount(host, "{\"RunningBalanceBase\":0,\"DistinctCurrencies\":1}");

                dialog.FromDate = new DateTime(2026, 4, 1);
                Assert.False(dialog.SearchCommand.CanExecute(null));
                Assert.Equal("From Date should be less than or equal to To Date.", dialog[nameof(dialog.FromDate)]);
                dialog.FromDate = null;
                Assert.False(dialog.SearchCommand.CanExecute(null));
                Assert.Equal("From date is missing.", dialog[nameof(dialog.FromDate)]);

                dialog.FromDate = new DateTime(2026, 3, 1, 15, 0, 0);
                dialog.SearchCommand.Execute(null);
                await ModuleHost.Until(() => host.Requests.Count(r => r.PathAndQuery.Contains("GetTransactionsByAccountCodePaged")) == 2);

                var filter = JObject.Parse(host.BodyOf("GetTransactionsByAccountCodePaged"))["RequestEntity"];
                Assert.Equal(new DateTime(2026, 3, 1), (DateTime)filter["FromDate"]);
                Assert.Equal(new DateTime(2026, 3, 31), (DateTime)filter["ToDate"]);
                Assert.Equal("AUX1", (string)filter["AuxValue"]);
            }
        }
        [Fact]
        public async Task AVesselCompanyChosenOnTheStartPageOpensWithItsCountsAndEntriesAllowedAfterItsCutOff()
        {
            using (var host = new ModuleHost())
            {
                ServiceLocator.Current.GetInstance<IModuleService>().GlobalSettings = new GlobalSettings { AccVesselTransactionThresholdDays = 5 };
                host.Answer("GetAccountingCompanyById", "{\"CoyId\":\"C1\",\"CoyGeneralLedgerCutoffDate\":\"2026-03-31T00:00:00\",\"VesselManagementDetail\":[{\"WelnerenManageStart\":\"2020-01-10T00:00:00\"}]}")
                    .Answer("GetEntityPrepaymentsCount", "4")
                    .Answer("GetGLVoucherCountByStatus", "{\"AwaitingApprovalCount\":2,\"RejectedCount\":1,\"DraftCount\":3}");
                var context = new NavigationContext("Ledger", "LedgerStartMainView");
                var item = new StartItemViewModel(context);

                item.Refresh(new AccountingCompanyPreviewWrapperViewModel(new AccountingCompanyPreview { AccountingCompanyId = "C1" }, context));
                await ModuleHost.Until(() => (item.Parameter as LedgerViewModel)?.IsActionsAllowed == true);

                var ledger = (LedgerViewModel)item.Parameter;
                Assert.Equal(new DateTime(2026, 4, 6), ledger.ActionAllowanceDate);
                Assert.Equal(4, ledger.PrepaymentsCount);
                Assert.Equal(new[] { 2, 1, 3 }, new[] { ledger.AwaitingApprovalCount, ledger.RejectedVoucherCount, ledger.DraftVoucherCount });
                Assert.Contains("value=2026-04-01T", Uri.UnescapeDataString(host.Requests.Single(r => r.PathAndQuery.Contains("GetGLVoucherCountByStatus")).PathAndQuery));
                Assert.Empty(host.Dialogs.Alerts);
            }
        }

        [Fact]
        public async Task AVesselCompanyNotYetUnderManagementOpensWithEntriesBarredAndTheUserTold()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetAccountingCompanyById", "{\"CoyId\":\"C1\",\"VesselManagementDetail\":[{\"WelnerenManageStart\":\"2099-01-01T00:00:00\"}]}");
                var context = new NavigationContext("Ledger", "LedgerStartMainView");
                var item = new StartItemViewModel(context);

                item.Refresh(new AccountingCompanyPreviewWrapperViewModel(new AccountingCompanyPreview { AccountingCompanyId = "C1" }, context));
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());

                Assert.Equal(Messages.ManagementStartDateGreaterThanToday, host.Dialogs.Alerts.Single());
                await ModuleHost.Until(() => item.Parameter is LedgerViewModel);
                Assert.False(((LedgerViewModel)item.Parameter).IsActionsAllowed);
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
                Assert.Equal("Undo voucher - Edit Date", edit.Title);
                Assert.Equal(cutOff.AddDays(1), edit.SelectableStartDate);

                edit.TransactionDate = cutOff;
                Assert.Null(edit.TransactionDate);
                Assert.False(edit.SaveCommand.CanExecute(null));
                edit.TransactionDate = DateTime.Now.AddMonths(19);
                Assert.Null(edit.TransactionDate);
                Assert.Equal(new[] { "Information: " + Messages.LedgerCutOffDateMessage, "Information: " + Messages.MaximumFromDate18MonthsMessage },
                    host.Dialogs.Alerts.Skip(host.Dialogs.Alerts.Count - 2));

                var chosen = DateTime.Today.AddMonths(1);
                edit.TransactionDate = new DateTime(chosen.Year, chosen.Month, 1);
                edit.SaveCommand.Execute(null);
                Assert.Equal(new DateTime(chosen.Year, chosen.Month, DateTime.DaysInMonth(chosen.Year, chosen.Month)), saved);
            }
        }
    }
}
