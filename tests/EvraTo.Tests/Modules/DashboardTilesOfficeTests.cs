/*
 * Checks the overview tiles of three office dashboards against canned answers. The technical
 * director part's internal classes are reached through its ViewModelLocator by reflection and read
 * with the Get helper. The office analytics and technical manager tests use their start view
 * models and typed overviews. They check which tile the start maximises and which requests the
 * overview sends.
 */
using System.Collections;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using Newtonsoft.Json.Linq;
using Xunit;
using OfficeAnalytics = EvraTo.Framework.Dashboard.OfficeAnalytics.ViewModel;
using TechnicalManager = EvraTo.Framework.Dashboard.TechnicalManager.ViewModel;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// The overview tiles of the technical director (010), office analytics (035) and technical manager (031)
    /// dashboards: the view model each tile's view gets loads its figures and hands them on to its dashboard.
    /// </summary>
    public class DashboardTilesOfficeTests
    {
        /// <summary>
        /// One count row; its VesselCount of 2 is the figure the HazocsFilter tile is expected to
        /// show.
        /// </summary>
        private const string Counts = "[{\"DisplayText\":\"Serious Incidents\",\"VesselCount\":2,\"KeyValue\":\"Incident\"}]";

        /// <summary>
        /// Reads a public property by name through reflection; if the property is missing, the call
        /// throws and fails the test.
        /// </summary>
        private static object Get(object owner, string property) => owner.GetType().GetProperty(property).GetValue(owner);

        [Fact]
        public async Task TheTechnicalDirectorsOverviewLoadsTheUsersVesselsAndRefreshesOnAllVessels()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetVesselsForUser", "[{\"VesselId\":\"V1\",\"VesselName\":\"Alpha\"}]");
                // What OverviewView's markup binds: the part's locator member (the classes are internal to 010).
                var locator = typeof(EvraTo.Framework.Dashboard.TechnicalDirector.ModuleInit).Assembly.GetType("EvraTo.Framework.Dashboard.TechnicalDirector.ViewModel.ViewModelLocator");
                var overview = locator.GetProperty("Overview").GetValue(null);
                // The overview loads asynchronously, and its Parameters being set marks the end of
                // the load.
                await ModuleHost.Until(() => Get(overview, "Parameters") != null);

                var options = (IEnumerable)Get(Get(overview, "VesselList"), "VesselOptions");
                // The user's one vessel is expected to follow an All Vessels entry, and the
                // parameters are expected to carry an empty vessel id.
                Assert.Equal(new[] { "All Vessels", "Alpha" }, options.Cast<object>().Select(o => (string)Get(o, "VesselName")));
                Assert.Equal("", Get(Get(overview, "Parameters"), "VesselId"));
            }
        }

        [Fact]
        public async Task TheOfficeAnalyticsOverviewOpensItsFirstTileOnTheStartAndReloadsForAChosenOffice()
        {
            using (var host = new ModuleHost())
            {
                host.SignIn("{\"UserId\":\"U9\"}").Answer("GetTechnicalManagerVesselCountList", Counts)
                    .Answer("GetNavigationTreeTopLevel", "[{\"Identifier\":\"OF1\",\"DisplayText\":\"Leeds\",\"UserMenuItemType\":\"HomeOffice\"}]");
                var start = new OfficeAnalytics.StartViewModel();
                start.HookContext(new NavigationContext("OfficeAnalyticsDashboard", "StartView"));
                await start.OnNavigatedTo(null);
                var overview = OfficeAnalytics.ViewModelLocator.OverviewViewModel;
                // Opening the start is expected to maximise the first tile, HazocView.
                await ModuleHost.Until(() => start.MaximizedContentKey == "HazocView");

                Assert.Equal(2, overview.HazocsFilter.Single().VesselCount);
                Assert.Equal("HazocView", start.MaximizedContentKey);
                // The side view is expected to list the one top-level office, Leeds.
                await ModuleHost.Until(() => overview.DashboardSideView.Vessels.Count == 1);
                // Selecting the office makes the overview reload its counts, so the test waits for
                // a second count request. That request's body is expected to name OF1, and the
                // header is expected to take the office's display text.
                overview.DashboardSideView.Vessels[0].IsSelected = true;
                await ModuleHost.Until(() => host.Requests.ToArray().Count(r => r.PathAndQuery.EndsWith("/GetTechnicalManagerVesselCountList")) == 2);
                Assert.Equal("OF1", (string)JObject.Parse(host.BodyOf("GetTechnicalManagerVesselCountList"))["OfficeId"]);
                Assert.Equal("Leeds", overview.Header);
            }
        }

        [Fact]
        public async Task TheTechnicalManagersOverviewBringsItsStartTheLTIFigureAndOpensAClickedTile()
        {
            using (var host = new ModuleHost())
            {
                host.SignIn("{\"UserId\":\"U9\"}").Answer("GetTechnicalManagerVesselCountList", Counts).Answer("GetTMDBLTIFigure", "4");
                var start = new TechnicalManager.StartViewModel();
                // This start view model is neither hooked nor navigated to; building it alone
                // loads the LTI figure 4.
                await ModuleHost.Until(() => start.LTI != null);

                Assert.Equal(4, start.LTI);
                var tile = start.Overview.HazocsFilter.Single();
                // Executing the command with a tile maximises that tile's view.
                start.Overview.SelectRightSideSectionCommand.Execute(tile);
                Assert.Equal("HazocView", start.MaximizedContentKey);
            }
        }
    }
}
