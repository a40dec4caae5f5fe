using System.Collections.Generic;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.Security
{
    /// <summary>
    /// The navigation of the Security area: each method opens the registered view its name stands for.
    /// </summary>
    public class SecurityNavigation : BaseModuleNavigation, ISecurityNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public SecurityNavigation(IModuleService moduleService)
            : base("Security", moduleService)
        {
        }

        /// <inheritdoc />
        public void NavigateAddEditUserMapFleetClientVesselView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, bool flag)
        {
            NavigateToView("Security", "AddEditUserMapFleetClientVesselView", navigationContext, new Dictionary<string, object> { { "FleetIdentifier", text }, { "FleetName", text2 }, { "OfficeName", text3 }, { "IsActive", flag } });
        }

        /// <inheritdoc />
        public void NavigateAddEditUserMapFleetFleetVesselView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, bool flag)
        {
            NavigateToView("Security", "AddEditUserMapFleetFleetVesselView", navigationContext, new Dictionary<string, object> { { "FleetIdentifier", text }, { "FleetName", text2 }, { "OfficeName", text3 }, { "IsActive", flag } });
        }

        /// <inheritdoc />
        public void NavigateAddEditUserMapFleetMappedVesselView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, string text4, bool flag)
        {
            NavigateToView("Security", "AddEditUserMapFleetMappedVesselView", navigationContext, new Dictionary<string, object> { { "FleetIdentifier", text }, { "FleetName", text2 }, { "OfficeName", text3 }, { "DepartmentName", text4 }, { "IsActive", flag } });
        }

        /// <inheritdoc />
        public void NavigateAddEditUserMapFleetUserFleetNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value, bool flag, string text2, System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> items)
        {
            NavigateToView("Security", "AddEditUserMapFleetUserFleetNavigationView", navigationContext, new Dictionary<string, object> { { "UserName", text }, { "FleetDetails", value }, { "IsEditMode", flag }, { "FleetIdentifier", text2 }, { "FleetNameList", items } });
        }

        /// <inheritdoc />
        public void NavigateAddEditUserMapFleetUserVesselView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Security", "AddEditUserMapFleetUserVesselView", navigationContext, new Dictionary<string, object> { { "FleetDetails", value } });
        }

        /// <inheritdoc />
        public void NavigateAddEditUserNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Delegate callback)
        {
            NavigateToView("Security", "AddEditUserNavigationView", navigationContext, new Dictionary<string, object> { { "SelectedId", text }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateMapAccessView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2)
        {
            NavigateToView("Security", "MapAccessView", navigationContext, value, value2);
        }

        /// <inheritdoc />
        public void NavigateMapVettingCategory(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback)
        {
            NavigateToView("Security", "MapVettingCategoryView", navigationContext, new Dictionary<string, object> { { "SelectedId", value }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateRolePermissionsReportNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("Security", "RolePermissionsReportNavigationView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateUserPermissionsReportNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("Security", "UserPermissionsReportNavigationView", navigationContext);
        }

        /// <inheritdoc />
        public void SecurityNavigateAddEditUserDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Delegate callback)
        {
            NavigateToView("Security", "AddEditUserView", navigationContext, new Dictionary<string, object> { { "SelectedId", text }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void SecurityNavigateApplicationModule(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("Security", "ApplicationModuleListView", navigationContext);
        }

        /// <inheritdoc />
        public void SecurityNavigateControlList(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("Security", "ControlListView", navigationContext);
        }

        /// <inheritdoc />
        public void SecurityNavigateEditUserPcnNumber(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback)
        {
            NavigateToView("Security", "EditUserPcnView", navigationContext, new Dictionary<string, object> { { "SelectedId", value }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void SecurityNavigateEditUserSiteDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback)
        {
            NavigateToView("Security", "EditUserSiteDetailView", navigationContext, new Dictionary<string, object> { { "SelectedId", value }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void SecurityNavigateFleetList(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("Security", "FleetListView", navigationContext);
        }

        /// <inheritdoc />
        public void SecurityNavigateMapModules(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Security", "MapModuleAccessView", navigationContext, new Dictionary<string, object> { { "SelectedId", value } });
        }

        /// <inheritdoc />
        public void SecurityNavigateMapRoleAccessToControl(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Security", "MapRoleAccessView", navigationContext, new Dictionary<string, object> { { "SelectedId", value } });
        }

        /// <inheritdoc />
        public void SecurityNavigateMapRoleRights(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2)
        {
            NavigateToView("Security", "MapRoleRightsView", navigationContext, new Dictionary<string, object> { { "SelectedId", value }, { "SelectedModuleName", value2 } });
        }

        /// <inheritdoc />
        public void SecurityNavigateMapRolesToUser(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, System.Delegate callback)
        {
            NavigateToView("Security", "MapRolesToUserView", navigationContext, new Dictionary<string, object> { { "SelectedId", value }, { "LoginId", value2 }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void SecurityNavigateMapUserToFleet(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3)
        {
            NavigateToView("Security", "MapUserToFleetView", navigationContext, new Dictionary<string, object> { { "SelectedId", value }, { "SelectedFleetName", value2 }, { "DepartmentId", value3 } });
        }

        /// <inheritdoc />
        public void SecurityNavigateRoleList(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("Security", "RoleListView", navigationContext);
        }

        /// <inheritdoc />
        public void SecurityNavigateUserList(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("Security", "UserListView", navigationContext);
        }
    }
}
