/*
 * Checks that a view model the module service creates receives the caller's navigation context and
 * parameter through its constructor. A dashboard start view model is opened, its default
 * mobilisation cell is waited for, and its released crew command is run. The parameter the shell
 * recorded is then passed into CreateViewModel. The test confirms the new view model holds the
 * same context and loads planning details for the cell it was given.
 */
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Start;
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Start.MobilisationOverview;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// The module service creates view models whose constructors take the context and the parameter
    /// (030's released crew view opened from its overview, with the tab parameter it reads).
    /// </summary>
    public class CoreViewModelCreationTests
    {
        [Fact]
        public async Task TheOverviewsReleasedCrewOpensWithItsContextAndLoadsTheChosenCell()
        {
            using (var host = new ModuleHost())
            {
                // One cell, R9, is flagged as the default, so it should become the selected cell.
                host.Answer("GetCellMaintainerDetailsByType", "[{\"CrewPoolId\":\"R9\",\"CrewPoolDescription\":\"Released\",\"IsDefaultCell\":true}]");
                var views = ServiceLocator.Current.GetInstance<IModuleService>();
                views.RegisterModule(new ModuleInfo("MobilisationOverviewDashboard", null));
                views.RegisterView<object, CrewReleasedDetailsViewModel>("MobilisationOverviewDashboard", "CrewReleasedDetailsView");
                // UseShell returns the views opened through the shell; each entry's Item2 is the
                // parameter handed to that view.
                var opened = host.UseShell();
                var start = new StartViewModel();
                start.HookContext(new NavigationContext("MobilisationOverviewDashboard", "MobilisationOverviewDashboardStartView"));
                // The start view is opened with no parameter.
                await start.OnNavigatedTo(null);
                // The released crew command is run only after the default cell has been selected.
                await ModuleHost.Until(() => start.MobilisationOverviewDetails.SelectedMobilisationCell != null);

                start.MobilisationOverviewDetails.ReleasedCrewCommand.Execute(null);
                var context = new NavigationContext("MobilisationOverviewDashboard", "CrewReleasedDetailsView");
                // Assert.Single also proves that the command opened exactly one view.
                var released = (CrewReleasedDetailsViewModel)views.CreateViewModel("MobilisationOverviewDashboard", "CrewReleasedDetailsView", context, Assert.Single(opened).Item2);
                await ModuleHost.Until(() => host.BodyOf("GetMOPlanningDetailByPoolId") != null);

                // The same context instance is kept, not a copy of it.
                Assert.Same(context, released.NavigationContext);
                Assert.Equal("R9", released.SelectedMobilisationCell.Identifier);
                // The planning request asks for the pool of the chosen cell, R9.
                Assert.Equal("R9", (string)JObject.Parse(host.BodyOf("GetMOPlanningDetailByPoolId"))["CrewPoolId"]);
                // Creating the view model also leaves it available through the ViewModelLocator
                // property.
                Assert.NotNull(ViewModelLocator.CrewReleasedDetailsViewModel);
                start.Cleanup();
            }
        }
    }
}
