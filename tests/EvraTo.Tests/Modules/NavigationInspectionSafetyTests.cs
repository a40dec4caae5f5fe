/*
 * Checks that inspection, job safety analysis, HazOcs and security jobs open their views with
 * parameters their view models can read. Each test registers "Module/View" strings, calls a job
 * through one group of the navigation service, and reads back the host's shown dialogs or opened
 * shell views. Several tests then build the target view model directly, hook its context and pass
 * the shown parameter to OnNavigatedTo. They wait with ModuleHost.Until for the request that the
 * view model sends and check its body. One test drives a pending-action row's command instead of
 * the service, and checks how it turns the occurrence time into a one-day filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.HazOcs.ViewModel.Start.AddHazOcc;
using EvraTo.Framework.Inspection.ViewModel.Start.Analysis;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.AddJob;
using EvraTo.Framework.Security.ViewModel.Role;
using Newtonsoft.Json.Linq;
using Xunit;
using EvraTo.Framework.Common.Model.Marine.HazOcc;
using EvraTo.Framework.Common.Module.ViewModel.HazOcc;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// The navigation of parts 009 (inspections), 005 (job safety analysis), 018 (HazOcs) and 034 (security): each
    /// job opens the view its part registers, with the parameter in the shape that view's view model reads.
    /// </summary>
    public class NavigationInspectionSafetyTests
    {
        /// <summary>
        /// Same registration as the other navigation tests: the module before each view, with
        /// object as the view type, and the navigation service resolved after the loop.
        /// </summary>
        private static IModuleNavigationService Register(params string[] views)
        {
            // The views as the ModuleInits register them (the view types need WPF).
            var modules = ServiceLocator.Current.GetInstance<IModuleService>();
            foreach (var view in views)
            {
                var name = view.Split('/');
                modules.RegisterModule(new ModuleInfo(name[0], null));
                modules.RegisterView<object>(name[0], name[1]);
            }

            return ServiceLocator.Current.GetInstance<IModuleNavigationService>();
        }

        [Fact]
        public async Task TheSireNationalityPageOpensOnTheQuarterAndYearTheSummaryShows()
        {
            using (var host = new ModuleHost())
            {
                // The Inspection property picks the inspection jobs off the resolved navigation
                // service.
                var navigation = Register("Inspection/SIREInspAnalysisNatView", "Inspection/SIREInspAnalysisPerfView").Inspection;
                var context = new NavigationContext("Inspection", "SIREInspAnalysisSumView");
                var versions = new List<string> { "7" };

                // Quarter 2 and the year go in as plain numbers, along with the versions list.
                navigation.InspectionSIRENatNavigateAnalysis(context, 2, 2023, versions);
                navigation.InspectionSIREPerfNavigateAnalysis(context, 2, 2023, versions);

                // Both analysis pages open as dialogs, in call order.
                Assert.Equal(new[] { "Inspection/SIREInspAnalysisNatView", "Inspection/SIREInspAnalysisPerfView" }, host.Dialogs.Shown);
                var nationality = new SIREInspAnalysisNatViewModel();
                // The context is hooked before OnNavigatedTo, the same order in which the view
                // model receives them when navigated to.
                nationality.HookContext(new NavigationContext("Inspection", "SIREInspAnalysisNatView"));
                await nationality.OnNavigatedTo(host.Dialogs.ShownParameters[0]);
                // The quarter comes back as the string identifier "2". The year is read from the
                // Year of SelectedYear's value.
                Assert.Equal("2", nationality.SelectedQuarter.Identifier);
                Assert.Equal(2023, nationality.SelectedYear.Value.Year);
            }
        }

        [Fact]
        public async Task AJobsSearchAttachmentsComponentsAndListOpenTheJobSafetyAnalysisViewsWithTheirDictionaries()
        {
            using (var host = new ModuleHost())
            {
                // PlannedMaintenance/MapComponentView sits beside the job safety analysis map
                // view. Only JSAMapComponentView may be shown for the component map.
                var navigation = Register("JobSafetyAnalysis/JsaSearchDialogView", "JobSafetyAnalysis/AttachmentNavigationView", "JobSafetyAnalysis/JSAMapComponentView",
                    "PlannedMaintenance/MapComponentView", "JobSafetyAnalysis/JobSafetyAnalysisStartView", "JobSafetyAnalysis/JobSafetyAnalysisListDetailView").JobSafetyAnalysis;
                var opened = host.UseShell();
                var context = new NavigationContext("JobSafetyAnalysis", "JobSafetyAnalysisStartView");
                var components = new List<string> { "C7" };
                var list = new Dictionary<string, object> { { "VesselId", "V1" }, { "JobId", "J1" } };

                navigation.NavigateSearchJobs(context, "V1", "Aurora", "P");
                navigation.NavigateFileAttachments(context, "V1", "J1", new[] { "a.pdf" }, "P", true);
                // "M1" is the last argument. The checks below read only the component list from
                // this call.
                navigation.NavigateMapComponent(context, "V1", "Aurora", components, null, "M1");
                // This job passes its dictionary straight on and opens in the shell rather than as
                // a dialog.
                navigation.NavigateJobSafetyAnalysisView(list);

                Assert.Equal(new[] { "JobSafetyAnalysis/JsaSearchDialogView", "JobSafetyAnalysis/AttachmentNavigationView", "JobSafetyAnalysis/JSAMapComponentView" }, host.Dialogs.Shown);
                // Cast throws if a shown parameter is not a Dictionary<string, object>, so this
                // line also checks the shape of all three parameters.
                var shown = host.Dialogs.ShownParameters.Cast<Dictionary<string, object>>().ToList();
                // Assert.Equal compares dictionaries entry by entry, so a missing or extra key
                // fails.
                Assert.Equal(new Dictionary<string, object> { { "VesselId", "V1" }, { "VesselName", "Aurora" }, { "ParentId", "P" } }, shown[0]);
                // The array passed in is read back as a List<string>. The cast fails if the job
                // stores any other collection type.
                Assert.Equal(new[] { "a.pdf" }, (List<string>)shown[1]["FilesToUpload"]);
                Assert.Equal(new object[] { "V1", "J1", "P", true }, new[] { shown[1]["VesselId"], shown[1]["JobId"], shown[1]["ParentId"], shown[1]["IsAttachmentTabModeEnable"] });
                // The component list is handed on as the same object, not a copy.
                Assert.Same(components, shown[2]["ComponentIdListKey"]);
                Assert.Equal("JobSafetyAnalysis/JobSafetyAnalysisListDetailView", opened.Single().Item1);
                Assert.Same(list, opened.Single().Item2);

                // The component map asks for the vessel's attributes with the vessel it was opened on.
                var map = new JSAMapComponentViewModel();
                map.HookContext(new NavigationContext("JobSafetyAnalysis", "JSAMapComponentView"));
                // OnNavigatedTo can return before the attribute request is sent. Until polls until
                // the host has recorded a body for that service.
                await map.OnNavigatedTo(shown[2]);
                await ModuleHost.Until(() => host.BodyOf("GetVesselSpecificAttributes") != null);
                Assert.Contains("V1", host.BodyOf("GetVesselSpecificAttributes"));
            }
        }

        [Fact]
        public async Task AnIllnessOrSafeConditionReportOpensOnTheVesselItWasAddedFor()
        {
            using (var host = new ModuleHost())
            {
                var navigation = Register("HazOcs/AddIllnessView", "HazOcs/AddSafeConditionView").HazOcs;
                var context = new NavigationContext("HazOcs", "HazOcsStartView");

                // "P" is the parent id and "V1" the vessel for both reports.
                navigation.NavigateAddIllnessDialog(context, "P", "V1");
                navigation.NavigateAddSafeConditionDialog(context, "P", "V1");

                Assert.Equal(new[] { "HazOcs/AddIllnessView", "HazOcs/AddSafeConditionView" }, host.Dialogs.Shown);
                // Both dialogs get the same two-key dictionary, with no extra entries.
                Assert.All(host.Dialogs.ShownParameters, p => Assert.Equal(new Dictionary<string, object> { { "ParentId", "P" }, { "VesselId", "V1" } }, p));
                var illness = new AddIllnessViewModel();
                illness.HookContext(new NavigationContext("HazOcs", "AddIllnessView"));
                await illness.OnNavigatedTo(host.Dialogs.ShownParameters[0]);
                // The vessel comes with the parameter, so the illness view model hides its vessel
                // lookup.
                Assert.False(illness.IsVesselLookupVisible);
            }
        }

        [Fact]
        public async Task TheSecurityMappingDialogsGetTheDictionariesTheirViewModelsRead()
        {
            using (var host = new ModuleHost())
            {
                var navigation = Register("Security/AddEditUserMapFleetFleetVesselView", "Security/AddEditUserMapFleetUserVesselView",
                    "Security/MapModuleAccessView", "Security/MapRoleAccessView").Security;
                var context = new NavigationContext("Security", "UserListView");
                // A plain object compares only by reference inside the dictionary. The check below
                // therefore shows the fleet details are passed through untouched.
                var fleet = new object();

                navigation.NavigateAddEditUserMapFleetFleetVesselView(context, "F1", "North", "Oslo", true);
                navigation.NavigateAddEditUserMapFleetUserVesselView(context, fleet);
                navigation.SecurityNavigateMapModules(context, "R1");
                navigation.SecurityNavigateMapRoleAccessToControl(context, "C1");

                var shown = host.Dialogs.ShownParameters;
                // There are four dialogs, and the parameters below are indexed in call order.
                Assert.Equal(4, host.Dialogs.Shown.Count);
                Assert.Equal(new Dictionary<string, object> { { "FleetIdentifier", "F1" }, { "FleetName", "North" }, { "OfficeName", "Oslo" }, { "IsActive", true } }, shown[0]);
                Assert.Equal(new Dictionary<string, object> { { "FleetDetails", fleet } }, shown[1]);
                // The module-access and role-access dialogs both read their id under the same
                // "SelectedId" key.
                Assert.Equal(new Dictionary<string, object> { { "SelectedId", "R1" } }, shown[2]);
                Assert.Equal(new Dictionary<string, object> { { "SelectedId", "C1" } }, shown[3]);

                // The role's module access loads the role the dialog was opened for.
                var access = new MapModuleAccessViewModel();
                access.HookContext(new NavigationContext("Security", "MapModuleAccessView"));
                await access.OnNavigatedTo(shown[2]);
                await ModuleHost.Until(() => host.BodyOf("GetRoleByIdentifier") != null);
                // The request body is parsed as JSON, and its RoleIdentifier must be the role id
                // from the shown dictionary.
                Assert.Equal("R1", (string)JObject.Parse(host.BodyOf("GetRoleByIdentifier"))["RoleIdentifier"]);
            }
        }

        [Fact]
        public void APendingActionOpensItsIncidentOnItsOccurrenceDayAndOneWithoutADateOpensNothing()
        {
            using (var host = new ModuleHost())
            {
                // Only the HazOcs start view is registered. A pending action must open that view
                // or nothing at all.
                Register("HazOcs/HazOcsStartView");
                var opened = host.UseShell();
                var context = new NavigationContext("HazOcs", "ViewPendingActionsView");
                // This response has no OccurenceDate, unlike the one built below.
                var undated = new HazOccPendingActionResponseViewModel(new HazOccPendingActionResponse { ImrId = "I1", VesselId = "V1" }, context);
                var dated = new HazOccPendingActionResponseViewModel(new HazOccPendingActionResponse { ImrId = "I2", VesselId = "V1", OccurenceDate = new DateTime(2024, 3, 2, 14, 30, 0) }, context);

                undated.NavigateShipRefIncidentReportingCommand.Execute(null);
                dated.NavigateShipRefIncidentReportingCommand.Execute(null);

                // Single proves that the undated action opened nothing and the dated one opened
                // exactly one view.
                Assert.Equal("HazOcs/HazOcsStartView", opened.Single().Item1);
                var parameter = Assert.IsType<HazOcsParameter>(opened.Single().Item2);
                Assert.Equal("I2", parameter.SelectedIncidentId);
                Assert.Equal(new[] { "I2" }, parameter.IncidentFilter.IncidentIds);
                // The 14:30 occurrence gives a window from midnight of that day to 23:59:59 of the
                // same day, and the time of day is dropped.
                Assert.Equal(new DateTime(2024, 3, 2), parameter.IncidentFilter.StartDateTime);
                Assert.Equal(new DateTime(2024, 3, 2, 23, 59, 59), parameter.IncidentFilter.EndDateTime);
            }
        }
    }
}
