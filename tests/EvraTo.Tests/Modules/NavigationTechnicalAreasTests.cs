/*
 * Checks navigation in the Vessel, HotelDefectManager, DefectManager, EngineLogBook,
 * GeneralMaintenance and EnvironmentalManagement modules. Each navigation must reach the
 * registered view with the parameter object or dictionary keys its view model reads. Views are
 * registered from "Module/View" strings without registering the module itself. The host stubs
 * service replies by request name, and tabs and dialogs are read back in call order from
 * UseShell's list and from host.Dialogs. Several tests drive real start or dialog view models:
 * they replay recorded parameters into them and wait for their background work with
 * ModuleHost.Until before asserting on requests and properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.EngineLogBook;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ModuleNavigation.HotelDefectManager;
using EvraTo.Framework.Common.ModuleNavigation.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.DefectManager.ViewModel.Start.ReportWorkDone;
using EvraTo.Framework.EngineLogBook.ViewModel.Start;
using EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook;
using EvraTo.Framework.GeneralMaintenance.ViewModel.ReportMaintainerViewModels.MapRolesViewModels;
using EvraTo.Framework.HotelDefectManager.ViewModel;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.HDMJobDescription;
using EvraTo.Framework.Vessel.ViewModels.Start.Crew;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// The technical areas (Vessel, HotelDefectManager, DefectManager, EngineLogBook, GeneralMaintenance,
    /// EnvironmentalManagement): each navigation opens the view its part registers, with the parameter that view's
    /// view model reads.
    /// </summary>
    public class NavigationTechnicalAreasTests
    {
        /// <summary>
        /// Registers <paramref name="views"/> ("Module/View") as the parts' ModuleInits do (the view types need WPF).
        /// </summary>
        private static IModuleNavigationService Register(params string[] views)
        {
            // Resolves from ServiceLocator.Current, so it is only called inside a ModuleHost's
            // using block.
            var modules = ServiceLocator.Current.GetInstance<IModuleService>();
            // Each entry is split at '/': the first part is the module and the second the view. An
            // entry without a slash makes view[1] throw IndexOutOfRangeException.
            foreach (var view in views.Select(v => v.Split('/')))
            {
                // Registers a view under its module without registering the module first, unlike
                // the registration helper for the invoicing tests.
                modules.RegisterView<object>(view[0], view[1]);
            }

            return ServiceLocator.Current.GetInstance<IModuleNavigationService>();
        }

        [Fact]
        public async Task VesselJobsOpenTheVesselsOwnScreensWithTheKeysTheyRead()
        {
            using (var host = new ModuleHost())
            {
                // Stubs the lookups the crew editor loads. IND must be among the nationalities so
                // that SelectedCountry can resolve it later.
                host.Answer("GetNationalities", "[{\"Identifier\":\"IND\",\"Description\":\"Indian\"}]")
                    .Answer("GetDepartmentList", "[{\"Identifier\":\"D2\",\"Description\":\"Engine\"}]");
                var navigation = Register("Vessel/VesselsListView", "Vessel/EditMappedFleetView", "Vessel/CurrentPeriodPoDialogView",
                    "Vessel/VesselStartItemView", "Vessel/AddEditCrewView", "Vessel/EformAddEditView", "Vessel/VesselBallastAddEditView");
                var opened = host.UseShell();
                var context = new NavigationContext("Vessel", "VesselStartView");
                // Passed as the fleet dialog's parameter and expected back as the same instance.
                var fleet = new VesselListParameter { VesselId = "V1" };
                // Holds a callback, so it is checked by identity to prove the dialog receives the
                // caller's own dictionary.
                var orders = new Dictionary<string, object> { { "VesselId", "V1" }, { "ActionToBePerformed", new Action<Dictionary<string, object>>(o => { }) } };

                navigation.Vessel.NavigateVessels(context);
                navigation.Vessel.NavigateToEditFleetDialog(context, fleet);
                navigation.Vessel.NavigateSelectRollingPOOrder(context, orders);
                navigation.Vessel.VesselNavigateAddEditBallastTank(context, "V1", "P1");
                // A crew detail whose NatId and DepId match the stubbed lookups, so the replayed
                // view model can select both.
                navigation.Vessel.NavigatToAddEditCrewView(context, "V1", new CrewServiceDetailResponse { NatId = "IND", DepId = "D2" }, true);
                // This call and the next open tabs, not dialogs, both on VesselStartItemView.
                navigation.Vessel.VesselNavigationListingItem("V1");
                navigation.Vessel.VesselNavigateItem("V1", true, false);
                var reloaded = false;
                // The callback is an Action<object, EventArgs>; the e-form tab must carry it in a
                // form that can be called as an EventHandler.
                navigation.Vessel.NavigateAddEditEform("V1", "Aurora", null, null, new Action<object, EventArgs>((s, e) => reloaded = true), false, "user");

                // An alert from any of the eight navigations above fails the test.
                Assert.Empty(host.Dialogs.Alerts);
                // Five dialogs in call order. The listing-item, item and e-form calls open tabs
                // and so are absent here.
                Assert.Equal(new[] { "Vessel/VesselsListView", "Vessel/EditMappedFleetView", "Vessel/CurrentPeriodPoDialogView", "Vessel/VesselBallastAddEditView", "Vessel/AddEditCrewView" }, host.Dialogs.Shown);
                Assert.Same(fleet, host.Dialogs.ShownParameters[1]);
                Assert.Same(orders, host.Dialogs.ShownParameters[2]);
                var tank = Assert.IsType<Dictionary<string, object>>(host.Dialogs.ShownParameters[3]);
                Assert.Equal(new object[] { "V1", "P1" }, new[] { tank["VesselId"], tank["ParentId"] });
                // The three tab calls in order. The first two share one view and differ only in
                // their parameters.
                Assert.Equal(new[] { "Vessel/VesselStartItemView", "Vessel/VesselStartItemView", "Vessel/EformAddEditView" }, opened.Select(o => o.Item1));
                Assert.Equal("V1", ((Dictionary<string, object>)opened[0].Item2)["VesselId"]);
                // VesselNavigateItem("V1", true, false) must produce IsDimensionTabSelected set to
                // true.
                Assert.True((bool)((Dictionary<string, object>)opened[1].Item2)["IsDimensionTabSelected"]);
                // The e-form editor subscribes the handler as an EventHandler.
                ((EventHandler)((Dictionary<string, object>)opened[2].Item2)["ReloadEformsHandler"])(null, EventArgs.Empty);
                // The flag is set only if the stored handler still runs the Action passed to
                // NavigateAddEditEform.
                Assert.True(reloaded);

                var crew = new AddEditCrewViewModel();
                crew.HookContext(new NavigationContext("Vessel", "AddEditCrewView"));
                // The crew dialog's fifth recorded parameter is replayed; the view model must
                // title itself for editing and pick the stubbed country.
                await crew.OnNavigatedTo(host.Dialogs.ShownParameters[4]);
                Assert.Equal("Edit Crew", crew.Title);
                Assert.Equal("IND", crew.SelectedCountry.Identifier);
            }
        }

        [Fact]
        public async Task HotelDefectJobsOpenTheHotelDefectManagersOwnScreensNotThePlannedMaintenanceOnes()
        {
            using (var host = new ModuleHost())
            {
                // One dashboard row for V1 is stubbed, so VesselDefectDetails below has exactly
                // one entry for Single().
                host.Answer("GetHotelDefectDashboardDetail", "[{\"VesselId\":\"V1\",\"VesselName\":\"Aurora\",\"DueCount\":1,\"OverdueCount\":0}]");
                var navigation = Register("HotelDefectManager/HotelDefectComponentView", "HotelDefectManager/HotelDefectHeadOfDepartmentView",
                    "HotelDefectManager/EditVesselGuidelinesDialogView", "HotelDefectManager/HdmAddInventoryLocationView",
                    "HotelDefectManager/HotelDefectComponentCategorySystemAreaTreeView");
                var opened = host.UseShell();
                var start = new HotelDefectManagerStartViewModel();
                start.HookContext(new NavigationContext("HotelDefectManager", "HotelDefectManagerStartView"));
                // The start view model needs no parameter. Awaiting it lets the stubbed dashboard
                // load before the commands run.
                await start.OnNavigatedTo(null);
                var vessel = new UserMenuItem { Identifier = "V1", DisplayText = "Aurora" };
                // Set before the commands run, because the component tab must carry this same
                // object.
                start.SelectedVessel = vessel;

                start.HotelDefectComponentCommand.Execute(null);
                // The head-of-department command receives the dashboard row. Its tab is expected
                // to rebuild a UserMenuItem for V1 and to mark the dashboard as its origin.
                start.HeadOfDepartmentCommand.Execute(start.VesselDefectDetails.Single());
                var context = new NavigationContext("HotelDefectManager", "HdmJobDetailsTabView");
                navigation.HotelDefectManager.NavigateVesselGuidelines(context, "P1", "Use gloves");
                navigation.HotelDefectManager.NavigateAddInventoryLocation(context, "V1", null);
                // isEdit is named explicitly; its value is read back under IsAdd as true in the
                // checks below.
                navigation.HotelDefectManager.NavigateComponentCategorySystemAreaTree(context, vessel, "P1", "A1", "C1", false, "PC1", isEdit: true);

                Assert.Empty(host.Dialogs.Alerts);
                // Both commands open this module's own tab views and none of the planned
                // maintenance ones.
                Assert.Equal(new[] { "HotelDefectManager/HotelDefectComponentView", "HotelDefectManager/HotelDefectHeadOfDepartmentView" }, opened.Select(o => o.Item1));
                Assert.Same(vessel, ((Dictionary<string, object>)opened[0].Item2)["UserMenuItemParam"]);
                var department = (Dictionary<string, object>)opened[1].Item2;
                Assert.Equal("V1", ((UserMenuItem)department["UserMenuItemParam"]).Identifier);
                Assert.True((bool)department["IsFromVesselDashboard"]);
                // SharedObject is a HotelDefectManagerStartParameter that also records
                // IsFromDashBoard.
                Assert.True(((HotelDefectManagerStartParameter)department["SharedObject"]).IsFromDashBoard);
                // The three direct navigations are dialogs, shown in call order.
                Assert.Equal(new[] { "HotelDefectManager/EditVesselGuidelinesDialogView", "HotelDefectManager/HdmAddInventoryLocationView", "HotelDefectManager/HotelDefectComponentCategorySystemAreaTreeView" }, host.Dialogs.Shown);
                Assert.Equal("V1", ((Dictionary<string, object>)host.Dialogs.ShownParameters[1])["VesselId"]);
                var tree = (Dictionary<string, object>)host.Dialogs.ShownParameters[2];
                // The seven arguments come back under seven keys, and isEdit: true appears as
                // IsAdd. IsComponentView and SystemAreaKey hold false, although no argument is
                // passed for them.
                Assert.Equal(new object[] { vessel, "P1", "A1", "C1", false, "PC1", true, false, false },
                    new[] { "SelectedVessel", "ParentId", "CategoryId", "ComponentId", "IsParameterTabVisibleKey", "ParentComponentIdKey", "IsAdd", "IsComponentView", "SystemAreaKey" }.Select(k => tree[k]));

                var guidelines = new EditVesselGuidelinesDialogViewModel();
                guidelines.HookContext(new NavigationContext("HotelDefectManager", "EditVesselGuidelinesDialogView"));
                // Replays the first dialog's parameter; the guidelines text passed in must reach
                // VesselGuidelines.
                await guidelines.OnNavigatedTo(host.Dialogs.ShownParameters[0]);
                Assert.Equal("Use gloves", guidelines.VesselGuidelines);
            }
        }

        [Fact]
        public async Task DefectJobsOpenTheDefectManagersOwnScreensWithTheKeysTheyRead()
        {
            using (var host = new ModuleHost())
            {
                var navigation = Register("DefectManager/DefectHseAssessmentAddEditView", "DefectManager/AddDefectNavigationView",
                    "DefectManager/DefectWorkBasketView", "DefectManager/RejectDefectView", "DefectManager/DefectRescheduleWorkOrderNavigationView");
                var opened = host.UseShell();
                var context = new NavigationContext("DefectManager", "DefectWorkBasketView");
                var vessel = new UserMenuItem { Identifier = "V1" };

                // Opens the HSE editor with no assessment. The replayed view model below must then
                // title itself for adding.
                navigation.DefectManager.NavigateAddEditHSE(context, null, false, "HSEStepOrigin");
                // A work basket row: parent, system area, component, vessel, name, defect, form, parent component, guarantee claim, view mode.
                navigation.DefectManager.NavigateAddEditDefect(context, "P1", "A1", "C1", "V1", null, "D1", "TEC01", null, true, true);
                navigation.DefectManager.NavigateToRejectDefectView(context, "D1", "C1", "V1");
                navigation.DefectManager.NavigateDefectReschedule(context, "V1", "Aurora", "D1", "P1", true);
                navigation.DefectManager.NavigateToDefectManager(vessel, null, "D1", true, false, false);

                Assert.Empty(host.Dialogs.Alerts);
                // The four dialog navigations in order. NavigateToDefectManager opens a tab
                // instead, so it is not among them.
                Assert.Equal(new[] { "DefectManager/DefectHseAssessmentAddEditView", "DefectManager/AddDefectNavigationView", "DefectManager/RejectDefectView", "DefectManager/DefectRescheduleWorkOrderNavigationView" }, host.Dialogs.Shown);
                var defect = (Dictionary<string, object>)host.Dialogs.ShownParameters[1];
                // The two trailing trues become IsGuaranteeClaim and IsViewMode, and "TEC01"
                // becomes DamageFormLabel. CanAddAttachmentInViewMode comes out false.
                Assert.Equal(new object[] { "P1", "A1", "C1", "V1", "D1", "TEC01", true, true, false },
                    new[] { "ParentId", "SystemAreaKey", "ComponentId", "VesselId", "DefectWorkOrderId", "DamageFormLabel", "IsGuaranteeClaim", "IsViewMode", "CanAddAttachmentInViewMode" }.Select(k => defect[k]));
                // The reject dialog keeps the component id C1 under ComponentId.
                Assert.Equal("C1", ((Dictionary<string, object>)host.Dialogs.ShownParameters[2])["ComponentId"]);
                // The work basket tab is found by its view name, and Single() requires that it was
                // opened exactly once.
                var basket = (Dictionary<string, object>)opened.Single(o => o.Item1 == "DefectManager/DefectWorkBasketView").Item2;
                Assert.Same(vessel, basket["UserMenuItemParam"]);
                // The basket keeps the given vessel object and the defect work order id D1.
                Assert.Equal("D1", basket["DefectWorkOrderId"]);

                var hse = new DefectHseAssessmentAddEditViewModel();
                hse.HookContext(new NavigationContext("DefectManager", "DefectHseAssessmentAddEditView"));
                await hse.OnNavigatedTo(host.Dialogs.ShownParameters[0]);
                Assert.Equal("Add HSE Assessment", hse.Title);
            }
        }

        [Fact]
        public async Task ALogBookWithoutAStartDateAsksForItAndReloadsOnceItIsSaved()
        {
            using (var host = new ModuleHost())
            {
                // The status reply has no InitiatedDate, so the start view model finds no start
                // date and opens the initiate dialog.
                host.Answer("GetEngineLogBookInitiatedDate", "{\"LogBookStatus\":\"Generated\"}")
                    .Answer("SaveEngineLogBookSetup", "true");
                var navigation = Register("EngineLogBook/InitiateLogbookView", "EngineLogBook/MapELBDrillCampaignDetailView",
                    "EngineLogBook/ELBManageParametersView", "EngineLogBook/SetupEngineLogBookStartView");
                var start = new EngineLogBookStartViewModel();
                start.HookContext(new NavigationContext("EngineLogBook", "EngineLogBookStartView"));
                await start.OnNavigatedTo(new EngineLogbookNavigationParameter { VesselId = "V1", SelectedDate = new DateTime(2026, 3, 10) });
                // The dialog opens asynchronously after navigation, so the test polls until
                // something is shown.
                await ModuleHost.Until(() => host.Dialogs.Shown.Any());

                Assert.Equal("EngineLogBook/InitiateLogbookView", host.Dialogs.Shown.Single());
                // The side list rebuilds its days once the vessel header loads; a save before then has its reload cancelled.
                await ModuleHost.Until(() => ((EngineLogBookSideListViewModel)start.SideList).Any(d => d.Entity.ShowInitiatedDateText));
                var initiate = new InitiateLogbookViewModel();
                initiate.HookContext(new NavigationContext("EngineLogBook", "InitiateLogbookView"));
                await initiate.OnNavigatedTo(host.Dialogs.ShownParameters.Single());
                // The initiate date chosen in the dialog; this save sends the setup request
                // checked below.
                initiate.InitiateDate = new DateTime(2026, 3, 1);
                // The stub is replaced before saving, so the reload after the save sees a start
                // date and asks for nothing more.
                host.Answer("GetEngineLogBookInitiatedDate", "{\"InitiatedDate\":\"2026-03-01T00:00:00\",\"LogBookStatus\":\"Generated\"}");
                initiate.SaveCommand.Execute(null);
                // A second date query means the save finished and the log book reloaded; the test
                // polls for it because both run asynchronously.
                await ModuleHost.Until(() => host.Requests.Count(r => r.PathAndQuery.Contains("GetEngineLogBookInitiatedDate")) == 2);

                // The save body is a JSON array holding a single setup entry, and that entry
                // carries VesselId V1.
                Assert.Equal("V1", (string)JArray.Parse(host.BodyOf("SaveEngineLogBookSetup")).Single()["VesselId"]);
                Assert.Equal(2, host.Requests.Count(r => r.PathAndQuery.Contains("GetEngineLogBookInitiatedDate")));
                var context = new NavigationContext("EngineLogBook", "EngineLogBookDetailView");
                // Three further dialog navigations, run after the save so they follow the initiate
                // dialog in the shown list.
                navigation.EngineLogBook.EngineLogBookNavigateManageParameters(context, "V1", new Action(() => { }));
                navigation.EngineLogBook.NavigateToMapDrillAndCampaignDialog(context, new Dictionary<string, object> { { "VesselId", "V1" } });
                navigation.EngineLogBook.NavigateSetupEngineLogBook(context, new Dictionary<string, object> { { "VesId", "V1" } });
                Assert.Equal(new[] { "EngineLogBook/InitiateLogbookView", "EngineLogBook/ELBManageParametersView", "EngineLogBook/MapELBDrillCampaignDetailView", "EngineLogBook/SetupEngineLogBookStartView" }, host.Dialogs.Shown);
                // The manage-parameters dialog builds its dictionary from the vessel id string
                // passed in.
                Assert.Equal("V1", ((Dictionary<string, object>)host.Dialogs.ShownParameters[1])["VesselId"]);
            }
        }

        [Fact]
        public async Task AReportsRoleMappingOpensWithTheReportItNames()
        {
            using (var host = new ModuleHost())
            {
                var navigation = Register("GeneralMaintenance/MapRoleDialogView", "GeneralMaintenance/MapModuleDialogView");
                var context = new NavigationContext("GeneralMaintenance", "ReportMaintainerStartView");

                // Both dialogs receive the report id and the report name.
                navigation.GeneralMaintenance.NavigateToMapRoleDialoView(context, "R1", "Defect list");
                navigation.GeneralMaintenance.NavigateToMapModuleDialoView(context, "R1", "Defect list");

                Assert.Equal(new[] { "GeneralMaintenance/MapRoleDialogView", "GeneralMaintenance/MapModuleDialogView" }, host.Dialogs.Shown);
                var roles = new MapRoleDialogViewModel();
                roles.HookContext(new NavigationContext("GeneralMaintenance", "MapRoleDialogView"));
                // Replays the role dialog's parameter. Loading its roles sends the role query
                // asynchronously, so the next line polls until that body exists.
                await roles.OnNavigatedTo(host.Dialogs.ShownParameters[0]);
                await ModuleHost.Until(() => host.BodyOf("GetAvailableRoleForReport") != null);
                Assert.Equal("Defect list", roles.ReportName);
                // The role query body carries the report id R1 under ReportId.
                Assert.Equal("R1", (string)JObject.Parse(host.BodyOf("GetAvailableRoleForReport"))["ReportId"]);
            }
        }

        [Fact]
        public void ALandedGasItemsEditorGetsTheEnvironmentalParameterItself()
        {
            using (var host = new ModuleHost())
            {
                // Registers only the two views this test reaches.
                var navigation = Register("EnvironmentalManagement/EditOdsGasLandedItemView", "EnvironmentalManagement/EnvironmentDocumentNavigationView");
                var context = new NavigationContext("EnvironmentalManagement", "ODSGasLandingLogView");
                var parameter = new EnvironmentalManagementParameter();

                // The editor's parameter object is passed together with the view name.
                navigation.EnvironmentalManagement.NavigateToEditOdsGasLandedItemView(context, parameter, Constants.EditOdsGasLandedItemView);
                navigation.EnvironmentalManagement.NavigateToEnvironmentFileAttachments(context, new Dictionary<string, object>());

                Assert.Equal(new[] { "EnvironmentalManagement/EditOdsGasLandedItemView", "EnvironmentalManagement/EnvironmentDocumentNavigationView" }, host.Dialogs.Shown);
                // The editor receives the caller's parameter object itself, not a dictionary
                // wrapping it.
                Assert.Same(parameter, host.Dialogs.ShownParameters[0]);
            }
        }
    }
}
