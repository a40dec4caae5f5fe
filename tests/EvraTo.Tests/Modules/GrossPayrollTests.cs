/*
 * Covers gross payroll view models: the start screen and overview, crew summaries, client and
 * pay-centre maintainers, validations, fund requests, report dialogs, allotments, static input
 * edits and the payroll tracker. Tests register canned answers on a ModuleHost, attach or hook a
 * navigation context, and drive commands or properties. They poll with ModuleHost.Until before
 * asserting on recorded requests, alerts or view-model state. Several tests add a Task.Delay after
 * a wait, so that late work such as a stale load or a duplicate request has time to show before
 * the assertion. OpenSigningCompanies is the shared setup for the two signing company tests.
 */
using System;
using System.Collections.Generic;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll;
using EvraTo.Framework.GrossPayroll.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Start;
using EvraTo.Framework.GrossPayroll.ViewModel.Start.Operations.Validations;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using EvraTo.Framework.GrossPayroll.ViewModel.Start.Maintainer.ClientSetup;
using EvraTo.Framework.GrossPayroll.ViewModel.Start.Maintainer.PayCenter;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using EvraTo.Framework.GrossPayroll.ViewModel.Start.Overview;
using EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 016: the gross payroll overview lists the payroll fleets and shows this month's vessel counts.
    /// </summary>
    public class GrossPayrollTests
    {
        [Fact]
        public async Task TheOverviewListsThePayrollFleetsAndShowsThisMonthsPayrollCounts()
        {
            using (var host = new ModuleHost())
            {
                // Two fleets, both with MenuItemType 1, plus a vessel count answer whose two
                // figures are checked below.
                host.Answer("GetPayrollMenuTree", "[{\"Identifier\":\"F1\",\"Description\":\"North Fleet\",\"MenuItemType\":1},{\"Identifier\":\"F2\",\"Description\":\"South Fleet\",\"MenuItemType\":1}]")
                    .Answer("GetOverallPayrollStatusVesselCount", "{\"TotalVesselCount\":28,\"AwaitingReviewInOfficeCount\":4}");
                // The start view model comes from the locator, and ViewModelBinder.Attach binds it
                // to a context with no navigation parameters.
                var start = ViewModelLocator.GrossPayrollStartViewModel;
                ViewModelBinder.Attach(start, new NavigationContext("GrossPayroll", "GrossPayrollStartView"), null);
                await ModuleHost.Until(() => start.Items != null);
                // The overview tab is found among Items by type; Single fails if there are none or
                // more than one.
                var overview = start.Items.OfType<GrossPayrollOverviewTabViewModel>().Single();
                // Both the counts and the side filter load asynchronously; the test waits until
                // both are in, so the assertions below see the final data.
                await ModuleHost.Until(() => overview.OverallVesselCount != null && start.SideFilterView.First().Items.Count() == 2);

                var fleets = start.SideFilterView.Single();
                Assert.Equal("Payroll Fleets", start.SelectedItemDisplayText);
                // Each side filter item is cast to the payroll hierarchy view model to read the
                // description of the entity it wraps.
                Assert.Equal(new[] { "North Fleet", "South Fleet" }, fleets.Items.Select(f => ((PayrollHierarchyItemViewModel)f).Entity.Description));
                Assert.Equal(28, overview.OverallVesselCount.Entity.TotalVesselCount);
                Assert.Equal(4, overview.OverallVesselCount.Entity.AwaitingReviewInOfficeCount);
                // The first day of the current month; only its year and month are compared.
                var month = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
                // The request path is URL-decoded before matching. The query key is used as it
                // stands in the code and is expected to hold, for example, "2026-03" for a run in
                // March 2026.
                Assert.Contains("seletedMonth=" + month.ToString("yyyy-MM"), Uri.UnescapeDataString(host.Requests.Last(r => r.PathAndQuery.Contains("GetOverallPayrollStatusVesselCount")).PathAndQuery));
                // The MenuItemType of the fleets is sent in the vessel count request body as the
                // integer 1.
                Assert.Equal(1, (int)JObject.Parse(host.BodyOf("GetOverallPayrollStatusVesselCount"))["MenuItemType"]);
                // A clean load raises no alert dialogs.
                Assert.Empty(host.Dialogs.Alerts);
            }
        }

        [Fact]
        public async Task AClientsVesselsAreInPlaceOnceThePayrollHasAwaitedThem()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetVesselDetailsByClientId", "[{\"ClientIdentifier\":\"CL1\",\"VesselIdentifier\":\"V1\",\"VesselName\":\"Aurora\"}]");
                // The fully qualified names select the common view model type and the gross
                // payroll contract type.
                var client = new EvraTo.Framework.Common.Module.ViewModelBase.ClientSetUpResponseViewModel(
                    new EvraTo.Contracts.Custom.GrossPayroll.ClientSetUpResponse { ClientIdentifier = "CL1" }, new NavigationContext("GrossPayroll", "PayrollItemView"));

                // GetVesselDetails is awaited directly, so the vessels must be in place when it
                // returns, with no polling.
                await client.GetVesselDetails(client);

                Assert.Equal(new[] { "V1" }, client.VesselDetails.Select(v => v.VesselIdentifier));
            }
        }

        [Fact]
        public async Task AMultiVesselCrewSummaryListsAndTotalsACashAdvanceWhosePsnCodeDiffersFromItsPayScaleId()
        {
            using (var host = new ModuleHost())
            {
                // A single deduction line whose PayscaleId and PsnCode differ; the summary must
                // still list it and include it in the total.
                host.Answer("GetPayrollCrewTransactionById_MV", "[{\"PayScaleItemPayAttribute\":0,\"TransactionName\":\"Cash Advance\",\"PayscaleId\":\"<CASHADV>\",\"PsnCode\":\"CA\",\"Cost\":-30}]");
                var summary = new CrewSummaryStartViewModel_MV();
                summary.HookContext(new NavigationContext("GrossPayroll", "CrewSummaryStartView_MV"));
                // The multi-vessel summary takes its period, crew and client from these keys, plus
                // an IsCrewOffsigner flag.
                await summary.OnNavigatedTo(new Dictionary<string, object>
                {
                    { "PayRollPeriodDate", new PayrollPeriodHeader { PayId = "P1" } },
                    { "CrewDetail", new PayrollCrewSummaryResponse { CrewId = "CR1", PpcId = "PPC1" } },
                    { "ClientDetail", new ClientSetUpResponse { ClientIdentifier = "CL1" } },
                    { "IsCrewOffsigner", false },
                });
                // The pay summary list is filled last, so a non-empty list means the transactions
                // have been sorted into their lists.
                await ModuleHost.Until(() => summary.PaySummaryList != null && summary.PaySummaryList.Any());

                // The listed name comes from the transaction's TransactionName.
                Assert.Equal(new[] { "Cash Advance" }, summary.DeductionList.Select(t => t.PayScaleItemName));
                // The cost keeps its negative sign in the deduction total, so -30 stays -30m.
                Assert.Equal(-30m, summary.CrewBalanceSummaryDetail.TotalDeduction);
            }
        }

        [Fact]
        public async Task ACrewSummaryListsAndTotalsACashAdvanceWhosePsnCodeDiffersFromItsPayScaleId()
        {
            using (var host = new ModuleHost())
            {
                // The single-vessel screen calls the service name without the _MV suffix and gets
                // the same cash advance line.
                host.Answer("GetPayrollCrewTransactionById", "[{\"PayScaleItemPayAttribute\":0,\"TransactionName\":\"Cash Advance\",\"PayscaleId\":\"<CASHADV>\",\"PsnCode\":\"CA\",\"Cost\":-30}]");
                var summary = new CrewSummaryStartViewModel();
                summary.HookContext(new NavigationContext("GrossPayroll", "CrewSummaryStartView"));
                // This summary takes the vessel from the client detail and has no IsCrewOffsigner
                // entry.
                await summary.OnNavigatedTo(new Dictionary<string, object>
                {
                    { "PayRollPeriodDate", new PayrollPeriodHeader { PayId = "P1" } },
                    { "CrewDetail", new PayrollCrewSummaryResponse { CrewId = "CR1", PpcId = "PPC1" } },
                    { "ClientDetail", new ClientSetUpResponse { ClientIdentifier = "CL1", VesselIdentifier = "V1" } },
                });
                await ModuleHost.Until(() => summary.PaySummaryList != null && summary.PaySummaryList.Any());

                Assert.Equal(new[] { "Cash Advance" }, summary.DeductionList.Select(t => t.PayScaleItemName));
                Assert.Equal(-30m, summary.CrewBalanceSummaryDetail.TotalDeduction);
            }
        }

        [Fact]
        public void AnAccountOfAnotherCurrencyTypePickedAfterAForeignDomesticOneIsValid()
        {
            using (new ModuleHost())
            {
                var context = new NavigationContext("GrossPayroll", "PayrollItemView");
                // The line is built with chart CH1 and currency EUR.
                var line = new AccountsResponseCollectionViewModel(new SummaryOfAccountsResponse(), context, "CH1", "EUR");

                // A domestic-currency account in USD, picked on an EUR line, must fail validation.
                line.ChartDetailAccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse { AccountId = "1000", ChartCurrencyType = ChartDetailCurrencyType.DomesticCurrency, ChartCurrencyId = "USD" }, context);
                Assert.False(line.Validate());
                // A multi-currency account then replaces it, and validation must be recomputed
                // from the new account rather than keep the earlier failure.
                line.ChartDetailAccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse { AccountId = "2000", ChartCurrencyType = ChartDetailCurrencyType.MultiCurrency }, context);

                // AccountCode follows the selected account's AccountId.
                Assert.Equal("2000", line.AccountCode);
                Assert.True(line.Validate());
            }
        }

        [Fact]
        public async Task DeletingOneNewlyAddedVesselLeavesTheOtherNewOne()
        {
            using (var host = new ModuleHost())
            {
                // Two existing mappings, M1 and M2, for the same client.
                host.Answer("GetClientVesselDetailsByClientId", "[{\"ClientIdentifier\":\"CL1\",\"ClientVesselMappingId\":\"M1\",\"VesselIdentifier\":\"V1\",\"VesselName\":\"Aurora\"},{\"ClientIdentifier\":\"CL1\",\"ClientVesselMappingId\":\"M2\",\"VesselIdentifier\":\"V2\",\"VesselName\":\"Borealis\"}]");
                var vessels = new VesselMappingCollectionViewModel(new NavigationContext("GrossPayroll", "ClientSetupMaintainerStartView"), "CL1", null);
                await vessels.RefreshAsync();
                // Create makes a new row and Add places it in the collection; the test deletes an
                // existing row between the two additions.
                var first = (ClientVesselDetailViewModel)vessels.Create();
                vessels.Add(first);
                // Deleting M1 first means the new rows are handled after an existing row has been
                // removed.
                vessels.SelectedItem = vessels.First(v => v.ClientVesselMappingId == "M1");
                vessels.DeleteCommand.Execute(null);
                var second = (ClientVesselDetailViewModel)vessels.Create();
                vessels.Add(second);

                vessels.SelectedItem = second;
                // Only the second new row is selected here, so only it may be removed.
                vessels.DeleteCommand.Execute(null);

                // first.ClientVesselMappingId is read at assertion time, so the expected id is
                // whatever Create gave the first new row. M2 and that row must remain, in this
                // order.
                Assert.Equal(new[] { "M2", first.ClientVesselMappingId }, vessels.Select(v => v.ClientVesselMappingId));
            }
        }

        [Fact]
        public async Task ASigningCompanySaveRetriedAfterAFailureSendsTheAddedCompanyOnce()
        {
            using (var host = new ModuleHost())
            {
                // C1 is already mapped, active and default; C2 is the only available company.
                host.Answer("GetMappedSigningCompaniesDetail", "[{\"PsmId\":\"P1\",\"CompanyId\":\"C1\",\"CenId\":\"CEN1\",\"PSMActive\":true,\"PSMDefaultValue\":true}]")
                    .Answer("GetAvailableSigningCompaniesDetail", "[{\"CompanyId\":\"C2\"}]");
                var tab = await OpenSigningCompanies();
                // Drop moves every available company, here only C2, into the mapped list.
                tab.MappedSigningCompanyList.Drop(tab.AvailableSigningCompanyList.ToList());

                // No answer is registered for SaveSigningCompanyDetail, and the test name treats
                // the first save as failed; the second save is the retry.
                tab.SaveCommand.Execute(null);
                await ModuleHost.Until(() => host.Requests.Count(r => r.PathAndQuery.Contains("SaveSigningCompanyDetail")) == 1);
                tab.SaveCommand.Execute(null);
                // Waiting for exact request counts keeps the two saves from overlapping.
                await ModuleHost.Until(() => host.Requests.Count(r => r.PathAndQuery.Contains("SaveSigningCompanyDetail")) == 2);

                var sent = JArray.Parse(host.BodyOf("SaveSigningCompanyDetail"));
                // The retried request must list C1 and C2 once each; a C2 added again by the first
                // attempt would show up here.
                Assert.Equal(new[] { "C1", "C2" }, sent.Select(c => (string)c["CompanyId"]));
            }
        }

        [Fact]
        public async Task ACompanyMappedToAPayCentreWithNoMappedCompaniesIsSaved()
        {
            using (var host = new ModuleHost())
            {
                // No mapped companies are answered, so the pay centre starts with an empty mapped
                // list.
                host.Answer("GetAvailableSigningCompaniesDetail", "[{\"CompanyId\":\"C2\"}]");
                var tab = await OpenSigningCompanies();
                tab.MappedSigningCompanyList.Drop(tab.AvailableSigningCompanyList.ToList());
                // The dropped company is made the default before saving.
                tab.MappedSigningCompanyList.Single().PSMDefault = true;

                tab.SaveCommand.Execute(null);
                await ModuleHost.Until(() => host.Requests.Any(r => r.PathAndQuery.Contains("SaveSigningCompanyDetail")));

                var sent = JArray.Parse(host.BodyOf("SaveSigningCompanyDetail")).Single();
                Assert.Equal("C2", (string)sent["CompanyId"]);
                // CenId comes from the cost centre passed to Refresh in OpenSigningCompanies, not
                // from the company answer.
                Assert.Equal("CEN1", (string)sent["CenId"]);
            }
        }

        /// <summary>
        /// Opens the signing company tab for pay centre CEN1 and returns once its available list
        /// has loaded. Callers must answer GetAvailableSigningCompaniesDetail with at least one
        /// company, or the wait's condition never holds.
        /// </summary>
        private static async Task<MapSigningCompanyTabViewModel> OpenSigningCompanies()
        {
            var context = new NavigationContext("GrossPayroll", "PayCenterMaintainerStartView");
            var tab = new MapSigningCompanyTabViewModel(context);
            // Refresh starts the loads for the given cost centre; the mapped and available lists
            // fill asynchronously.
            tab.Refresh(new CostCenterDetailViewModel(new CostCenterDetail { CenId = "CEN1" }, context));
            await ModuleHost.Until(() => tab.AvailableSigningCompanyList != null && tab.AvailableSigningCompanyList.Any());
            return tab;
        }

        [Fact]
        public void ANewContributionRowThatIsDeletedLeavesTheList()
        {
            using (new ModuleHost())
            {
                var context = new NavigationContext("GrossPayroll", "ClientSetupMaintainerStartView");
                var contributions = new ContributionDetailsCollectionViewModel(context, null);
                // The row is marked selected and also set as SelectedItem, so the delete command
                // has a target either way.
                var row = new ContributionDetailsListResponseWrapperViewModel(context) { IsSelected = true };
                contributions.Add(row);
                contributions.SelectedItem = row;

                contributions.DeleteCommand.Execute(null);

                // A new row that was never saved must be removed from the list when deleted.
                Assert.DoesNotContain(row, contributions);
            }
        }

        [Fact]
        public void UncheckingOneClientStatusAfterAllKeepsTheOtherStatusChecked()
        {
            using (new ModuleHost())
            {
                var filter = new ClientSetupFilterViewModel(new NavigationContext("GrossPayroll", "ClientSetupMaintainerStartView"));
                // The Status group is a multi-selection menu item whose MultiSelectItems holds a
                // single entry that checks every status.
                var status = (MenuItemMultiSelection)filter.Status.Items.Single(x => x.Label == "Status");
                // Checking that entry checks every status in the group.
                status.MultiSelectItems.Single().Check();

                status.Items.Single(x => x.Label == "Active").UnCheck();

                // Unchecking Active must leave Inactive checked instead of clearing the whole
                // group.
                Assert.Equal(new[] { "Inactive" }, status.Items.Where(x => x.IsChecked).Select(x => x.Label));
                // With one status unchecked, the check-all entry must itself be unchecked.
                Assert.False(status.MultiSelectItems.Single().IsChecked);
            }
        }

        [Fact]
        public async Task EachReloadMessageReloadsTheOffsignersScreenOnce()
        {
            using (var host = new ModuleHost())
            {
                // The module and view are registered with the module service so that the
                // navigation call below can resolve the screen.
                var views = ServiceLocator.Current.GetInstance<IModuleService>();
                views.RegisterModule(new ModuleInfo("GrossPayroll", null));
                views.RegisterView<object, CrewDetailsOffsignersDetailViewModel>("GrossPayroll", "CrewDetailsOffsignersDetailView");
                var opened = host.UseShell();
                // The null first argument and the temporary lock status are passed through to the
                // screen's navigation parameters.
                ServiceLocator.Current.GetInstance<IModuleNavigationService>().GrossPayroll.NavigateCrewDetailsOffsignersView(null, PayrollStatus.TemporaryLock, new DateTime(2026, 3, 1));
                var context = new NavigationContext("GrossPayroll", "CrewDetailsOffsignersDetailView");
                // The screen is created with the parameter object the shell received from
                // navigation, so it loads as it would when opened.
                var screen = (CrewDetailsOffsignersDetailViewModel)views.CreateViewModel("GrossPayroll", "CrewDetailsOffsignersDetailView", context, opened.Single().Item2);
                // Each load of the screen requests the static pay scales once, so this count
                // stands for the number of loads.
                Func<int> loads = () => host.Requests.Count(r => r.PathAndQuery.Contains("GetStaticPayscales"));
                // A load registers for the reload message once its pay scales are in.
                await ModuleHost.Until(() => loads() == 1);
                // The pause gives a duplicate load time to show before the next message is sent.
                await Task.Delay(500);

                // Each reload registers again, so a second message must not reload twice.
                Messenger.Default.Send((CrewDetailsOffsignersDetailViewModel)null, screen.NavigationContext.ID);
                // The first message adds one load, to a total of 2.
                await ModuleHost.Until(() => loads() == 2);
                await Task.Delay(500);
                Messenger.Default.Send((CrewDetailsOffsignersDetailViewModel)null, screen.NavigationContext.ID);
                // The wait accepts 3 or more, so the following delay and exact assertion catch a
                // double reload.
                await ModuleHost.Until(() => loads() >= 3);
                await Task.Delay(500);

                // One load for navigation plus one for each of the two messages.
                Assert.Equal(3, loads());
                // Cleanup is called because Messenger.Default is static and shared by every test
                // in the run.
                screen.Cleanup();
            }
        }

        [Fact]
        public async Task AClientWithNoVesselsForThePeriodListsNoneOfTheEarlierClientsVessels()
        {
            using (var host = new ModuleHost())
            {
                // The answer depends on the request body: a request naming CL1 gets one vessel,
                // and any other client gets an empty page.
                host.Answer("GetPayrollClientVessels", body => body.Contains("\"CL1\"")
                    ? "{\"Result\":[{\"VesselIdentifier\":\"V1\",\"VesselName\":\"Aurora\"}],\"PageNumber\":1,\"PageSize\":12000,\"TotalPages\":1,\"TotalRecords\":1}"
                    : "{\"Result\":[],\"PageNumber\":1,\"PageSize\":12000,\"TotalPages\":1,\"TotalRecords\":0}");
                var context = new NavigationContext("GrossPayroll", "ValidationsView");
                var screen = new ValidationsViewModel();
                ViewModelBinder.Attach(screen, context, null);
                // Builds a lookup item wrapping a client with the given id in the screen's
                // context.
                Func<string, BaseScrollItem<ClientSetUpResponseViewModel>> client = id => new BaseScrollItem<ClientSetUpResponseViewModel>(
                    new ClientSetUpResponseViewModel(new EvraTo.Contracts.Custom.GrossPayroll.ClientSetUpResponse { ClientIdentifier = id }, context));
                // Counts the vessel requests whose body names the given client id.
                Func<string, int> vesselLoads = id => host.Requests.Count(r => r.PathAndQuery.Contains("GetPayrollClientVessels") && r.Body.Contains("\"" + id + "\""));

                screen.ClientLookup.SelectedItem = client("CL1");
                await ModuleHost.Until(() => screen.Vessels.Count() == 1);
                // A vessel of CL1 is selected before switching, so a selection carried over from
                // the old list would show up.
                screen.Vessels.Single().IsSelected = true;
                screen.ClientLookup.SelectedItem = client("CL2");
                // Waiting for the CL2 request and for IsBusy to clear, and then pausing, gives a
                // late CL1 result time to arrive before the check.
                await ModuleHost.Until(() => vesselLoads("CL2") > 0 && !screen.IsBusy);
                await Task.Delay(500);

                Assert.Empty(screen.Vessels);
                // No vessel may remain selected after switching to a client with no vessels.
                Assert.Equal(0, screen.Vessels.Count(v => v.IsSelected));
            }
        }

        [Fact]
        public async Task AFundRequestWhoseServerMessageHoldsABraceShowsTheMessageAndClosesTheScreen()
        {
            using (var host = new ModuleHost())
            {
                // The fund request message contains braces; they must reach the alert unchanged.
                host.Answer("GetCrewAllotmentHeaderDetails", "{\"PayId\":\"P1\",\"ClientName\":\"Aurora Client\"}")
                    .Answer("CreateFundRequestsProcess", "{\"ResponseIdList\":[\"R1\"],\"Message\":\"No rate for {USD} on 01 Mar\"}");
                var context = new NavigationContext("GrossPayroll", "RequestFundPaycenterNavigationView_MV");
                // One allotment of 100 for pay centre C1 is passed in as the screen's allotment
                // list.
                var allotment = new EvraTo.Framework.Common.Module.ViewModelBase.CrewPostAllotmentDetailsViewModel(
                    new EvraTo.Contracts.Custom.GrossPayroll.CrewPostAllotmentDetails { PtaId = "A1", CenterId = "C1", CenterName = "Manila", TransactionValue = 100m }, context, false);
                var screen = new RequestFundPaycenterNavigationViewModel_MV();
                ViewModelBinder.Attach(screen, context, new Dictionary<string, object>
                {
                    { "AllotmentHeader", new EvraTo.Contracts.Custom.GrossPayroll.AllotmentSummaryRequest { ClientId = "CL1" } },
                    { "CrewPostAllotmentList", new List<EvraTo.Framework.Common.Module.ViewModelBase.CrewPostAllotmentDetailsViewModel> { allotment } }
                });
                // The fund request list is built from the allotments passed in, so the test waits
                // for it before running the command.
                await ModuleHost.Until(() => screen.FundRequestList != null && screen.FundRequestList.Any());

                screen.CreateFundRequestCommand.Execute(null);
                // The screen closes after the request even though the server returned a message.
                await ModuleHost.Until(() => context.IsClosed);

                // The message appears with an "Error: " prefix, braces included.
                Assert.Contains("Error: No rate for {USD} on 01 Mar", host.Dialogs.Alerts);
                Assert.True(context.IsClosed);
            }
        }

        [Fact]
        public async Task ASelectedPayrollStageStaysSelectedWhenItsCountsAreRefreshed()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetOverallPayrollStatusVesselCount", "{\"TotalVesselCount\":28,\"PayrollProcesssedReviewPendingCount\":3}");
                var overview = new GrossPayrollOverviewTabViewModel(new NavigationContext("GrossPayroll", "GrossPayrollStartView"));
                // Refresh with a selected date loads the counts for that period.
                overview.Refresh(new GrossPayrollParameters { SelectedDate = new DateTime(2026, 3, 1) });
                await ModuleHost.Until(() => overview.OverallVesselCount != null);
                // Selecting a stage before the refresh is what the test later checks is kept.
                overview.PayrollProcessStageCommand.Execute(EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations.DashboardStatusTracker.PayrollProcessed);
                // Keeps the current counts object, so the wait below can tell when a new one
                // arrives.
                var counts = overview.OverallVesselCount;

                overview.RefreshOverAllStatusCommand.Execute(null);
                // A new counts object, compared by reference, shows the refresh has completed.
                await ModuleHost.Until(() => overview.OverallVesselCount != counts);

                // The refresh must not reset the stage the user had selected.
                Assert.Equal(EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations.DashboardStatusTracker.PayrollProcessed, overview.SelectedStage);
            }
        }

        [Fact]
        public async Task AProcessedExtraCrewListsItsAfterProcessInputsInItsEarningsOnTheFirstLoad()
        {
            using (var host = new ModuleHost())
            {
                // GetKeyValue gives the numeric key that the JSON answer uses for the manual
                // taxable addition type.
                var addition = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(CrewTransactionType.ManualTaxableAddition);
                // One Bonus input of 50, marked RequestedForLetter.
                host.Answer("GetExtraCrewTransactionById", "[{\"PayScaleItemPayAttribute\":" + addition + ",\"TransactionName\":\"Bonus\",\"RequestedForLetter\":true,\"Value\":50}]");
                var context = new NavigationContext("GrossPayroll", "ExtraCrewSummaryStartView");
                var summary = new ExtraCrewSummaryStartViewModel();
                summary.HookContext(context);
                // The crew is marked Paid, so its inputs count as entered after processing.
                await summary.OnNavigatedTo(new Dictionary<string, object>
                {
                    { "PayRollPeriodDate", new PayrollPeriodHeaderViewModel(new PayrollPeriodHeader { PayId = "P1" }, context) },
                    { "CrewDetail", new PayrollCrewSummaryResponseViewModel(new PayrollCrewSummaryResponse { CrewId = "CR1", PaymentStatusId = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(PayrollStatus.Paid) }, context) },
                    { "ClientDetail", new ClientSetUpResponseViewModel(new ClientSetUpResponse { ClientIdentifier = "CL1" }, context) },
                    { "PecId", "PEC1" },
                });
                // Waiting for IsBusy to clear makes sure the totals have been computed on this
                // first load.
                await ModuleHost.Until(() => summary.AfterProcessInputList != null && !summary.IsBusy);

                // The Bonus appears in the after-process list.
                Assert.Equal(new[] { "Bonus" }, summary.AfterProcessInputList.Select(t => t.TransactionName));
                // The same Bonus counts in total earnings on the first load, so 50 becomes 50m.
                Assert.Equal(50m, summary.CrewBalanceSummaryDetail.TotalEarnings);
            }
        }

        [Fact]
        public async Task AnEarningsSummaryFromTheFirstOfAMonthWithATimeAsksForThatWholeMonth()
        {
            using (var host = new ModuleHost())
            {
                var dialog = new EvraTo.Framework.GrossPayroll.ViewModel.Start.Reports.SummaryOfEarningsDialogViewModel();
                dialog.HookContext(new NavigationContext("GrossPayroll", "SummaryOfEarningsDialogView"));
                await dialog.OnNavigatedTo(null);
                dialog.ClientLookup.SelectedItem = new PayrollClientLookupResponseViewModel(new PayrollClientLookupResponse { ClientIdentifier = "CL1" }, dialog.NavigationContext, false);
                // A from-date on the first of a month at 10:30 should still select the whole
                // month.
                dialog.FromDate = new DateTime(2026, 3, 1, 10, 30, 0);

                dialog.PrintCommand.Execute(null);
                await ModuleHost.Until(() => host.BodyOf("GenerateReportSummaryOfEarningsBatch") != null);

                var request = JObject.Parse(host.BodyOf("GenerateReportSummaryOfEarningsBatch"));
                // FromDate is sent at midnight of the first day, with the 10:30 time dropped.
                Assert.Equal(new DateTime(2026, 3, 1), (DateTime)request["FromDate"]);
                // ToDate is the last day of the same month at 23:59, here the 31st.
                Assert.Equal(new DateTime(2026, 3, 31, 23, 59, 0), (DateTime)request["ToDate"]);
            }
        }

        [Fact]
        public async Task ACoverPageForAClientWithNoPeriodsIsNotPrintedWithTheEarlierClientsPeriod()
        {
            using (var host = new ModuleHost())
            {
                // CL1 has one pay period, and its report has a single parameter.
                host.Answer("GetPayrollPeriodHeader", "[{\"PayId\":\"PAY1\",\"PayPeriodStartDate\":\"2026-03-01T00:00:00\"}]")
                    .Answer("GetReportLightByFilename", "{\"ReportParameters\":[{\"ParameterName\":\"@PayId\"}]}")
                    .Answer("InitiateReportRequest", "\"Q1\"");
                var dialog = new EvraTo.Framework.GrossPayroll.ViewModel.Start.Reports.MonthlyCoverPageReportDilogViewModel();
                dialog.HookContext(new NavigationContext("GrossPayroll", "MonthlyCoverPageReportDilogView"));
                await dialog.OnNavigatedTo(null);
                Func<string, PayrollClientLookupResponseViewModel> client = id => new PayrollClientLookupResponseViewModel(
                    new PayrollClientLookupResponse { ClientIdentifier = id, VesselName = "Vessel " + id }, dialog.NavigationContext, false);

                dialog.ClientLookup.SelectedItem = client("CL1");
                await ModuleHost.Until(() => dialog.PayPeriodList != null);
                // The period of CL1 is selected before the client changes.
                dialog.PayPeriodSelectedItem = dialog.PayPeriodList.Single();
                // Answering GetPayrollPeriodHeader again before the switch gives CL2 an empty
                // period list.
                host.Answer("GetPayrollPeriodHeader", "[]");
                dialog.ClientLookup.SelectedItem = client("CL2");
                // Waiting for the request with clientId=CL2 in its query, and for IsBusy to clear,
                // makes sure the CL2 load has completed before printing.
                await ModuleHost.Until(() => host.Requests.Any(r => r.PathAndQuery.Contains("clientId=CL2")) && !dialog.IsBusy);
                dialog.PrintCommand.Execute(null);
                await ModuleHost.Until(() => !dialog.IsBusy);

                // With no period for CL2, printing must not start a report request using the
                // period left over from CL1.
                Assert.DoesNotContain(host.Requests, r => r.PathAndQuery.Contains("InitiateReportRequest"));
            }
        }

        [Fact]
        public async Task AFixedAllotmentsConfirmedPriorityChangeIsSavedAsAReorder()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("SaveCrewAllotmentDetails", "\"A1\"");
                // NewDeductionPriority is 2, while the priority confirmed below is 1.
                var allotment = new CrewAllotmentDetailsViewModel(new NavigationContext("Common", "CrewAllotmentView"), true)
                {
                    AlloteeName = "Ann Lee", CountryId = "GBR", BankId = "B1", Description = "Salary", AccountNumber = "12345678",
                    Amount = 100, CurrencyCode = "GBP", CalAccountCurrency = "GBP", NewDeductionPriority = 2
                };
                // The fixed-allotment flag is set after the initialiser, as its own step.
                allotment.IsFixedAllotment = true;

                // The user moves it to the first priority and confirms the reorder.
                allotment.DeductionPriority = 1;
                // Save is awaited directly, so the request body exists when it returns.
                await allotment.Save();

                // The request must flag the change as a priority reorder.
                Assert.True((bool)JObject.Parse(host.BodyOf("SaveCrewAllotmentDetails"))["IsPriorityReorder"]);
            }
        }

        [Fact]
        public async Task SavingEditedInputsForAClientWhoseDetailsDidNotLoadReportsTheFailure()
        {
            using (var host = new ModuleHost())
            {
                // The static pay scale and crew answers let the edit screen load its crew list.
                host.Answer("GetStaticPayscales", "[{\"PayScaleId\":\"PS1\",\"Code\":\"OBD\"}]")
                    .Answer("GetCrewForEditStaticInput", "[{\"PPCId\":\"C1\",\"ObDays\":30}]");
                var edit = new EditPayrollStaticInputNavigationViewModel();
                edit.HookContext(new NavigationContext("GrossPayroll", "EditPayrollStaticInputNavigationView"));
                // The navigation parameter carries the client id and a payroll request for a
                // one-month period.
                await edit.OnNavigatedTo(new EvraTo.Framework.Common.ModuleNavigation.GrossPayroll.GrossPayrollNavParameter
                {
                    ClientSetupId = "CL1", SharedObject = new PayrollSummaryRequest { PayId = "P1", FromDate = new DateTime(2026, 3, 1), ToDate = new DateTime(2026, 3, 31) }
                });
                await ModuleHost.Until(() => edit.CrewList != null && edit.CrewList.Any());

                // Changing the crew's travel days gives the save an edited input to send.
                edit.CrewList.Single().TravelDays = 2;
                edit.SaveCommand.Execute(null);
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());

                // The whole alerts list is compared, so exactly one alert, with this text, is
                // allowed.
                Assert.Equal(new[] { "Error: Inputs update failed." }, host.Dialogs.Alerts);
            }
        }

        [Fact]
        public async Task APayrollWhoseTrackerHasNoCompletedStepYetStillOffersItsActions()
        {
            using (var host = new ModuleHost())
            {
                // The header and the tracker share one status id, and the tracker's only step is
                // not completed.
                host.Answer("GetUserMenu", "[]")
                    .Answer("GetPayrollYearsById", "[2026]")
                    .Answer("GetPayrollPeriodHeader", "[{\"PayId\":\"P1\",\"PalIdStatus\":\"GLAS00000010\"}]")
                    .Answer("GetPayrollTracker_MV", "[{\"PalIdStatus\":\"GLAS00000010\",\"IsCompleted\":false}]");
                var context = new NavigationContext("GrossPayroll", "PayrollStartView_NS");
                var payroll = new EvraTo.Framework.GrossPayroll.Cyvofen.ViewModel.Payroll.PayrollItemViewModel_NS(context);

                // Refresh loads the years, period header and tracker for client CL1.
                payroll.Refresh(new ClientSetUpResponseViewModel(new ClientSetUpResponse { ClientIdentifier = "CL1" }, context));
                await ModuleHost.Until(() => payroll.Actions != null);

                // Actions must be set even when the tracker has no completed step.
                Assert.NotNull(payroll.Actions);
            }
        }
    }
}
