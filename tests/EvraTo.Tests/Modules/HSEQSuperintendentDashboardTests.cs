/*
 * Tests drive the HSEQ superintendent dashboard through a ModuleHost that registers canned JSON
 * replies under service operation names. Each test builds its own host in a using block and
 * resolves view models from the service locator. It then runs a command, publishes a Prism event
 * or sends an MvvmLight message, and waits with ModuleHost.Until for asynchronous loads before
 * asserting. The internal overview view model is read only through reflection, so its tile values
 * are compared as strings.
 */
using System.Collections;
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using Contracts.Custom;
using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Model;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.Events;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.HazOcc;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.Prism.PubSubEvents;
using Sdcontracts.Enums.Common;
using Unity;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 045, the HSEQ superintendent dashboard: its overview tile's figures, and the messages its tiles
    /// and the common vessel map send it.
    /// </summary>
    public class HSEQSuperintendentDashboardTests
    {
        /// <summary>
        /// The overview tile's view model, resolved as its view's locator does (the class is internal to 045).
        /// </summary>
        private static object Overview()
        {
            // The type is looked up by its full name because it is internal. If the class is
            // renamed, Assembly.GetType returns null instead of a type.
            var type = typeof(StartViewModel).Assembly.GetType("EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Overview.OverviewViewModel");
            return ServiceLocator.Current.GetInstance<IUnityContainer>().Resolve(type);
        }

        private static string CrewTileValue(object overview, string title)
        {
            // Reads the tile collection by reflection. The null-conditional below makes the helper
            // return null until the collection exists, which lets Until poll it.
            var crews = (IEnumerable)overview.GetType().GetProperty("SelectedCrews").GetValue(overview);
            // Takes the first tile whose Title matches exactly, or null if none does.
            var tile = crews?.Cast<object>().FirstOrDefault(c => (string)c.GetType().GetProperty("Title").GetValue(c) == title);
            return (string)tile?.GetType().GetProperty("Value").GetValue(tile);
        }

        private static ModuleHost Serve(ModuleHost host)
        {
            // These replies carry the figures the first test asserts: 3 overdue internal audits, 4
            // new near misses and 5 crew records pending approval.
            return host.Answer("GetHseqManagerInspectionCountV3", "{\"InternalAuditsOverdue\":3,\"FlagLabel\":\"Flag State\"}")
                .Answer("GetHazOcsSummaryForMinViewNew", "{\"NearMissNew\":4}")
                .Answer("GetCrewPendingApprovalCount", "5");
        }

        [Fact]
        public async Task TheDashboardsRefreshLoadsTheOverviewFiguresAndHandsThemToTheTiles()
        {
            using (var host = Serve(new ModuleHost()))
            {
                DashboardContentParameters published = null;
                var events = ServiceLocator.Current.GetInstance<IEventAggregator>();
                // PublisherThread captures the parameters on the publishing thread. The true
                // argument keeps a strong reference to the lambda, so it is not dropped before the
                // event fires.
                events.GetEvent<RefreshDashboardContentEvent>().Subscribe(p => published = p, ThreadOption.PublisherThread, true);
                // Resolved before the refresh is triggered, so the instance being polled is the
                // one alive when the figures are published.
                var overview = Overview();
                var start = ServiceLocator.Current.GetInstance<StartViewModel>();

                // The first action in the start view model's action list is the one that triggers
                // the dashboard refresh.
                start.Actions.Actions.Items[0].Command.Execute(null);
                // The three figures come from separate service calls, so the wait lasts until
                // every one of them has arrived.
                await ModuleHost.Until(() => published?.Data != null && published.HazOccsData != null && CrewTileValue(overview, "Pending Approval") != null);

                // IsType also checks the concrete type of the published data before its count is
                // read.
                Assert.Equal(3, Assert.IsType<InspectionDashboardDetails>(published.Data).InternalAuditsOverdue);
                Assert.Equal(4, Assert.IsType<IncidentDashboardSummary>(published.HazOccsData).NearMissNew);
                Assert.Equal("5", CrewTileValue(overview, "Pending Approval"));
            }
        }

        [Fact]
        public async Task AnApprovalInThePendingListLowersThePendingApprovalTile()
        {
            using (var host = Serve(new ModuleHost()))
            {
                var overview = Overview();
                ServiceLocator.Current.GetInstance<StartViewModel>().Actions.Actions.Items[0].Command.Execute(null);
                // Waits for the loaded 5 before sending the decrement, so a late load cannot
                // overwrite the lowered value.
                await ModuleHost.Until(() => CrewTileValue(overview, "Pending Approval") == "5");

                // What CrewPendingApprovalCollectionViewModel sends once an approval is saved: the approved
                // record and the one it cancelled.
                Messenger.Default.Send(2, "RefreshPendingApprovalCountToken");
                // Sending 2 takes the tile from 5 to 3.
                await ModuleHost.Until(() => CrewTileValue(overview, "Pending Approval") == "3");

                Assert.Equal("3", CrewTileValue(overview, "Pending Approval"));
            }
        }

        [Fact]
        public void TheVesselChosenOnTheMapIsTheOneTheVesselStatusTileRefreshesForWhenItIsMinimised()
        {
            using (var host = new ModuleHost())
            {
                DashboardContentParameters requested = null;
                var events = ServiceLocator.Current.GetInstance<IEventAggregator>();
                // Records the content request that minimising the tile publishes.
                events.GetEvent<RefreshContentRequestEvent>().Subscribe(p => requested = p, ThreadOption.PublisherThread, true);
                var start = ServiceLocator.Current.GetInstance<StartViewModel>();

                // What the common vessel map's VesselPreviewViewModel sends when a vessel is chosen (its map
                // shapes need WPF).
                Messenger.Default.Send("V7", "SetDefaultVesselPosition");
                // Minimising the vessel status content should request the vessel status view for
                // the vessel sent just before, V7.
                start.MinimizingContentCommand.Execute("VesselStatusContentKey");

                // The null-conditional makes a missing request fail this assertion rather than
                // throw, and that also guards the next line.
                Assert.Equal("MarineSuperintendentVesselStatusView", requested?.ViewKey);
                Assert.Equal("V7", requested.CoyId);
            }
        }

        [Fact]
        public async Task AReopenedJobIsCountedInTheFleetsReopenedBarOfTheJobSafetyAnalysisTile()
        {
            using (var host = new ModuleHost())
            {
                // Exactly one job is returned, with Status "Reopened", so the fleet's Reopened bar
                // should count 1.
                host.Answer("GetJobSafetyDashboardOverviewDetailsV2", "[{\"Status\":\"Reopened\",\"VesselName\":\"Aurora\"}]");
                var tile = ServiceLocator.Current.GetInstance<IXMETORJobSafetyAnalysisMaxViewModel>();

                // What the overview publishes for the maximised tile of one fleet, with the "All" tab.
                ServiceLocator.Current.GetInstance<IEventAggregator>().GetEvent<RefreshDashboardContentEvent>().Publish(new DashboardContentParameters
                {
                    ViewKey = "IXMETORJobSafetyAnalysisMaxView",
                    ParameterType = QueryParameterType.PARTICULAR_FLEET,
                    SelectedFilterId = "F1",
                    TabIndex = 2
                });
                // The tile loads after the publish, so the test waits for its vessel data before
                // asserting.
                await ModuleHost.Until(() => tile.JSAVesselData != null);

                // Single also fails the test if the "Reopened" label is missing or appears more
                // than once.
                Assert.Equal(1, tile.JSAVesselData?.Single(d => d.Label == "Reopened").Reopened);
            }
        }

        [Fact]
        public void AVesselsCharterAdjustedSpeedLeavesOutANoonReportWhoseWindForceIsNoWholeNumber()
        {
            using (var host = new ModuleHost())
            {
                // As the vessel status tile wraps each voyage it loads.
                var voyage = new EvraTo.Framework.Common.Module.ViewModel.Voyage.VoyageLandingPageDetailsViewModel(
                    new EvraTo.Framework.Common.Model.Marine.VoyageReporting.VoyageLandingPageDetails { CharterWindForceScale = 5 },
                    new EvraTo.Framework.Common.Services.Default.NavigationContext("HSEQSuperintendentDashboard", "StartView"));
                // The expected 10 is the first passage's SpaDisToGr of 240 over its SpaSteamD of
                // 24. The second passage, whose wind force "6-7" is no whole number, is left out
                // of the average.
                voyage.SeaPassages = new System.Collections.Generic.List<EvraTo.Framework.Common.Model.Marine.VoyageReporting.PosseapassageEntity>
                {
                    new EvraTo.Framework.Common.Model.Marine.VoyageReporting.PosseapassageEntity { PlaId = "NN", SpaWindForce = "4", SpaDisToGr = 240, SpaSteamD = 24 },
                    new EvraTo.Framework.Common.Model.Marine.VoyageReporting.PosseapassageEntity { PlaId = "NN", SpaWindForce = "6-7", SpaDisToGr = 100, SpaSteamD = 20 }
                };

                // A decimal literal, matching the property's type.
                Assert.Equal(10m, voyage.CPAdjustedAverageSpeed);
            }
        }
    }
}
