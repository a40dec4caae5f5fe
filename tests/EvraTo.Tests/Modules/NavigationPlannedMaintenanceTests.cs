/*
 * Checks that planned maintenance jobs, and the certificates, drills and campaigns and procurement
 * maintenance jobs, open the right views. Each test registers "Module/View" strings, calls a job
 * through a view model command or a group of the navigation service, and compares the host's
 * opened shell views, shown dialogs and alerts with the parameters each view reads. One test reads
 * the start view's parameters back through ViewModelLocator.ParameterTransform. Another registers
 * a further view after jobs have already run and uses it through the same navigation group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.Certificates;
using EvraTo.Framework.Common.ModuleNavigation.DrillsAndCampaigns;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.PlannedMaintenance.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ComponentCounter;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// The navigation of part 047's areas (planned maintenance) and of the small areas beside it (certificates,
    /// drills and campaigns, procurement maintenance): each job opens the view its part registers, with the
    /// parameter that view's view model reads.
    /// </summary>
    public class NavigationPlannedMaintenanceTests
    {
        /// <summary>
        /// Registers the module before each view, with object as the view type. The navigation
        /// service is resolved after all views are in place.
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
        public async Task AVesselRowsActionsOnTheStartViewOpenTheirListsForThatVessel()
        {
            using (var host = new ModuleHost())
            {
                Register("PlannedMaintenance/WorkBasketView", "PlannedMaintenance/JobsView", "PlannedMaintenance/ComponentView", "PlannedMaintenance/ComponentCounterView",
                    "PlannedMaintenance/SparesView", "PlannedMaintenance/VesselOrdersView", "PlannedMaintenance/WorkHistoryView", "PlannedMaintenance/ReportFormsView");
                var opened = host.UseShell();
                // The start view model is built directly. Its commands take the dashboard row,
                // with all counts zero, as their parameter.
                var start = new StartViewModel();
                var row = new MaintenanceDashboardResponseViewModel(new MaintenanceDashboardResponse { VesselId = "V1", VesselName = "Aurora", DueCount = 0, PeriodOverdueCount = 0, OverdueCount = 0 }, new NavigationContext("PlannedMaintenance", "PlannedMaintenanceStartView"));

                // The commands run in this array's order, which the list of opened views below
                // must match.
                foreach (var action in new[] { start.WorkBasketCommand, start.JobsCommand, start.ComponentCommand, start.ComponentCounterCommand, start.SparesCommand, start.OrdersCommand, start.WorkHistoryCommand, start.ReportFormsCommand })
                {
                    action.Execute(row);
                }

                // Only the view part after '/' is compared. OrdersCommand is expected to open
                // VesselOrdersView.
                Assert.Equal(new[] { "WorkBasketView", "JobsView", "ComponentView", "ComponentCounterView", "SparesView", "VesselOrdersView", "WorkHistoryView", "ReportFormsView" }, opened.Select(o => o.Item1.Split('/')[1]));
                // Every parameter is a dictionary whose "UserMenuItemParam" entry is a
                // UserMenuItem carrying the row's vessel id.
                Assert.All(opened, o => Assert.Equal("V1", ((UserMenuItem)Assert.IsType<Dictionary<string, object>>(o.Item2)["UserMenuItemParam"]).Identifier));
                // The work basket and the spares read their parameter through the part's transform.
                var basket = await ViewModelLocator.ParameterTransform.Transform(opened[0].Item2);
                Assert.Equal("Aurora", basket.SelectedVessel.DisplayText);
                // Opened from the start view, the work basket is not flagged as coming from the
                // vessel dashboard.
                Assert.False(basket.IsFromVesselDashboard);
                Assert.Equal("V1", (await ViewModelLocator.ParameterTransform.Transform(opened[4].Item2)).SelectedVessel.Identifier);
            }
        }

        [Fact]
        public async Task AWorkOrdersJobsOpenTheirOwnDialogsWithWhatTheyRead()
        {
            using (var host = new ModuleHost())
            {
                // HotelDefectManager/ReportWorkDoneNavigationView is a namesake of the
                // report-work-done view. Only the planned maintenance wizard must open.
                var navigation = Register("PlannedMaintenance/ReportWorkDoneWizardView", "HotelDefectManager/ReportWorkDoneNavigationView", "PlannedMaintenance/ComponentAddEditView",
                    "PlannedMaintenance/SparesAddEditView", "PlannedMaintenance/PostponeDialogView", "PlannedMaintenance/PostponeBulkWorkOrderView", "PlannedMaintenance/PlannedForView",
                    "PlannedMaintenance/DeleteWONavigationView", "PlannedMaintenance/WorkOrderView", "PlannedMaintenance/RoundsReportWorkDoneView", "PlannedMaintenance/CertificatesReportWorkDoneView",
                    "PlannedMaintenance/InsufficientSpareWorkOrderView").PlannedMaintenance;
                var opened = host.UseShell();
                var context = new NavigationContext("PlannedMaintenance", "WorkOrderView");
                var vessel = new UserMenuItem { Identifier = "V1", DisplayText = "Aurora" };
                var workOrder = new PMSNavigationParameter { VesselId = "V1", WorkOrderId = "W1", ParentId = "P" };

                navigation.NavigateReportWorkDone(new Dictionary<string, object> { { "WorkOrderId", "W1" }, { "VesselDetail", vessel } });
                navigation.NavigateAddOrEditComponent("P", "SA1", "C1", null, vessel, null, true, false, true);
                navigation.NavigateAddOrEditSpares(context, vessel, "VIV1", "C1", null, true);
                // These five jobs share one signature, so they run in a loop. The array fixes
                // their order among the shown dialogs.
                foreach (var open in new Action<INavigationContext, PMSNavigationParameter>[] { navigation.NavigateToPostponeWorkOrder, navigation.NavigateToPlannedForWorkOrder, navigation.NavigateToDeleteWorkOrder, navigation.NavigateRoundsReportWorkOrder, navigation.NavigateInsufficientSparesWorkOrderView })
                {
                    open(context, workOrder);
                }
                navigation.NavigateCertificatesReportWorkOrder(context, "P", vessel, "W1", "C1");

                // Only report work done and the component add/edit view open in the shell. The
                // other jobs show dialogs.
                Assert.Equal(new[] { "PlannedMaintenance/ReportWorkDoneWizardView", "PlannedMaintenance/ComponentAddEditView" }, opened.Select(o => o.Item1));
                var component = Assert.IsType<Dictionary<string, object>>(opened[1].Item2);
                // Each key is looked up in the component dictionary and must hold the argument
                // passed in the same position.
                Assert.Equal(new object[] { "P", "SA1", "C1", vessel, true }, new[] { "ParentNavigationIdKey", "CategoryId", "ComponentId", "UserMenuItemParam", "IsInViewMode" }.Select(k => component[k]));
                // There are seven dialogs: the spare, then the five loop jobs in array order, then
                // the certificate report.
                Assert.Equal(new[] { "SparesAddEditView", "PostponeDialogView", "PlannedForView", "DeleteWONavigationView", "RoundsReportWorkDoneView", "InsufficientSpareWorkOrderView", "CertificatesReportWorkDoneView" },
                    host.Dialogs.Shown.Select(s => s.Split('/')[1]));
                var spare = Assert.IsType<Dictionary<string, object>>(host.Dialogs.ShownParameters[0]);
                Assert.Equal(new object[] { vessel, "VIV1", "C1", true }, new[] { "SelectedVesselKey", "SelectedSpareIdKey", "ComponentId", "IsInViewMode" }.Select(k => spare[k]));
                // Skip(1).Take(5) picks out the loop's dialogs, and each gets the caller's work
                // order object as it is.
                Assert.All(host.Dialogs.ShownParameters.Skip(1).Take(5), p => Assert.Same(workOrder, p));
                var certificate = Assert.IsType<Dictionary<string, object>>(host.Dialogs.ShownParameters.Last());
                // No work order history id was passed, so that key holds null.
                Assert.Equal(new object[] { "P", vessel, "W1", "C1", null }, new[] { "ParentId", "SelectedVessel", "WorkOrderId", "ComponentId", "WorkOrderHistoryId" }.Select(k => certificate[k]));
                // No alerts means every job found a registered view.
                Assert.Empty(host.Dialogs.Alerts);

                // A counter's readings open with the vessel and interval the update reads.
                host.Answer("GetComponentCountersForUpdate", "[{\"ComponentId\":\"C1\",\"ComponentName\":\"Pump\",\"ComponentRunTimeId\":\"R1\"}]");
                Register("PlannedMaintenance/ComponentCounterUpdateReadingsView");
                navigation.NavigateComponentCounterUpdateReadings(context, "V1", "SYST00000004", "P");
                var update = new ComponentCounterUpdateReadingsViewModel();
                update.HookContext(new NavigationContext("PlannedMaintenance", "ComponentCounterUpdateReadingsView"));
                await update.OnNavigatedTo(host.Dialogs.ShownParameters.Last());
                // Until waits for the one canned component to load.
                await ModuleHost.Until(() => update.VesselComponentDetails.Count() == 1);
                // The vessel id passed to the job reaches the counters request.
                Assert.Contains("\"V1\"", host.BodyOf("GetComponentCountersForUpdate"));
            }
        }

        [Fact]
        public void TheSmallAreasOpenTheirOwnViewsOrSayNoneIsRegisteredRatherThanAnotherModulesScreen()
        {
            using (var host = new ModuleHost())
            {
                // The EnvironmentalManagement, DatabaseReplication and SalesInvoicing views stand
                // near the names of the drills, certificates and nav item targets. Showing any of
                // them would mean a job opened another module's screen.
                var navigation = Register("Common/ManageCommonDiscountsDialogView", "Common/ViewManageDiscountsDialogView", "EnvironmentalManagement/BrowsePageStartView",
                    "DatabaseReplication/CertificatesOnVesselStartView", "SalesInvoicing/EntitySalesOrderNavItemView");
                var opened = host.UseShell();
                Action refresh = () => { };

                navigation.ProcurementMaintenance.NavigateToManageDiscountsDialogView(new NavigationContext("Common", "CommonPaymentTermsView"), "CMP1", refresh);
                navigation.DrillsAndCampaigns.NavigateToBrowsePage(new DrillsAndCampaignsParameter());
                navigation.Certificates.NavigateVesselCertificates(new CertificatesStartParameter());
                navigation.ProcurementMaintenance.ProcurementMaintenanceNavigationNavItem("CMP1");

                Assert.Equal("Common/ManageCommonDiscountsDialogView", host.Dialogs.Shown.Single());
                // No job opens anything in the shell, not even through a namesake in another
                // module.
                Assert.Empty(opened);
                // Split('.')[1] keeps the text between an alert's first and second period. For
                // these alerts that is the "Module/View" that was not found, in call order.
                Assert.Equal(new[] { "DrillsAndCampaigns/BrowsePageView", "Certificates/VesselCertificatesView", "ProcurementMaintenance/ProcurementMaintenanceNavigationNavItemView" },
                    host.Dialogs.Alerts.Select(a => a.Split('.')[1]));
            }
        }
    }
}
