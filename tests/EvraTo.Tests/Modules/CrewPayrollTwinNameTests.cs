using System;
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.CrewHOB.ViewModel.Start.HOBSystemMaintainer;
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Start;
using EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Crew screens that named a state by a twin of its member's name: 015's sign-on from
    /// the office colours a crew by its planning status, 030's mobilisation overview searches a cell's
    /// onboard crew, and 041's HOB groups list goes back to the active groups. (015's daily hours cell takes
    /// its state from a grid cell, whose column is a WPF element, and 016's client setup filters its pay
    /// scale items through a collection view, so those run only where WPF does.)
    /// </summary>
    public class CrewPayrollTwinNameTests
    {
        [Fact]
        public async Task ACrewReleasedFromPlanningShowsYellowInTheSignOnFromOfficeList()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetCrewFromOffice", "[{\"CrewId\":\"C1\",\"FirstName\":\"Ann\",\"CsaId\":\"VSHP00000008\"}]");
                var signOn = new CrewSignOnDialogViewModel();
                signOn.HookContext(new NavigationContext("WorkAndRest", "CrewSignOnDialogView"));
                await signOn.OnNavigatedTo("V1");
                var office = signOn.Items.OfType<SignOnFromOfficeViewModel>().Single();
                await ModuleHost.Until(() => office.OfficeList != null && office.OfficeList.Count == 1 && office.OfficeList[0].CrewPlanningStatusColour == KPI.Yellow);

                var crew = Assert.Single(office.OfficeList);
                Assert.Equal("Released", crew.CrewPlanningStatusDescription);
                Assert.Equal(KPI.Yellow, crew.CrewPlanningStatusColour);
            }
        }

        [Fact]
        public async Task TheMobilisationOverviewSearchesACellsOnboardCrewWithoutTheAllCrewFlag()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetCellMaintainerDetailsByType", "[{\"CrewPoolId\":\"C1\",\"CrewPoolDescription\":\"North\",\"IsDefaultCell\":true}]")
                    .Answer("GetMobilisationSummaryByCplId", "{\"CrewOnShoreCount\":4,\"VesselCount\":7}");
                ServiceLocator.Current.GetInstance<IModuleService>().RegisterView<object>("Crew", "CrewNavigateCrewSearchView");
                var opened = host.UseShell();
                var start = new StartViewModel();
                start.HookContext(new NavigationContext("MobilisationOverviewDashboard", "MobilisationOverviewDashboardStartView"));
                await start.OnNavigatedTo(null);
                var overview = start.MobilisationOverviewDetails;
                await ModuleHost.Until(() => overview.MobilisationSummary != null);

                overview.NavigateToCrewSearchCommand.Execute("OB");

                var search = opened.Single(o => o.Item1 == "Crew/CrewNavigateCrewSearchView");
                Assert.Equal(new object[] { "C1", "OB", false }, (object[])search.Item2);
            }
        }

        [Fact]
        public async Task TheHobGroupsActiveFilterListsTheActiveGroupsAgainAfterTheInactiveOnes()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("SearchCrewPool", "[]");
                var start = new HOBSystemMaintainerStartViewModel();
                start.HookContext(new NavigationContext("CrewHOB", "HOBSystemMaintainerStartView"));
                await start.OnNavigatedTo(null);
                var groups = (HOBSystemMaintainerStartItemsViewModel)start.SideList;
                Func<int?> fetched = () => (int?)JObject.Parse(host.BodyOf("SearchCrewPool") ?? "{}")["FetchActive"];

                groups.InactiveStatusDetailsCommand.Execute(null);
                await ModuleHost.Until(() => fetched() == 5);
                groups.ActiveStatusDetailsCommand.Execute(null);
                await ModuleHost.Until(() => fetched() != 5);

                Assert.Equal(0, fetched());
            }
        }
    }
}
