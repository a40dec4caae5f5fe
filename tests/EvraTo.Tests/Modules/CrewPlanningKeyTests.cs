/*
 * Checks that crew planning view models send enumeration members as numeric keys and map the keys
 * they receive back to labels and codes. Each test stubs the service calls a screen makes through
 * its own ModuleHost. It then drives the view model the way navigation does, with HookContext then
 * OnNavigatedTo, or with Refresh or RefreshAsync. Because loads finish after those calls return,
 * it waits with ModuleHost.Until before asserting on the request body the host captured and on the
 * view model's state. The last test calls a static merge helper directly, with no host.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.CMPDashboard;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.CrewRiskAssessment.ViewModel;
using EvraTo.Framework.Dashboard.CMP.ViewModel;
using EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Data;
using EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Start.MasterPlanner;
using EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Start.MasterPlanner.OptimiserResult;
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Start.MobilisationOverview;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;
using MobilisationOverviewEnum = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.MobilisationOverview;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Crew planning screens: the jobs that stopped where a crew planning enumeration member had no
    /// numeric key (012's planning search badges, 030's scheduled contacts by due state, 011's run optimiser
    /// and the publishing of its result), and 021's side list, whose risk filter had no icon for Total and
    /// MediumOrHigher; and the training bookings merged with a seafarer's service records.
    /// </summary>
    public class CrewPlanningKeyTests
    {
        [Fact]
        public async Task TheCrewManagementListShowsEachCrewsPlanningSearchBadge()
        {
            using (var host = new ModuleHost())
            {
                // The three crews carry PlanningSearchType 1, 0 and 2 in that order, so the
                // expected "M", "O", "S" pins 1 to M, 0 to O and 2 to S, read row by row.
                host.Answer("GetCrewDetailForCMPDashboard", JsonConvert.SerializeObject(new
                {
                    Result = new[] { new { CrewId = "A", PlanningSearchType = 1 }, new { CrewId = "B", PlanningSearchType = 0 }, new { CrewId = "C", PlanningSearchType = 2 } },
                    PageNumber = 1, PageSize = 50, TotalPages = 1, TotalRecords = 3
                }));
                var crew = new CMPDashboardResultCollectionViewModel(new NavigationContext("CMPDashboard", "CMP Dashboard"));
                crew.DashboardRequest = new CMPDashboardRequest { TechnicalOfficeIds = new List<string> { "C2" } };

                // RefreshAsync is awaited directly, so the rows are in place without polling.
                await crew.RefreshAsync();

                Assert.Equal(new[] { "M", "O", "S" }, crew.Select(c => c.PlanningSearchTypeShortCode));
            }
        }

        [Fact]
        public async Task TheScheduledContactsOfACellAreListedForTheOverdueStatusPicked()
        {
            using (var host = new ModuleHost())
            {
                // One cell and two scheduled contacts are stubbed, so the list should hold exactly
                // the two rows S1 and S2.
                host.Answer("GetCellMaintainerDetailsByType", "[{\"CrewPoolId\":\"C1\",\"CrewPoolDescription\":\"North\"}]")
                    .Answer("GetMOScheduledContactSummaryDetail", "[{\"ScheduleContactId\":\"S1\",\"CrewId\":\"A\"},{\"ScheduleContactId\":\"S2\",\"CrewId\":\"B\"}]");
                var activity = new CrewScheduledActivityViewModel();
                activity.HookContext(new NavigationContext("MobilisationOverviewDashboard", "CrewScheduledActivityView"));

                // Parameters arrive as a name-keyed dictionary; the due state is passed as the
                // enumeration member, not as its number.
                await activity.OnNavigatedTo(new Dictionary<string, object> { { "ContactStatus", MobilisationOverviewEnum.ScheduleContactsOverDue }, { "MobilisationCell", "C1" }, { "IsNavigationFromMobilisation", true } });
                // The list loads after OnNavigatedTo returns, so the test waits until both rows
                // are there.
                await ModuleHost.Until(() => activity.ScheduledActivityList != null && activity.ScheduledActivityList.Count == 2);

                // The overdue member must go out as the numeric key 2 in ScheduleContactDueId.
                Assert.Equal(2, (int)JObject.Parse(host.BodyOf("GetMOScheduledContactSummaryDetail"))["ScheduleContactDueId"]);
                Assert.Equal(new[] { "S1", "S2" }, activity.ScheduledActivityList.Select(c => c.ScheduleContactId));
            }
        }

        [Fact]
        public async Task TheRunOptimiserOpensForCrewWithPredeploymentAndLoadsItsUnplannedBerths()
        {
            using (var host = new ModuleHost())
            {
                // The hierarchy has a root "All" with one child for PC3, so the tree's top level
                // holds one node.
                host.Answer("GetOptUnplannedBerthsHierarchy", "{\"DisplayText\":\"All\",\"HasChildren\":true,\"Children\":[{\"DisplayText\":\"Deck pool\",\"Identifier\":\"PC3\"}]}");
                var optimiser = new MasterPlannerRunOptimiserViewModel();
                optimiser.HookContext(new NavigationContext("MasterPlannerDashboard", "MasterPlannerRunOptimiserView"));

                // A 28-day window starting today for the single planning cell PC3.
                await optimiser.OnNavigatedTo(new MPDRunOptimiserEntityViewModel { FromDate = DateTime.Today, ToDate = DateTime.Today.AddDays(28), PlanningCellIdList = new List<string> { "PC3" } });
                // Both the request and the tree are awaited, because the body is read right after.
                await ModuleHost.Until(() => host.BodyOf("GetOptUnplannedBerthsHierarchy") != null && optimiser.UnplannedBerthTreeDetails != null && optimiser.UnplannedBerthTreeDetails.Count == 1);

                var sent = JObject.Parse(host.BodyOf("GetOptUnplannedBerthsHierarchy"));
                // The request sends VesselMainType 4, while the optimiser's own request details
                // hold VesselMainTypeId 5 and SolveType 8; all three numbers are the keys this
                // test fixes.
                Assert.Equal(4, (int)sent["VesselMainType"]);
                Assert.Equal(5, optimiser.RunOptimiserRequestDetails.VesselMainTypeId);
                Assert.Equal(8, optimiser.RunOptimiserRequestDetails.SolveType);
            }
        }

        [Fact]
        public async Task TheVesselsOfAnOptimiserRunCanBePublishedOnceTicked()
        {
            using (var host = new ModuleHost())
            {
                // One planning cell for the run, and one vessel in that cell whose
                // PublishDiscardCount is 2.
                host.Answer("GetOptRunDetailByRequestId", "[{\"PlanningCellId\":\"PC3\",\"PlanningCellDescription\":\"Deck pool\"}]")
                    .Answer("GetOptVesselDetailByCrewpoolId", JsonConvert.SerializeObject(new
                    {
                        Result = new[] { new { VesselId = "V1", PlanningCellId = "PC3", PublishDiscardCount = 2 } },
                        PageNumber = 1, PageSize = 50, TotalPages = 1, TotalRecords = 1
                    }));
                var details = new DetailsTabViewModel(new NavigationContext("MasterPlannerDashboard", "Optimiser Result"));
                // Initialise runs before Refresh so the tab is set up before a run is loaded into
                // it.
                details.Initialise();

                // Run R9 is passed with SolveType 8 as a number, the key whose lookup is exercised
                // here.
                details.Refresh(new OptimiserRunDetailViewModel(new OptimiserRunDetail { RequestId = "R9", SolveType = 8 }, details.NavigationContext));
                // Loading the run selects its only planning cell without user action.
                await ModuleHost.Until(() => details.SelectedItems.Count == 1);
                // Updating the selection is what loads the vessels of the selected cells.
                details.SelectionUpdatedCommand.Execute(null);
                // The vessel row arrives already ticked.
                await ModuleHost.Until(() => details.ResultVesselDetailsList.Count == 1 && details.ResultVesselDetailsList[0].IsVesselSelected);

                // With one ticked vessel, both publishing and discarding are allowed.
                Assert.True(details.PublishSelectCommand.CanExecute(null));
                Assert.True(details.DiscardSelectCommand.CanExecute(null));
            }
        }

        [Fact]
        public async Task TheCrewRiskAssessmentSideListBuildsItsRiskFilterAndLoadsTheJobsOfTheLevelPicked()
        {
            using (var host = new ModuleHost())
            {
                // Two jobs are stubbed in a single page, so the side list should end with a count
                // of 2.
                host.Answer("GetTorvalixJobDetailPaged", JsonConvert.SerializeObject(new
                {
                    Result = new[] { new { JobId = "J1" }, new { JobId = "J2" } },
                    PageNumber = 1, PageSize = 50, TotalPages = 1, TotalRecords = 2
                }));
                var start = new CrewRiskAssessmentStartViewModel();
                start.HookContext(new NavigationContext("CrewRiskAssessment", "CrewRiskAssessmentStartView"));

                // The screen is opened for vessel V1 with MediumOrHigher already picked as the
                // risk level.
                await start.OnNavigatedTo(new Dictionary<string, object> { { "VesselId", "V1" }, { "VesselName", "Aurora" }, { "IsVesselClickedKey", false }, { "SelectedRiskAssessment", RiskAssessment.MediumOrHigher } });
                var jobs = (CrewRiskAssessmentStartItemsViewModel)start.SideList;
                // BodyOf is null until the request is sent, hence the empty-string fallback;
                // MediumOrHigher must go out as RiskType 4.
                await ModuleHost.Until(() => (host.BodyOf("GetTorvalixJobDetailPaged") ?? "").Contains("\"RiskType\":4") && jobs.Count == 2);

                // The filter shows three entries in this order, and the picked level's entry is
                // the checked one.
                Assert.Equal(new[] { "All", "Low", "Medium & High" }, jobs.SideFilter.RiskFilter.Items.Select(i => i.Label));
                Assert.True(jobs.SideFilter.RiskFilter.Items.Single(i => i.Label == "Medium & High").IsChecked);
                Assert.Equal(RiskAssessment.MediumOrHigher, jobs.SideFilter.RiskAssesmentType);
                Assert.Contains("\"VesselId\":\"V1\"", host.BodyOf("GetTorvalixJobDetailPaged"));
                // Leaving the screen cleans up the picked job's tabs, as navigating away does.
                start.Cleanup();
            }
        }
    

        [Fact]
        public void ATrainingBookingWhoseServiceRecordIsMissingIsKept()
        {
            // One booking tied to service record SR1, running from 3 to 10 March.
            var booking = new EvraTo.Framework.Common.Model.Crew.SeafarerCalenderEventDetailsResponse
            {
                Request = new EvraTo.Framework.Common.Model.Crew.SeafarerCalenderEventRequest { ServiceRecordId = "SR1" },
                StartDateTime = new DateTime(2024, 3, 3),
                EndDateTime = new DateTime(2024, 3, 10)
            };

            // The service record list is empty, so SR1 has no record to merge into; the third
            // argument is null.
            var merged = EvraTo.Framework.Common.Module.Helper.Crew.ExtensionMethodsHelper.GetOverlappedTrainingServiceRecords(
                new List<EvraTo.Framework.Common.Model.Crew.CrewServiceDetailResponse>(),
                new List<EvraTo.Framework.Common.Model.Crew.SeafarerCalenderEventDetailsResponse> { booking }, null);

            // The unmatched booking survives the merge as the only entry, labelled as a training
            // booking.
            Assert.Equal("Training Booking", Assert.Single(merged).TrainingType);
        }
    }
}
