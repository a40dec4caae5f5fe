/*
 * Tests that a value written under one name comes back under the name another part of the screen
 * reads. The engine log book test fills in a setup and serialises the rows its save would send. It
 * then makes the host return those rows for the detail request and opens a fresh setup to check
 * the answers. The legend tests resolve a dashboard tile by reflection, pick its PSC entry and
 * read the filter that the list placed in the region selected. The vessel-tree test returns one
 * vessel and one granted permission, then expects a second node. Each test runs inside its own
 * ModuleHost, which is disposed at the end.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CommonServiceLocator;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.EngineLogBook.ViewModel.Start.SetupLogBook;
using EvraTo.Framework.WeeklyMinutes.ViewModel;
using IRegionManager = Microsoft.Practices.Prism.Regions.IRegionManager;
using Newtonsoft.Json;
using Sdcontracts.Enums.Inspections;
using Unity;
using Xunit;
using static EvraTo.Framework.EngineLogBook.ViewModel.Data.Enumerations;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Answers saved under one name and read under another: 004's engine log book setup, the HSEQ
    /// dashboards' activity legend (045, 014) and 001's vessel-tree nodes.
    /// </summary>
    public class SavedReadNameTests
    {
        /// <summary>
        /// Reads a public property by name through reflection. GetProperty returns null for an
        /// unknown name, so a misspelt name fails here with a NullReferenceException rather than at
        /// compile time.
        /// </summary>
        private static object Prop(object owner, string name) => owner.GetType().GetProperty(name).GetValue(owner);

        /// <summary>
        /// Opens a motor-propulsion setup for vessel V1 as navigation would: the context is hooked
        /// first, then OnNavigatedTo gets the parameters.
        /// </summary>
        private static async Task<SetupEngineLogBookStartViewModel> OpenSetup()
        {
            var setup = new SetupEngineLogBookStartViewModel();
            setup.HookContext(new NavigationContext("EngineLogBook", "SetupEngineLogBookStartView"));
            await setup.OnNavigatedTo(new Dictionary<string, object> { { "PropulsionType", "Motor" }, { "VesId", "V1" } });
            // Returns only once SelectedTab is set, so callers read the loaded setup and not one
            // still filling in.
            await ModuleHost.Until(() => setup.SelectedTab != null);
            return setup;
        }

        [Fact]
        public async Task AnEngineLogBookSetupSavedAndOpenedAgainShowsItsFlowMeterThrusterAndGeneratorAnswers()
        {
            using (var host = new ModuleHost())
            {
                var setup = await OpenSetup();
                // Answers spread over three objects: the auxiliary machinery data, the shared
                // propulsion view model and the generator data.
                setup.AUXMachineryData.IsFWGFitted = true;
                // Three FWG plants with no common flow meter; the reopened setup is expected to
                // show three flow meters, one per plant.
                setup.AUXMachineryData.FWGPlantCount = 3;
                setup.AUXMachineryData.IsFWGCommonFlowMeterFitted = false;
                setup.SharedData.SelectedPropulsionViewModel.IsThrusterAvailable = true;
                setup.SharedData.SelectedPropulsionViewModel.ThrusterCount = 2;
                setup.SharedData.IsDieselGeneratorAvailable = true;
                // GeneratorCount is set before GeneratorList[1] is used, because index 1 needs a
                // second entry in the list.
                setup.GeneratorData.GeneratorCount = 2;
                setup.SharedData.GeneratorList[1].SelectedGeneratorSpeedType = SpeedType.HighSpeed;

                // The rows the Save sends, as the server hands them back when the setup opens again.
                var saved = setup.SharedData.GetCollectionToSave().Where(x => !x.IsDeleted && x.SetupAnswer != null).Select(x => x.Entity).ToList();
                // Makes the reopened setup's detail request return exactly those rows as JSON.
                host.Answer("GetEngineLogBookSetupDetail", JsonConvert.SerializeObject(saved));
                // A second, separate view model, so every value asserted below arrived through the
                // server answer and not from the first instance.
                var reopened = await OpenSetup();

                Assert.Equal(3, reopened.AUXMachineryData.FWGFlowMeterCount);
                Assert.True(reopened.SharedData.SelectedPropulsionViewModel.IsThrusterAvailable);
                Assert.Equal(2, reopened.SharedData.SelectedPropulsionViewModel.ThrusterCount);
                Assert.True(reopened.SharedData.IsDieselGeneratorAvailable);
                // Written through GeneratorData.GeneratorCount but read from
                // SharedData.GeneratorCount, so both names must map to the same saved answer.
                Assert.Equal(2, reopened.SharedData.GeneratorCount);
                Assert.Equal(SpeedType.HighSpeed, reopened.SharedData.GeneratorList[1].SelectedGeneratorSpeedType);
            }
        }

        /// <summary>
        /// Picks the legend's PSC entry on a dashboard's Activities tile and returns the filter the list it
        /// opens selects. The list view model stands in the region for its view, which needs WPF.
        /// </summary>
        private static object PickPscInTheLegend(ModuleHost host, System.Type anyTypeOfThePart, string tileType, string listType, string listView, string region, string tileViewKey = null)
        {
            var container = host.Bootstrapper.Container;
            // Registers the list view model under the view's name, so the region navigation
            // started by the legend command builds this view model. The type is looked up by full
            // name in the assembly of the given type, and GetType returns null for a wrong name.
            container.RegisterType(typeof(object), anyTypeOfThePart.Assembly.GetType(listType), listView);
            // Resolved from the container so the tile's constructor dependencies come from the
            // host's registrations.
            var tile = container.Resolve(anyTypeOfThePart.Assembly.GetType(tileType));
            // Single throws unless exactly one legend item has Text "PSC".
            var psc = ((IEnumerable)Prop(tile, "LegendFilterItems")).Cast<object>().Single(x => (string)Prop(x, "Text") == "PSC");
            if (tileViewKey != null)
            {
                // As the dashboard refreshes the tile on its first tab (014's tile has no tab selected before).
                var refresh = tile.GetType().GetMethods().First(m => m.Name == "Refresh" && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.Name == "DashboardContentParameters");
                // Built with its parameterless constructor, then given the view key and tab index
                // 0 by reflection.
                var parameters = System.Activator.CreateInstance(refresh.GetParameters()[0].ParameterType);
                parameters.GetType().GetProperty("ViewKey").SetValue(parameters, tileViewKey);
                parameters.GetType().GetProperty("TabIndex").SetValue(parameters, 0);
                refresh.Invoke(tile, new[] { parameters });
            }
            ((ICommand)Prop(tile, "SelectLegendFilterCommand")).Execute(psc);

            // The region's active view is the list view model registered above.
            var list = ServiceLocator.Current.GetInstance<IRegionManager>().Regions[region].ActiveView;
            var selected = Prop(list, "SelectedFilterItem");
            // Returns null when the list selected no filter item, so the assertion fails on a null
            // instead of throwing here.
            return selected == null ? null : Prop(selected, "FilterItemType");
        }

        [Fact]
        public void TheHseqSuperintendentsPscLegendEntryShowsThePortStateList()
        {
            using (var host = new ModuleHost())
            {
                // The superintendent's list expects PortState, while the manager's expects
                // PortStateControl: the same "PSC" text maps to a different enum member on each
                // dashboard.
                var filter = PickPscInTheLegend(host, typeof(EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.StartViewModel),
                    "EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.ActivitiesViewModel",
                    "EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.List.HSEQActivitiesListViewModel",
                    "HSEQActivitiesListView", "Dashboard.HSEQSuperintendent.ActivitiesContentRegion");

                Assert.Equal(InspectionActivityType.PortState, filter);
            }
        }

        [Fact]
        public void TheHseqManagersPscLegendEntryShowsThePortStateList()
        {
            using (var host = new ModuleHost())
            {
                // Passes a tile view key, so the tile is refreshed on its first tab before the
                // legend is used.
                var filter = PickPscInTheLegend(host, typeof(EvraTo.Framework.Dashboard.HSEQManager.ViewModel.StartViewModel),
                    "EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities.ActivitiesViewModel",
                    "EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities.List.ActivitiesListViewModel",
                    "HSEQManagerActivitiesListView", "Dashboard.HSEQManager.HSEQManagerActivitiesContentRegion", "HSEQManagerActivitiesView");

                Assert.Equal(InspectionActivityType.PortStateControl, filter);
            }
        }

        [Fact]
        public async Task AVesselTreeWhosePermissionsGrantEnteringManagementShowsThatNode()
        {
            using (var host = new ModuleHost())
            {
                // The permission answer grants a single control, and that grant is what should add
                // a node after the vessel.
                host.Answer("GetNavigationTreeTopLevel", "[{\"Identifier\":\"V7\",\"DisplayText\":\"Aurora\",\"UserMenuItemType\":\"Vessel\"}]")
                    .Answer("GetControlPermissionsByName", "[{\"ControlId\":\"06fd701b-bc14-440b-9119-d749b0ed965c\",\"Permission\":true}]");
                var start = new WeeklyMinutesStartViewModel();
                start.HookContext(new NavigationContext("Weekly Minutes or Handover Notes", "WeeklyMinutesStartView"));
                await start.OnNavigatedTo(null);
                // Two nodes: the vessel returned by the server plus the one the permission adds.
                await ModuleHost.Until(() => start.VesselsTree.Vessels.Count == 2);

                // Assert.Equal on arrays compares element by element, so the vessel must come
                // before the EnteringManagement node.
                Assert.Equal(new[] { UserMenuItemType.Vessel, UserMenuItemType.EnteringManagement }, start.VesselsTree.Vessels.Select(x => x.Entity.UserMenuItemType).ToArray());
            }
        }

        [Fact]
        public void TheHseqManagersLegendOpensItsListBeforeTheDashboardsFirstRefresh()
        {
            using (var host = new ModuleHost())
            {
                // The same dashboard as the manager test but with no tile view key, so Refresh is
                // skipped and the legend is used on a tile with no tab selected.
                var filter = PickPscInTheLegend(host, typeof(EvraTo.Framework.Dashboard.HSEQManager.ViewModel.StartViewModel),
                    "EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities.ActivitiesViewModel",
                    "EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities.List.ActivitiesListViewModel",
                    "HSEQManagerActivitiesListView", "Dashboard.HSEQManager.HSEQManagerActivitiesContentRegion");

                Assert.Equal(InspectionActivityType.PortStateControl, filter);
            }
        }
    }
}
