/*
 * Checks that the navigation service's dashboard, voyage reporting, marine maintenance and
 * management of change jobs open the right views. Each test first registers views from
 * "Module/View" strings through the service locator. It then calls jobs on the resolved
 * IModuleNavigationService and reads what the host recorded: views opened in the shell, dialogs
 * shown, and alerts. The register list also names views that no job should reach. If such a view
 * shows up in the opened or shown lists, a job resolved the wrong view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonServiceLocator;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// The navigation of the dashboards' areas and of the areas whose module the tree lacks (voyage reporting, marine
    /// maintenance, management of change): a dashboard job opens the view its callers mean, and a job whose view the
    /// tree lacks reports its own area's view instead of opening another module's look-alike.
    /// </summary>
    public class NavigationDashboardsVoyageMarineTests
    {
        /// <summary>
        /// Splits each "Module/View" string at '/', registers the module, then registers the view
        /// with object as its view type. The navigation service is resolved only after every view
        /// is in place. A string without '/' throws at name[1].
        /// </summary>
        private static IModuleNavigationService Register(params string[] views)
        {
            // The views as the ModuleInits register them (the view types need WPF).
            var modules = ServiceLocator.Current.GetInstance<IModuleService>();
            foreach (var view in views)
            {
                // For example, "Inspection/StartView" gives ["Inspection", "StartView"].
                var name = view.Split('/');
                modules.RegisterModule(new ModuleInfo(name[0], null));
                modules.RegisterView<object>(name[0], name[1]);
            }

            return ServiceLocator.Current.GetInstance<IModuleNavigationService>();
        }

        [Fact]
        public void TheSuperintendentAndFleetPerformanceDashboardsOpenTheInspectionsIncidentModuleAndStartTheyName()
        {
            using (var host = new ModuleHost())
            {
                // Extra views are registered beside the ones the jobs target, such as the SIRE
                // causes report, the map module dialog and the analytics start view. The order
                // assertion below then shows that each job chose its own view among several in the
                // same module.
                var navigation = Register("Inspection/StartView", "Inspection/InspectionSIRECausesReportNavigationView", "HazOcs/StartDetailView",
                    "Common/VesselWeatherAlertsView", "GeneralMaintenance/MapModuleDialogView", "OfficeAnalyticsDashboard/StartView",
                    "SeniorManagersAndDirectorsDashboard/TechnicalManagerDashboardStartView");
                // The returned list collects (view, parameter) pairs in the order the shell opens
                // them, so the indexes below follow the order of the calls.
                var opened = host.UseShell();
                var inspections = new InspectionsStartParameters { VesselId = "V1" };
                var incidentDate = new DateTime(2024, 3, 5);

                navigation.SuperintendentDashboardNavigation.NavigateInspections(inspections);
                // The incident's date and a date two days later go in, but the checks below read
                // only the start of the filter.
                navigation.SuperintendentDashboardNavigation.NavigateIncidentReport("I1", "V1", incidentDate, incidentDate.AddDays(2));
                navigation.SuperintendentDashboardNavigation.NavigateToModule("Common", "VesselWeatherAlertsView");
                navigation.SSTechnicalManagerDashboardNavigation.NavigateStart();

                // There are four jobs and four shell entries. NavigateToModule opens exactly the
                // module and view it is given.
                Assert.Equal(new[] { "Inspection/StartView", "HazOcs/StartDetailView", "Common/VesselWeatherAlertsView", "SeniorManagersAndDirectorsDashboard/TechnicalManagerDashboardStartView" },
                    opened.Select(o => o.Item1));
                // Assert.Same shows the caller's parameter object reaches the shell as that same
                // object.
                Assert.Same(inspections, opened[0].Item2);
                // The HazOcs detail looks the incident up among the vessel's reports of its date.
                var incident = Assert.IsType<HazOcsParameter>(opened[1].Item2);
                Assert.Equal("I1", incident.SelectedIncidentId);
                // The incident and vessel ids arrive as one-element lists built from the single
                // ids passed in.
                Assert.Equal(new[] { "I1" }, incident.IncidentFilter.IncidentIds);
                Assert.Equal(new[] { "V1" }, incident.IncidentFilter.VesselIds);
                Assert.Equal(incidentDate, incident.IncidentFilter.StartDateTime);
            }
        }

        [Fact]
        public void AVoyageMarineOrChangeJobWhoseViewTheTreeLacksOpensNoOtherModulesLookAlike()
        {
            using (var host = new ModuleHost())
            {
                // Each registered view has a near namesake of a job's target in another module,
                // such as Vessel attachments, PlannedMaintenance component add/edit, Inspection
                // add/edit and manage actions, and JobSafetyAnalysis complete task. A job that
                // fell back on any of them would appear in the opened or shown lists.
                var navigation = Register("OfficeAnalyticsDashboard/StartView", "Vessel/AttachmentsNavigationView", "PlannedMaintenance/ComponentAddEditView",
                    "Inspection/AddEditInspectionView", "JobSafetyAnalysis/CompleteTaskDialogView", "Inspection/ManageActionsDialogView", "VoyageReporting/BunkeringEventView");
                var opened = host.UseShell();
                var context = new NavigationContext("Common", "PortcallHeaderDetailView");
                var portEvent = new VoyageListParameter { VesselId = "V1" };

                navigation.VoyageReporting.NavigateStart(new VoyageListParameter());
                navigation.VoyageReporting.NavigateAttachmentsPopupView(context, new VoyageAttachmentParameter());
                navigation.MarineMaintenance.NavigateAddEditComponent(new PMSLibraryNavigationParameter());
                navigation.MarineMaintenance.NavigateAddEditInspectionType(context, new MarineMaintenanceParameter());
                navigation.ManagementOfChange.NavigateCompleteTaskDialog(context, new Dictionary<string, object>());
                navigation.ManagementOfChange.NavigateManageActionView(context, new Dictionary<string, object>());
                // A port event opens the event view that the caller's row names.
                navigation.VoyageReporting.NavigateToPortEventView(context, "BunkeringEventView", portEvent);

                // None of the seven jobs opens anything in the shell.
                Assert.Empty(opened);
                // Only the port event shows a dialog. Its view name comes from the
                // "BunkeringEventView" argument, inside VoyageReporting.
                Assert.Equal(new[] { "VoyageReporting/BunkeringEventView" }, host.Dialogs.Shown);
                Assert.Same(portEvent, host.Dialogs.ShownParameters.Single());
                // Each alert is cut after its first "for ": adding 4 skips those four characters,
                // and a trailing period is trimmed. So an alert ending "for
                // VoyageReporting.VoyageReporting/StartView." yields
                // "VoyageReporting.VoyageReporting/StartView". The six alerts follow the order of
                // the six jobs without a registered view.
                Assert.Equal(new[] { "VoyageReporting.VoyageReporting/StartView", "VoyageReporting.VoyageReporting/AttachmentsPopupView",
                    "MarineMaintenance.MarineMaintenance/AddEditComponentView", "MarineMaintenance.MarineMaintenance/AddEditInspectionTypeView",
                    "ManagementOfChange.ManagementOfChange/CompleteTaskDialogView", "ManagementOfChange.ManagementOfChange/ManageActionView" },
                    host.Dialogs.Alerts.Select(a => a.Substring(a.IndexOf("for ", StringComparison.Ordinal) + 4).TrimEnd('.')));
            }
        }
    }
}
