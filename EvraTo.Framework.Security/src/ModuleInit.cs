/*
 * Registers the Security module with the host. GetModuleInfo supplies the module's name and icon
 * resource key. RegisterViews uses the supplied IModuleService to pair each view type with the
 * module name "Security" and a string key, and most calls also name a view-model type. Both
 * methods override BaseModuleInit, so the base class decides when they run. Most keys repeat the
 * view's class name; the start view and the office-fleet view are the two exceptions.
 */
namespace EvraTo.Framework.Security {
    using Common.Model;
    using Common.Model.Icons;
    using Common.Services;
    using ViewModel.ApplicationModule;
    using EvraTo.Framework.Common.ViewModel;
    using ViewModel.AddEditUser;
    using ViewModel.Fleet;
    using ViewModel.Fleet.ClientAddEdit;
    using ViewModel.Fleet.FundRequesAddEdit;
    using ViewModel.Fleet.OfficeFleetAddEdit;
    using ViewModel.Fleet.PayrollFleetAddEdit;
    using ViewModel.Fleet.PostFixtureAddEdit;
    using ViewModel.Fleet.TechnicalFleetAddEdit;
    using ViewModel.Fleet.UserFleetAddEdit;
    using ViewModel.Reports;
    using ViewModel.Role;
    using ViewModel.User;

    /// <summary>
    ///     模块初始化
    /// </summary>
    public class ModuleInit : BaseModuleInit {
        /// <summary>
        ///     获取注册信息
        /// </summary>
        /// <returns></returns>
        protected override ModuleInfo GetModuleInfo() {
            // The module name "Security" is the same string passed as the first argument to every
            // RegisterView call below, and the icon is given by the resource key "RightGeometry".
            return new ModuleInfo("Security", new ResourceIcon("RightGeometry"), false);
        }

