/*
 * Each test checks that a vessel chosen on one screen reaches the request the next step sends. The
 * risk analyzer is signed in and its first summary request is awaited; a vessel then picked in its
 * lookup must appear in the summary query. The weekly minutes select the one vessel in their tree,
 * and both the side list and the header must carry its id. A component's linked finding opens the
 * inspections start view through a recording shell, and the view model created from that parameter
 * must send the finding's vessel in its inspection-type filter.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Inspection.ViewModel.Start;
using EvraTo.Framework.OperationalRiskAnalyzer.ViewModel.Start;
using EvraTo.Framework.WeeklyMinutes.ViewModel;
using EvraTo.Framework.WeeklyMinutes.ViewModel.Start.WeeklyMinutes;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// A single vessel handed on as a menu item is one vessel to the screen that reads it: 002's operational risk
    /// analyzer with a vessel from its lookup, 026's weekly minutes with a vessel from its tree, and 009's inspections
    /// opened from a component's linked finding (047's maintenance history).
    /// </summary>
    public class MenuAndKpiTwinNameTests
    {
        [Fact]
        public async Task TheRiskAnalyzerAsksForTheRiskOfTheVesselPickedInItsLookup()
        {
            using (var host = new ModuleHost())
            {
                // SignIn replaces the default null user answer with a user that has an id before
                // the analyzer navigates.
                host.SignIn("{\"UserId\":\"U9\"}");
                var start = new OperationalRiskAnalyzerStartViewModel();
                start.HookContext(new NavigationContext("OperationalRiskAnalyzer", "OperationalRiskAnalyzerStartView"));
                await start.OnNavigatedTo(null);
                // The first summary request is awaited before the pick, so the later wait can only
                // be met by a request the selection triggers.
                await ModuleHost.Until(() => host.Requests.Any(r => r.PathAndQuery.Contains("GetInspSummaryRiskAnalysis")));

                start.LeftTree.VesselLookup.SelectedItem = new BaseScrollItem<VesselLookupWrapper>(new VesselLookupWrapper(new ManagementVesselDetail { VesselId = "V7", VesselName = "Aurora" }));
                // The wait keys on identifier=V7 in the query, and the assertion checks that the
                // last summary request also carries vesselId=V7.
                await ModuleHost.Until(() => host.Requests.Any(r => r.PathAndQuery.Contains("GetInspSummaryRiskAnalysis") && r.PathAndQuery.Contains("identifier=V7")));

                Assert.Contains("&vesselId=V7", host.Requests.Last(r => r.PathAndQuery.Contains("GetInspSummaryRiskAnalysis")).PathAndQuery);
            }
        }

        [Fact]
        public async Task TheWeeklyMinutesLoadTheVesselPickedInTheTree()
        {
            using (var host = new ModuleHost())
            {
                // The tree's top level has a single vessel item, which the test selects once it
                // has loaded.
                host.Answer("GetNavigationTreeTopLevel", "[{\"Identifier\":\"V7\",\"DisplayText\":\"Aurora\",\"UserMenuItemType\":\"Vessel\"}]");
                var start = new WeeklyMinutesStartViewModel();
                start.HookContext(new NavigationContext("Weekly Minutes or Handover Notes", "WeeklyMinutesStartView"));
                await start.OnNavigatedTo(null);
                await ModuleHost.Until(() => start.VesselsTree.Vessels.Count == 1);

                start.VesselsTree.Vessels.SelectedItem = start.VesselsTree.Vessels.Single();
                // Selecting the vessel loads the header unawaited, so a non-null header marks the
                // end of that load.
                await ModuleHost.Until(() => start.VesselHeaderDetail != null);

                Assert.Equal("V7", ((WeeklyMinutesSideListViewModel)start.SideList).VesselId);
                Assert.Equal("V7", start.VesselHeaderDetail.VesselId);
            }
        }

        [Fact]
        public async Task AComponentsLinkedFindingOpensTheInspectionsWithTheInspectionTypesOfItsVessel()
        {
            using (var host = new ModuleHost())
            {
                var views = ServiceLocator.Current.GetInstance<IModuleService>();
                views.RegisterModule(new ModuleInfo("Inspection", null));
                views.RegisterView<object, StartViewModel>("Inspection", "StartView");
                // UseShell has to run before the command so that the recording shell is the one
                // that receives the OpenView call.
                var opened = host.UseShell();
                var finding = new LinkedFindingForComponentResponseViewModel(new LinkedFindingForComponentResponse { VstId = "I1", FindingId = "F1", InspectionDoneDate = new DateTime(2026, 3, 2) },
                    new NavigationContext("PlannedMaintenance", "AddEditComponentView")) { VesselId = "V1" };

                finding.ViewFindingCommand.Execute(null);
                // The shell only records the call, so the inspections view model is created by
                // hand from the parameter the finding passed, taken as Item2 of the single opened
                // entry.
                views.CreateViewModel("Inspection", "StartView", new NavigationContext("Inspection", "StartView"), opened.Single().Item2);
                await ModuleHost.Until(() => host.BodyOf("GetInspectionTypeFilterWithVesselType") != null);

                // The expected Ves_Id is the VesselId set on the finding itself.
                Assert.Equal("V1", (string)JObject.Parse(host.BodyOf("GetInspectionTypeFilterWithVesselType"))["Ves_Id"]);
            }
        }
    }
}
