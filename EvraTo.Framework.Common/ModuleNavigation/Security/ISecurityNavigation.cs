namespace EvraTo.Framework.Common.ModuleNavigation.Security
{
    /// <summary>
    /// Opens the views of the Security area.
    /// </summary>
    public interface ISecurityNavigation
    {
        /// <summary>
        /// Opens the view NavigateAddEditUserMapFleetClientVesselView stands for.
        /// </summary>
        void NavigateAddEditUserMapFleetClientVesselView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string fleetIdentifier, string fleetName, string officeName, bool isActive);

        /// <summary>
        /// Opens the view NavigateAddEditUserMapFleetFleetVesselView stands for.
        /// </summary>
        void NavigateAddEditUserMapFleetFleetVesselView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string fleetIdentifier, string fleetName, string officeName, bool isActive);

        /// <summary>
        /// Opens the view NavigateAddEditUserMapFleetMappedVesselView stands for.
        /// </summary>
        void NavigateAddEditUserMapFleetMappedVesselView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string fleetIdentifier, string fleetName, string officeName, string departmentName, bool isActive);

        /// <summary>
        /// Opens the view NavigateAddEditUserMapFleetUserFleetNavigationView stands for.
        /// </summary>
        void NavigateAddEditUserMapFleetUserFleetNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string userName, object fleetDetails, bool isEditMode, string fleetIdentifier, System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> fleetNameList);

        /// <summary>
        /// Opens the view NavigateAddEditUserMapFleetUserVesselView stands for.
        /// </summary>
        void NavigateAddEditUserMapFleetUserVesselView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object fleetDetails);

        /// <summary>
        /// Opens the view NavigateAddEditUserNavigationView stands for.
        /// </summary>
        void NavigateAddEditUserNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string selectedId, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateMapAccessView stands for.
        /// </summary>
        void NavigateMapAccessView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object roleIdentifier, object roleName);

        /// <summary>
        /// Opens the view NavigateMapVettingCategory stands for.
        /// </summary>
        void NavigateMapVettingCategory(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedId, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateRolePermissionsReportNavigationView stands for.
        /// </summary>
        void NavigateRolePermissionsReportNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateUserPermissionsReportNavigationView stands for.
        /// </summary>
        void NavigateUserPermissionsReportNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view SecurityNavigateAddEditUserDetail stands for.
        /// </summary>
        void SecurityNavigateAddEditUserDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string selectedId, System.Delegate callback);

        /// <summary>
        /// Opens the view SecurityNavigateApplicationModule stands for.
        /// </summary>
        void SecurityNavigateApplicationModule(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view SecurityNavigateControlList stands for.
        /// </summary>
        void SecurityNavigateControlList(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view SecurityNavigateEditUserPcnNumber stands for.
        /// </summary>
        void SecurityNavigateEditUserPcnNumber(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedId, System.Delegate callback);

        /// <summary>
        /// Opens the view SecurityNavigateEditUserSiteDetail stands for.
        /// </summary>
        void SecurityNavigateEditUserSiteDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedId, System.Delegate callback);

        /// <summary>
        /// Opens the view SecurityNavigateFleetList stands for.
        /// </summary>
        void SecurityNavigateFleetList(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view SecurityNavigateMapModules stands for.
        /// </summary>
        void SecurityNavigateMapModules(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedId);

        /// <summary>
        /// Opens the view SecurityNavigateMapRoleAccessToControl stands for.
        /// </summary>
        void SecurityNavigateMapRoleAccessToControl(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedId);

        /// <summary>
        /// Opens the view SecurityNavigateMapRoleRights stands for.
        /// </summary>
        void SecurityNavigateMapRoleRights(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedId, object selectedModuleName);

        /// <summary>
        /// Opens the view SecurityNavigateMapRolesToUser stands for.
        /// </summary>
        void SecurityNavigateMapRolesToUser(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedId, object loginId, System.Delegate callback);

        /// <summary>
        /// Opens the view SecurityNavigateMapUserToFleet stands for.
        /// </summary>
        void SecurityNavigateMapUserToFleet(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedId, object selectedFleetName, object departmentId);

        /// <summary>
        /// Opens the view SecurityNavigateRoleList stands for.
        /// </summary>
        void SecurityNavigateRoleList(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view SecurityNavigateUserList stands for.
        /// </summary>
        void SecurityNavigateUserList(EvraTo.Framework.Common.Services.INavigationContext navigationContext);
    }
}