        /// <summary>
        ///     视图类型
        /// </summary>
        /// <param name="moduleService"></param>
        public override void RegisterViews(IModuleService moduleService) {
            #region NavView
            // The start view is registered under the key SecurityStartView, not its class name
            // StartView, and with no view-model type.
            moduleService.RegisterView<View.StartView>("Security", "SecurityStartView");
            // The navigation list views in this region are registered by view type alone. Most
            // registrations after this region also name a view-model type as the second generic
            // argument.
            moduleService.RegisterView<View.ApplicationModule.ApplicationModuleListView>("Security",
                "ApplicationModuleListView");
            moduleService.RegisterView<View.User.UserListView>("Security",
                "UserListView");
            moduleService.RegisterView<View.Role.RoleListView>("Security",
                "RoleListView");
            moduleService.RegisterView<View.Fleet.FleetListView>("Security",
                "FleetListView");
            #endregion
            #region Application Module
            // The view-model types here come from the ViewModel.ApplicationModule using directive.
            moduleService.RegisterView<View.ApplicationModule.AddApplicationModuleView, AddApplicationModuleViewModel>(
                "Security",
                "AddApplicationModuleView");
            moduleService.RegisterView<View.ApplicationModule.MapRoleRightsView, MapRoleRightsViewModel>(
                "Security",
                "MapRoleRightsView");
            #endregion

         

            #region Role
            moduleService.RegisterView<View.Role.AddEditRoleView, AddEditRoleViewModel>("Security",
                "AddEditRoleView");
            moduleService.RegisterView<View.Role.MapModuleAccessView, MapModuleAccessViewModel>(
                "Security",
                "MapModuleAccessView");
            #endregion

            #region Control
            // The control list view, like the navigation lists, is registered without a view-model
            // type.
            moduleService.RegisterView<View.Controls.ControlListView>(
                "Security",
                "ControlListView");
            // The view-model types in this region are written with the ViewModel.Controls prefix
            // because that namespace is not imported by the using directives above.
            moduleService.RegisterView<View.Controls.AddEditControlView, ViewModel.Controls.AddEditControlViewModel>("Security",
                "AddEditControlView");
            moduleService.RegisterView<View.Controls.MapRoleAccessView, ViewModel.Controls.MapRoleAccessViewModel>(
                "Security",
                "MapRoleAccessView");
            #endregion
            
            #region Fleet
            // The key here is AddEditFleetView, not the class name AddEditOfficeFleetView.
            // Anything that looks the view up by AddEditOfficeFleetView would not match this
            // registration.
            moduleService.RegisterView<View.Fleet.OfficeFleetAddEdit.AddEditOfficeFleetView, AddEditOfficeFleetViewModel>(
                "Security",
                "AddEditFleetView");
            #endregion

            // The MapRolesToUserView registration sits outside any region, between the two Fleet
            // regions.
            moduleService.RegisterView<View.User.MapRolesToUserView, MapRolesToUserViewModel>(
                "Security",
                "MapRolesToUserView");


            #region Fleet
            // This second Fleet region pairs views from separate View.Fleet sub-namespaces with
            // view models imported from the matching ViewModel.Fleet namespaces.
            moduleService.RegisterView<View.Fleet.ClientAddEdit.AddEditFleetClientView, AddEditFleetClientViewModel>(
                "Security",
                "AddEditFleetClientView");
            moduleService.RegisterView<View.Fleet.UserFleetAddEdit.AddEditUserFleetView, AddEditUserFleetViewModel>(
                "Security",
                "AddEditUserFleetView");
            moduleService.RegisterView<View.Fleet.MapUserToFleetView, MapUserToFleetViewModel>(
                "Security",
                "MapUserToFleetView");
            moduleService.RegisterView<View.Fleet.TechnicalFleetAddEdit.AddEditTechnicalFleetView, AddEditTechnicalFleetViewModel>(
                "Security",
                "AddEditTechnicalFleetView");
            moduleService.RegisterView<View.Fleet.PayrollFleetAddEdid.AddEditPayrollFleetView, AddEditPayrollFleetViewModel>(
               "Security",
               "AddEditPayrollFleetView");
            moduleService.RegisterView<View.Fleet.PostFixture.AddEditPostFixtureFleetView, AddEditPostFixtureFleetViewModel>(
              "Security",
              "AddEditPostFixtureFleetView");
            #endregion

            #region User

            moduleService.RegisterView<View.User.EditUserPcnView, EditUserPcnViewModel>(
                "Security",
                "EditUserPcnView");
            moduleService.RegisterView<View.User.ResetUserPasswordView, ResetUserPasswordViewModel>(
                "Security",
                "ResetUserPasswordView");
            moduleService.RegisterView<View.User.EditUserSiteDetailView, EditUserSiteDetailViewModel>(
                "Security",
                "EditUserSiteDetailView");
            moduleService.RegisterView<View.User.AddEditUserView, AddEditUserViewModel>(
                "Security",
                "AddEditUserView");
            #endregion

            #region AddEditUser
            // The AddEditUser views are registered separately from the User region, and all of
            // their view models come from the ViewModel.AddEditUser import.
            moduleService.RegisterView<View.AddEditUser.AddEditUserNavigationView, AddEditUserNavigationViewModel>(
                "Security",
                "AddEditUserNavigationView");

            moduleService.RegisterView<View.AddEditUser.AddEditUserMapFleetMappedVesselView, AddEditUserMapFleetMappedVesselViewModel>(
               "Security",
                "AddEditUserMapFleetMappedVesselView");

            moduleService.RegisterView<View.AddEditUser.AddEditUserMapFleetClientVesselView, AddEditUserMapFleetClientVesselViewModel>(
                "Security",
                 "AddEditUserMapFleetClientVesselView");

            moduleService.RegisterView<View.AddEditUser.AddEditUserMapFleetFleetVesselView, AddEditUserMapFleetFleetVesselViewModel>(
                "Security",
                 "AddEditUserMapFleetFleetVesselView");

            moduleService.RegisterView<View.AddEditUser.AddEditUserMapFleetUserFleetNavigationView, AddEditUserMapFleetUserFleetNavigationViewModel>(
                "Security",
                 "AddEditUserMapFleetUserFleetNavigationView");
            moduleService.RegisterView<View.AddEditUser.AddEditUserMapFleetUserVesselView, AddEditUserMapFleetUserVesselViewModel>(
                "Security",
                 "AddEditUserMapFleetUserVesselView");


            // MapAccessView is a Role view, but it is registered inside the AddEditUser region.
            moduleService.RegisterView<View.Role.MapAccessView, MapAccessViewModel>(
                "Security",
                "MapAccessView");
            #endregion

            #region Reports
            // Both report views are registered together with their navigation view models.
            moduleService.RegisterView<View.Reports.UserPermissionsReportNavigationView, UserPermissionsReportNavigationViewModel>(
                "Security",
                "UserPermissionsReportNavigationView");
            moduleService.RegisterView<View.Reports.RolePermissionsReportNavigationView, RolePermissionsReportNavigationViewModel>(
                "Security",
                "RolePermissionsReportNavigationView");
            #endregion

            moduleService.RegisterView<View.User.MapVettingCategoryView, MapVettingCategoryViewModel>(
               "Security",
               "MapVettingCategoryView");

                // This view model comes from the ViewModel.Fleet.FundRequesAddEdit using
                // directive.
                moduleService.RegisterView<View.Fleet.FundRequest.AddEditFundRequestFleetView, AddEditFundRequestFleetViewModel>(
              "Security",
              "AddEditFundRequestFleetView");
        }
    }
}
