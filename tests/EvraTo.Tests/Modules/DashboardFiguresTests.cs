/*
 * Opens three dashboard view models against canned answers and checks the figures they load and
 * the requests they send. Entity finance is hooked and navigated to, and then its pending count
 * and its invoice count filter are read. The master planner is navigated to and its berth counts
 * are read before its optimiser and clear commands run. The operations tab is refreshed for one
 * cell and then reloaded through a messenger broadcast, and its requests are counted.
 */
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data;
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Start.MobilisationOverview.MobilisationOverviewSubTabs;
using Newtonsoft.Json.Linq;
using Xunit;
using EntityFinanceStartViewModel = EvraTo.Framework.Dashboard.EntityFinance.ViewModel.StartViewModel;
using MasterPlannerStartViewModel = EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Start.StartViewModel;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Dashboards' figures on opening: 038's entity finance counts, 011's unplanned berths by urgency and its
    /// run-optimiser and clear commands, 030's travel documents count and its reload after an acceptance.
    /// </summary>
    public class DashboardFiguresTests
    {
        [Fact]
        public async Task TheEntityFinanceDashboardOpensOnAllAssignedCompaniesAndLoadsItsCounts()
        {
            using (var host = new ModuleHost())
            {
                // Only the pending count is answered; the invoice count is checked only through
                // the body of its request.
                host.Answer("GetEntityPendingActivitiesOverviewCount", "{\"AccCompAPPosted\":12}");
                var start = new EntityFinanceStartViewModel();
                start.HookContext(new NavigationContext("EntityFinanceDashboard", "EntityFinanceDashboardStartView"));

                await start.OnNavigatedTo(null);
                // Both loads run asynchronously, so the wait holds until the pending figure
                // arrives and the invoice count request has been sent.
                await ModuleHost.Until(() => start.PendingActivitiesCount != null && host.BodyOf("GetEntityInvoiceOverviewCount") != null);

                Assert.Equal(0, (int)JObject.Parse(host.BodyOf("GetEntityInvoiceOverviewCount"))["CompanyPriorityType"]);
                // The answer's 12 comes back as the decimal 12m.
                Assert.Equal(12m, start.PendingActivitiesCount.AccCompAPPosted);
            }
        }

        [Fact]
        public async Task TheMasterPlannerCountsUnplannedBerthsByLevelOpensTheRunOptimiserAndClears()
        {
            using (var host = new ModuleHost())
            {
                // Five unplanned berths at levels 4, 5, 6, 6 and 1.
                host.Answer("GetMPDUnplannedBerthDetails", "[{\"PlanningHorizonLevel\":4},{\"PlanningHorizonLevel\":5},{\"PlanningHorizonLevel\":6},{\"PlanningHorizonLevel\":6},{\"PlanningHorizonLevel\":1}]");
                var start = new MasterPlannerStartViewModel();
                start.HookContext(new NavigationContext("MasterPlannerDashboard", "MasterPlannerDashboardStartView"));

                await start.OnNavigatedTo(null);
                var cells = start.MasterPlannerDetails.PlanningCells;
                await ModuleHost.Until(() => cells.RowDetailsList != null && cells.RowDetailsList.Count == 5);

                // The expected counts 1, 2 and 1 add up to four of the five rows loaded.
                Assert.Equal(new[] { 1, 2, 1 }, new[] { cells.UnplannedBerthRecentCount, cells.UnplannedBerthWarningCount, cells.UnplannedBerthCriticalCount });
                start.MasterPlannerDetails.RunOptimiserCommand.Execute(null);
                // The command opens the optimiser as a dialog, which the host records under its
                // module and view key.
                Assert.Equal("MasterPlannerDashboard/MasterPlannerRunOptimiserView", host.Dialogs.Shown.Single());
                start.MasterPlannerDetails.ClearCommand.Execute(null);
                // After Clear, the wait expects each of the two endpoints to have been called
                // twice in all.
                await ModuleHost.Until(() => host.Requests.ToArray().Count(r => r.PathAndQuery.EndsWith("/GetMPDUnplannedBerthDetails")) == 2
                    && host.Requests.ToArray().Count(r => r.PathAndQuery.EndsWith("/GetMPDPlanningCellDetails")) == 2);
                Assert.Equal(2, host.Requests.Count(r => r.PathAndQuery.EndsWith("/GetMPDPlanningCellDetails")));
            }
        }

        [Fact]
        public async Task TheTravelDocsCountShowsTheServersFigureAndReloadsAfterAnAcceptance()
        {
            using (var host = new ModuleHost())
            {
                // The answer depends on the request body: a CellAction of 3 or TravelDocs gets a
                // count of 5, and any other action gets 1. ActionTravelDocsCount reaching 5
                // therefore shows that the figure came from a travel docs request.
                host.Answer("GetMOActionDetailsByPoolId", body =>
                {
                    var action = (string)JObject.Parse(body)["CellAction"];
                    return action == "3" || action == "TravelDocs" ? "{\"ResultCount\":5}" : "{\"ResultCount\":1}";
                });
                var operations = new MobilisationOverviewOperationsViewModel(new NavigationContext("MobilisationOverviewDashboard", "Operations"));

                operations.Refresh(new MobilisationTabRefreshParameter { MobilisationCell = new Lookup { Identifier = "TravelDocsCell" } });
                await ModuleHost.Until(() => operations.ActionTravelDocsCount == 5);
                // An accepted mobilisation is broadcast on the default messenger, and the test
                // expects the operations view model to reload its counts in response.
                Messenger.Default.Send(new EntityChangedMessage<SaveMobilisationAcceptanceRequest>(new SaveMobilisationAcceptanceRequest(), ChangeTypes.Accepted, "Awaiting"));

                // Requests naming TravelDocsCell are counted across both the first load and the
                // reload; the test expects ten in all.
                await ModuleHost.Until(() => host.Requests.ToArray().Count(r => r.PathAndQuery.EndsWith("/GetMOActionDetailsByPoolId") && r.Body.Contains("\"TravelDocsCell\"")) == 10);
                Assert.Equal(10, host.Requests.ToArray().Count(r => r.PathAndQuery.EndsWith("/GetMOActionDetailsByPoolId") && r.Body.Contains("\"TravelDocsCell\"")));
                operations.Cleanup();
            }
        }
    }
}
