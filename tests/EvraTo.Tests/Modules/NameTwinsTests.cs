/*
 * Checks that code values fed to four view models come out as the flags and counts those view
 * models expose. Each test runs inside a ModuleHost, which answers named service calls with canned
 * JSON and records the requests, dialogs and parameters it sees. A test drives a view model the
 * way its screen would, waits for the asynchronous load to settle, then asserts on the derived
 * properties. The HazOcc and statistics tests feed data through canned answers. The oily water
 * test checks the request a print makes. The maintenance test hands its jobs to the component
 * directly, so it answers no service call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data;
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Start.MobilisationOverview.MobilisationOverviewSubTabs;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Reports;
using EvraTo.Framework.HazOcs.ViewModel.Start;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Members added under a keyed member's spelling give its key, so a HazOcc report of status
    /// INCMAN000001 is a draft, of INCMAN000004 closed and of category INCMAN000001 a crew accident, 048's oily water waste discharge
    /// report asks for the oil record book's oily water layout, and a job of interval type GLAS00000012 is
    /// calendar-based. Jobs of GLAS00000013, GLAS00000024 and GLAS00000023 read as calendar or single
    /// counter, calendar range and triggered, and 030's mobilisation statistics
    /// count the categories "Cadets" and "Petty Officers".
    /// </summary>
    public class NameTwinsTests
    {
        /// <summary>
        /// Three reports come back in one page. Only the second carries a type and a category, so
        /// only it can read as a crew accident and show actual severity.
        /// </summary>
        [Fact]
        public async Task ReportsOfStatusOneAndFourAreDraftAndClosedAndAHazPagReportOfCategoryOneIsACrewAccident()
        {
            using (var host = new ModuleHost())
            {
                // The second report's TypeId is the HazPag key, the report type under which the
                // test reads category INCMAN000001 as a crew accident; the other two rows carry
                // only a status.
                host.Answer("GetHazOccPreviewPaged", "{\"Result\":[{\"Identifier\":\"H1\",\"StatusId\":\"INCMAN000001\"},"
                    + "{\"Identifier\":\"H2\",\"StatusId\":\"INCMAN000002\",\"TypeId\":\"" + HazOccReportCodes.HazPag.GetKeyValue() + "\",\"CategoryId\":\"INCMAN000001\"},"
                    + "{\"Identifier\":\"H3\",\"StatusId\":\"INCMAN000004\"}],"
                    + "\"PageNumber\":1,\"PageSize\":50,\"TotalPages\":1,\"TotalRecords\":3}");
                var start = new StartViewModel();
                // The context is hooked before navigating, as a hosted screen would be, so the
                // view model has its module and view before it loads.
                start.HookContext(new NavigationContext("HazOcs", "HazOcsStartView"));
                var period = new IncidentFilter { VesselIds = new List<string> { "V1" }, StartDateTime = new DateTime(2026, 1, 1), EndDateTime = new DateTime(2026, 6, 30) };
                await start.OnNavigatedTo(new HazOcsParameter { IncidentFilter = period });
                var reports = (StartItemsViewModel)start.SideList;
                // The side list fills after navigation returns, so the assertions wait until all
                // three rows are present before indexing them.
                await ModuleHost.Until(() => reports.Count() == 3);

                var draft = reports.First().IncidentCommon;
                var crewAccident = reports.ElementAt(1);
                // The first report has no category, so it is a draft but not a crew accident.
                // Comparing arrays lets a failure show every flag at once.
                Assert.Equal(new[] { true, false }, new[] { draft.IsDraft, draft.IsCrewAccident });
                Assert.Equal(new[] { false, true, true }, new[] { crewAccident.IncidentCommon.IsDraft, crewAccident.IncidentCommon.IsCrewAccident, crewAccident.ShowActualSeverity });
                Assert.True(reports.Last().IncidentCommon.IsClosed);
            }
        }

        [Fact]
        public async Task TheOilyWaterWasteDischargeReportAsksForTheOilRecordBooksOilyWaterLayout()
        {
            using (var host = new ModuleHost())
            {
                // Answer returns the host, so the replies chain: a vessel header that gives the
                // name, report metadata with one vessel parameter, and the queued request id the
                // print gets back.
                host.Answer("GetVesselHeaderDetail", "{\"Name\":\"Alpha\"}")
                    .Answer("GetReportLightByFilename", "{\"ReportParameters\":[{\"ParameterName\":\"@sVES_ID\"}]}")
                    .Answer("InitiateReportRequest", "\"Q1\"");
                // The view model type is registered under the view name so that CreateViewModel
                // builds the real view model rather than a plain object.
                var views = ServiceLocator.Current.GetInstance<IModuleService>();
                views.RegisterModule(new ModuleInfo("EnvironmentalManagement", null));
                views.RegisterView<object, OilyWaterWasteDischargeRepotViewModel>("EnvironmentalManagement", "OilyWaterWasteDischargeRepotView");
                var context = new NavigationContext("EnvironmentalManagement", "BrowsePageStartView");
                // Navigation records the dialog and its parameter instead of opening a window. The
                // recorded parameter is then handed to the real view model.
                ServiceLocator.Current.GetInstance<IModuleNavigationService>().EnvironmentalManagement.NavigateOilyWaterWasteDischargeReport(context, "V1");
                var report = (OilyWaterWasteDischargeRepotViewModel)views.CreateViewModel("EnvironmentalManagement", "OilyWaterWasteDischargeRepotView", context, host.Dialogs.ShownParameters[0]);
                // The vessel name arrives from the header reply after construction, so printing
                // waits until the view model has loaded.
                await ModuleHost.Until(() => report.VesselName == "Alpha");

                // The command returns before its requests finish, so the test waits until the
                // report request has been sent.
                report.PrintCommand.Execute(null);
                await ModuleHost.Until(() => host.BodyOf("InitiateReportRequest") != null);

                // Last picks the most recent metadata request, which is the one the print made.
                var asked = host.Requests.Last(r => r.PathAndQuery.Contains("/GetReportLightByFilename"));
                // The query must end with the oil record book's oily water report file, not
                // another report's.
                Assert.EndsWith("reportName=MarineOilRecordBookForOilWaterReport.rpt", asked.PathAndQuery);
            }
        }

        [Fact]
        public async Task AComponentsJobsReadAsTheirIntervalTypesOnItsMaintenanceTab()
        {
            using (var host = new ModuleHost())
            {
                // The component is built with four jobs, one per interval type, each with its own
                // PstId so that each flag can be checked on its own job.
                var context = new NavigationContext("PlannedMaintenance", "ComponentAddEditView");
                // As the component editor wraps the component it loads for edit and builds its maintenance tab.
                var component = new ComponentMainViewModel(new ComponentMain
                {
                    PtrId = "C1", VesId = "V1",
                    ScheduleTask = new List<ComponentScheduleTask> { new ComponentScheduleTask { PstId = "S1", JobIntervalTypeId = "GLAS00000012" },
                        new ComponentScheduleTask { PstId = "S2", JobIntervalTypeId = "GLAS00000013" }, new ComponentScheduleTask { PstId = "S3", JobIntervalTypeId = "GLAS00000024" },
                        new ComponentScheduleTask { PstId = "S4", JobIntervalTypeId = "GLAS00000023" } }
                }, context);
                var tab = new MaintenanceTabViewModel(context, "A1", "C1", component, new UserMenuItem { Identifier = "V1" }, false, null);
                // Single fails unless the tab holds exactly one maintenance sub tab.
                var jobs = tab.Items.OfType<MaintainanceSubTabViewModel>().Single().ComponentMaintenanceDetails;
                // The job details are built asynchronously, so the test waits for all four.
                await ModuleHost.Until(() => jobs.Count() == 4);

                // Keying the jobs by PstId ties each flag to its own job. ToDictionary would throw
                // if two jobs shared a PstId.
                var job = jobs.ToDictionary(j => j.PstId);
                Assert.Equal(new[] { true, true, true, true }, new[] { job["S1"].IsCalendarBased, job["S2"].IsCalendarVsSingleCounter, job["S3"].IsCalendarRange, job["S4"].IsTriggeredJob });
            }
        }

        [Fact]
        public async Task TheMobilisationStatisticsCountCadetsAndPettyOfficers()
        {
            using (var host = new ModuleHost())
            {
                // Senior Officers counts 4, unlike the other two categories, so seeing that value
                // shows the reply has been read before the other counts are checked.
                host.Answer("GetMORankCategorySummary", "[{\"CategoryDescription\":\"Senior Officers\",\"RankCategoryCount\":4},"
                    + "{\"CategoryDescription\":\"Cadets\",\"RankCategoryCount\":2},{\"CategoryDescription\":\"Petty Officers\",\"RankCategoryCount\":3}]");
                // As the overview tab builds its statistics tab and hands it the chosen cell.
                var statistics = new MobilisationOverviewStatisticsViewModel(new NavigationContext("MobilisationOverviewDashboard", "Statistics"));

                // Refresh with a chosen cell is what starts the load, as when the overview tab
                // hands over its cell.
                statistics.Refresh(new MobilisationTabRefreshParameter { MobilisationCell = new Lookup { Identifier = "C1", Description = "North" } });
                await ModuleHost.Until(() => statistics.RankCategorySeniorOfficersCount == 4);

                // Cadets 2 and Petty Officers 3 must land in their own properties, not be swapped
                // or summed.
                Assert.Equal(new[] { 2, 3 }, new[] { statistics.RankCategoryCadetsCount, statistics.RankCategoryPettyOfficersCount });
            }
        }
    }
}
