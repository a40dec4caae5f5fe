/*
 * Checks that crew-area navigation opens the view its module registers, with the dictionary or
 * object its view model reads. Each test registers a module and its view names through Register,
 * calls the navigation from Navigation, then asserts on the dialogs, shell openings and alerts
 * that ModuleHost records. Where a view is registered with its real view model type, the test
 * builds that view model from the recorded parameter to check what it loads or hands back. The
 * last test calls screens whose views are not registered and expects alerts, with no screen
 * opened.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.CrewHOB;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.CrewMaintenance;
using EvraTo.Framework.Common.ModuleNavigation.OnboardCrewing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.CrewHOB.ViewModel.Start.HOBSystemMaintainer;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.RankMaintainer;
using EvraTo.Framework.GrossPayroll.ViewModel.Start.Maintainer.ClientSetup;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// The crew areas: each navigation opens the view its module registers, with the parameter its
    /// view model reads (parts 041, 029, 016, 015, 030, 011; the crewing screens the tree lacks open no other screen).
    /// </summary>
    public class NavigationCrewTests
    {
        /// <summary>
        /// The confirmation's answer must reach the save callback as the group's sync flag.
        /// </summary>
        [Fact]
        public async Task SavingAGroupWithChangedVesselsAsksToSyncItsReportsAndSavesWithTheAnswer()
        {
            using (var host = new ModuleHost())
            {
                var views = Register("CrewHOB");
                // The view name ends in ViewModel because that is the name this navigation opens.
                // Registering the real type lets CreateViewModel build it.
                views.RegisterView<object, SyncActiveHobGroupDetailsUserConfirmationViewModel>("CrewHOB", "SyncActiveHobGroupDetailsUserConfirmationViewModel");
                var context = new NavigationContext("CrewHOB", "HOBSystemMaintainerStartView");
                // A single report row is enough; it is later checked by reference to show the list
                // is passed through.
                var reports = new List<HobReportsVesselDetailsResponse> { new HobReportsVesselDetailsResponse() };
                // Set only by the callback, so it stays null unless the Yes command hands the
                // group back.
                CrewPoolDetail saved = null;

                // The cast gives the lambda a concrete delegate type to pass.
                Navigation().CrewHOBNavigation.NavigateSyncVesselDetailsHobGroupConfirmationView(context, reports, new CrewPoolDetail(), "Aurora", null, (Action<CrewPoolDetail>)(d => saved = d));

                Assert.Equal(new[] { "CrewHOB/SyncActiveHobGroupDetailsUserConfirmationViewModel" }, host.Dialogs.Shown);
                var confirm = (SyncActiveHobGroupDetailsUserConfirmationViewModel)views.CreateViewModel("CrewHOB", "SyncActiveHobGroupDetailsUserConfirmationViewModel", context, host.Dialogs.ShownParameters[0]);
                // The confirmation reads its parameter asynchronously, so its values are checked
                // only after IsDataLoaded.
                await ModuleHost.Until(() => confirm.IsDataLoaded);
                Assert.Same(reports, confirm.HobGroupReports);
                Assert.Equal("Aurora", confirm.AddedVessels);
                // One added vessel, "Aurora", turns on report creation for it, while marking
                // removed vessels' reports inactive stays off.
                Assert.True(confirm.CreateReportForAddedVessel);
                Assert.False(confirm.MarkReportAsInactiveForRemovedVessel);
                confirm.YesCommand.Execute(null);
                // If Yes never ran the callback, saved would still be null here and the test would
                // fail with a null reference.
                Assert.True(saved.SyncHOBReportVesselDetails);
            }
        }

        [Fact]
        public async Task TheCrewMaintainersOpenTheirOwnDialogsWithTheKeysTheyRead()
        {
            using (var host = new ModuleHost())
            {
                var views = Register("CrewMaintenance");
                // Only the department dialog gets its real view model type, because it is the one
                // built below to check what it requests.
                views.RegisterView<object, AddEditDepartmentDialogViewModel>("CrewMaintenance", "AddEditDepartmentDialogView");
                foreach (var view in new[] { "AddEditRankDialogView", "AddEditDocumentDialogView", "CrewMaintenanceAttachmentAddView", "AddEditCategoryMappingDetailsDailogView", "ExpenseCategoryMappingDetailsDailogView", "AddEditLetterTemplateTypeDialogView", "MapRankEquivalenceDialogView" })
                {
                    views.RegisterView<object>("CrewMaintenance", view);
                }

                var context = new NavigationContext("CrewMaintenance", "RankMaintainerStartView");
                var crew = Navigation().CrewMaintenance;
                Action refresh = () => { };
                crew.CrewingNavigateAddEditDepartment(context, "D1", true);
                crew.CrewMaintainenceRankMaintainerAddEditDailogView(context, null);
                crew.CrewingNavigateDocMaintainerAddEditDocument(context, null, "G1");
                crew.NavigateAddAttachment(context, new[] { "a.pdf" }, new CrewMaintenanceAttachmentParameter(), refresh);
                // The second attachment call passes no files but an entity, which must appear as
                // the dictionary's Entity key.
                crew.NavigateAddAttachment(context, null, new CrewMaintenanceAttachmentParameter(), refresh, null, "doc");
                crew.NavigateAddEditExpenseCategoryMappingDetailsDailogView(context, null, (Action<int>)(id => { }));
                crew.NavigateCrewExpenseCategoryMappingDetailsDialogView(context);
                crew.NavigateLetterMaintainerAddEditTypeView(context, "T1", (Action<string>)(id => { }));
                crew.NavigateToMapRankEquivalentDialogView(context, null, new List<string> { "R1" }, "R2", refresh);

                // Nine dialogs in call order. The attachment view appears twice, once for each
                // call.
                Assert.Equal(new[] { "AddEditDepartmentDialogView", "AddEditRankDialogView", "AddEditDocumentDialogView", "CrewMaintenanceAttachmentAddView", "CrewMaintenanceAttachmentAddView", "AddEditCategoryMappingDetailsDailogView", "ExpenseCategoryMappingDetailsDailogView", "AddEditLetterTemplateTypeDialogView", "MapRankEquivalenceDialogView" }.Select(v => "CrewMaintenance/" + v), host.Dialogs.Shown);
                // No alerts means every navigation found its registered view.
                Assert.Empty(host.Dialogs.Alerts);
                // Using as turns parameters that are not dictionaries into null. The entries
                // indexed below are expected to be dictionaries, and a null one would throw.
                var shown = host.Dialogs.ShownParameters.Select(p => p as Dictionary<string, object>).ToList();
                Assert.Equal("G1", shown[2]["DocumentGroupId"]);
                Assert.Equal(new[] { "a.pdf" }, (List<string>)shown[3]["Files"]);
                Assert.Same(refresh, shown[3]["SaveAction"]);
                // When no entity is passed, the key is left out rather than set to null.
                Assert.False(shown[3].ContainsKey("Entity"));
                Assert.Equal("doc", shown[4]["Entity"]);
                Assert.IsType<Action<int>>(shown[5]["OnSaveExecuted"]);
                Assert.Equal("T1", shown[7]["FttId"]);
                Assert.Equal("R2", shown[8]["PayscaleRankId"]);
                Assert.Same(refresh, shown[8]["OnSaveExecuted"]);

                // Building the department view model from its recorded parameter makes it load the
                // department by the id it was handed.
                views.CreateViewModel("CrewMaintenance", "AddEditDepartmentDialogView", context, host.Dialogs.ShownParameters[0]);
                await ModuleHost.Until(() => host.Requests.Any(r => r.PathAndQuery.Contains("GetDepartmentById")));
                // The id D1 from the navigation call must appear in the request's query.
                Assert.Contains(host.Requests, r => r.PathAndQuery.Contains("GetDepartmentById") && r.PathAndQuery.Contains("D1"));
            }
        }

        [Fact]
        public async Task EditingAPayrollClientOpensItsDetailsAndReplacingAccountCodesHandsTheChartAndTheCallback()
        {
            using (var host = new ModuleHost())
            {
                var views = Register("GrossPayroll");
                views.RegisterView<object, AddEditClientSetupNavigationViewModel>("GrossPayroll", "AddEditClientSetupNavigationView");
                views.RegisterView<object>("GrossPayroll", "ReplaceAccountCodesForFundRequestDialogView");
                var context = new NavigationContext("GrossPayroll", "ClientSetupMaintainerStartView");
                // Only the callback's identity is checked, so it does nothing.
                Action<object> replaced = account => { };

                Navigation().GrossPayroll.NavigateAddEditClientDetails(context, "C1", true);
                Navigation().GrossPayroll.NavigateToReplaceAccountCodesForFundRequest(context, "CH1", replaced);

                Assert.Equal(new[] { "GrossPayroll/AddEditClientSetupNavigationView", "GrossPayroll/ReplaceAccountCodesForFundRequestDialogView" }, host.Dialogs.Shown);
                // The replace dialog's parameter is a dictionary holding the chart header id and
                // the callback under their own keys.
                var replace = (Dictionary<string, object>)host.Dialogs.ShownParameters[1];
                Assert.Equal("CH1", replace["ChartHeaderId"]);
                Assert.Same(replaced, replace["SaveExecuted"]);
                var client = (AddEditClientSetupNavigationViewModel)views.CreateViewModel("GrossPayroll", "AddEditClientSetupNavigationView", context, host.Dialogs.ShownParameters[0]);
                // The title is set asynchronously from the parameter. The edit flag passed to
                // navigation makes it read as an edit.
                await ModuleHost.Until(() => client.Title == "Edit Client Details");
                Assert.Equal("Edit Client Details", client.Title);
            }
        }

        [Fact]
        public void TheWorkAndRestHourScreensOpenWithTheVesselCrewAndDatesTheyRead()
        {
            using (var host = new ModuleHost())
            {
                var views = Register("WorkAndRest");
                foreach (var view in new[] { "CrewDailyHoursView", "CrewMonthlyHoursView", "WorkAndRestCrewView" })
                {
                    views.RegisterView<object>("WorkAndRest", view);
                }

                var context = new NavigationContext("WorkAndRest", "WorkAndRestAdminView");
                var vessel = new ManagementVesselDetail { VesselId = "V1" };
                var member = new VesselCrewMember { CrewId = "C1" };
                var day = new DateTime(2026, 3, 10);
                // The same day serves as both from and to date. Only the vessel and FromDate are
                // checked.
                Navigation().WorkAndRest.WorkAndRestDailyHours(context, vessel, day, day);
                Navigation().WorkAndRest.WorkAndRestMonthlyHoursView(context, member, vessel, day, true);
                Navigation().WorkAndRest.WorkAndRestCrewView(context, member, vessel, day);

                Assert.Equal(new[] { "WorkAndRest/CrewDailyHoursView", "WorkAndRest/CrewMonthlyHoursView", "WorkAndRest/WorkAndRestCrewView" }, host.Dialogs.Shown);
                // Cast throws if any recorded parameter is not a dictionary, so all three screens
                // must receive dictionaries.
                var shown = host.Dialogs.ShownParameters.Cast<Dictionary<string, object>>().ToList();
                Assert.Same(vessel, shown[0]["SelectedVessel"]);
                Assert.Equal(day, shown[0]["FromDate"]);
                Assert.Same(member, shown[1]["CrewDetails"]);
                // The flag is stored boxed in the dictionary, and Assert.Equal compares it by
                // value.
                Assert.Equal(true, shown[1]["IsActive"]);
                Assert.Equal(day, shown[1]["TransactionDate"]);
                Assert.Same(vessel, shown[2]["SelectedVessel"]);
                // The crew view reads its date under the key "wktDat", unlike the monthly view's
                // TransactionDate.
                Assert.Equal(day, shown[2]["wktDat"]);
            }
        }

        [Fact]
        public void TheDashboardsOpenTheirOwnScheduledContactsAndOptimiserResults()
        {
            using (var host = new ModuleHost())
            {
                // Register returns the module service, so a view can be registered straight after
                // its module.
                Register("MobilisationOverviewDashboard").RegisterView<object>("MobilisationOverviewDashboard", "CrewScheduledActivityView");
                Register("MasterPlannerDashboard").RegisterView<object>("MasterPlannerDashboard", "OptimiserResultStartView");
                var opened = host.UseShell();
                var contacts = new Dictionary<string, object> { { "MobilisationCell", "M1" } };

                // This navigation takes no context and opens in the shell with the very dictionary
                // it was given.
                Navigation().MobilisationOverview.MobilisationOverviewNavigationCrewScheduleActivityView(contacts);
                // The optimiser results open as a dialog, so they appear among the dialogs and not
                // in the shell.
                Navigation().MasterPlanner.NavigatesToOptimiserResultView(new NavigationContext("MasterPlannerDashboard", "MasterPlannerRunOptimiserView"));

                Assert.Equal("MobilisationOverviewDashboard/CrewScheduledActivityView", Assert.Single(opened).Item1);
                Assert.Same(contacts, opened[0].Item2);
                Assert.Equal(new[] { "MasterPlannerDashboard/OptimiserResultStartView" }, host.Dialogs.Shown);
            }
        }

        [Fact]
        public void CrewingScreensTheTreeLacksOpenNoOtherModulesScreen()
        {
            using (var host = new ModuleHost())
            {
                // The screens the name guessing picked before.
                Register("CrewHOB").RegisterView<object>("CrewHOB", "HOBReportCrewDetailsStartView");
                Register("GrossPayroll").RegisterView<object>("GrossPayroll", "CrewSummaryDialogView");
                var opened = host.UseShell();

                // Neither target view is registered, so neither call may fall back to the
                // look-alike views registered above.
                Navigation().OnboardCrewing.CrewDetailsNavigation(new OnboardCrewingStartParameter { CrewId = "C1" });
                Navigation().Crew.CrewNavigateCrewSummary(null, "C1");

                Assert.Empty(opened);
                Assert.Empty(host.Dialogs.Shown);
                // Each of the two calls raises its own alert that no view is registered.
                Assert.Equal(2, host.Dialogs.Alerts.Count(a => a.Contains("No view is registered")));
            }
        }

        /// <summary>
        /// Registers one module and returns the module service, so the test can add that module's
        /// views.
        /// </summary>
        private static IModuleService Register(string module)
        {
            var views = ServiceLocator.Current.GetInstance<IModuleService>();
            views.RegisterModule(new ModuleInfo(module, null));
            return views;
        }

        /// <summary>
        /// Both navigation and module services come from the same locator that ModuleHost sets up.
        /// </summary>
        private static IModuleNavigationService Navigation()
        {
            return ServiceLocator.Current.GetInstance<IModuleNavigationService>();
        }
    }
}
