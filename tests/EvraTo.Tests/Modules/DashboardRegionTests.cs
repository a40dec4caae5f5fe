/*
 * Checks Prism region navigation to a view registered by name in the Unity container. The first
 * request creates and activates the keyed view with its parameters. A key with nothing registered
 * leaves the active view in place, and a repeated request reuses the same instance. The nested
 * Tile records each navigation it receives so the test can count them.
 */
using CommonServiceLocator;
using Microsoft.Practices.Prism.Regions;
using Unity;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// The dashboards' regions (010, 014, 045): a start view model's RequestNavigate to a view key that a
    /// ModuleInit registered in the container by name.
    /// </summary>
    public class DashboardRegionTests
    {
        [Fact]
        public void NavigatingARegionToAContainerKeyCreatesTheKeyedViewOnceAndActivatesIt()
        {
            using (var host = new ModuleHost())
            {
                // As 045's ModuleInit registers "MarineSuperintendentVesselStatusView" for its VesselStatusView.
                host.Bootstrapper.Container.RegisterType(typeof(object), typeof(Tile), "KeyedTileView");
                var regions = ServiceLocator.Current.GetInstance<IRegionManager>();
                var parameters = new NavigationParameters();
                parameters.Add("CoyId", "V1");

                regions.RequestNavigate("Dashboard.Test.TileRegion", "KeyedTileView", parameters);
                var region = regions.Regions["Dashboard.Test.TileRegion"];
                var tile = Assert.IsType<Tile>(region.ActiveView);
                Assert.Equal("V1", tile.Context.Parameters["CoyId"]);

                // Navigation to a key with nothing registered under it is expected to leave the
                // tile active.
                regions.RequestNavigate("Dashboard.Test.TileRegion", "NoSuchView");
                regions.RequestNavigate("Dashboard.Test.TileRegion", "KeyedTileView");

                // Tile answers true to IsNavigationTarget, so Prism reuses the existing tile
                // instead of creating a second one. OnNavigatedTo runs again, which brings Visits
                // to 2.
                Assert.Same(tile, region.ActiveView);
                Assert.Single(region.Views);
                Assert.Equal(2, tile.Visits);
            }
        }

        /// <summary>A tile view that is told about its navigation.</summary>
        public class Tile : INavigationAware
        {
            public NavigationContext Context { get; private set; }

            public int Visits { get; private set; }

            public void OnNavigatedTo(NavigationContext navigationContext)
            {
                Context = navigationContext;
                // Counts every OnNavigatedTo, including navigations that reuse this instance.
                Visits++;
            }

            /// <summary>
            /// Returning true for every request lets the region reuse this instance for any
            /// navigation to its key.
            /// </summary>
            public bool IsNavigationTarget(NavigationContext navigationContext) => true;

            public void OnNavigatedFrom(NavigationContext navigationContext)
            {
            }
        }
    }
}
