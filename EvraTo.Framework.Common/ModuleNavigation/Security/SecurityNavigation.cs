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
            Navigate(nameof(NavigateAddEditUserMapFleetClientVesselView), navigationContext, new Dictionary<string, object> { { "FleetIdentifier", text }, { "FleetName", text2 }, { "OfficeName", text3 }, { "IsActive", flag } });
        }

        /// <inheritdoc />
        public void NavigateAddEditUserMapFleetFleetVesselView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, bool flag)
        {
            Navigate(nameof(NavigateAddEditUserMapFleetFleetVesselView), navigationContext, text, text2, text3, flag);
        }

        /// <inheritdoc />
        public void NavigateAddEditUserMapFleetMappedVesselView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, string text4, bool flag)
        {
            Navigate(nameof(NavigateAddEditUserMapFleetMappedVesselView), navigationContext, new Dictionary<string, object> { { "FleetIdentifier", text }, { "FleetName", text2 }, { "OfficeName", text3 }, { "DepartmentName", text4 }, { "IsActive", flag } });
        }

        /// <inheritdoc />
        public void NavigateAddEditUserMapFleetUserFleetNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value, bool flag, string text2, System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> items)
        {
            Navigate(nameof(NavigateAddEditUserMapFleetUserFleetNavigationView), navigationContext, new Dictionary<string, object> { { "UserName", text }, { "FleetDetails", value }, { "IsEditMode", flag }, { "FleetIdentifier", text2 }, { "FleetNameList", items } });
        }

        /// <inheritdoc />
        public void NavigateAddEditUserMapFleetUserVesselView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateAddEditUserMapFleetUserVesselView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateAddEditUserNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Delegate callback)
        {
            Navigate("AddEditUserNavigationView", navigationContext, new Dictionary<string, object> { { "SelectedId", text }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateMapAccessView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2)
        {
            Navigate(nameof(NavigateMapAccessView), navigationContext, value, value2);
        }

        /// <inheritdoc />
        public void NavigateMapVettingCategory(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback)
        {
            Navigate(nameof(NavigateMapVettingCategory), navigationContext, new Dictionary<string, object> { { "SelectedId", value }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateRolePermissionsReportNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateRolePermissionsReportNavigationView), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateUserPermissionsReportNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateUserPermissionsReportNavigationView), navigationContext);
        }

        /// <inheritdoc />
        public void SecurityNavigateAddEditUserDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Delegate callback)
        {
            Navigate(nameof(SecurityNavigateAddEditUserDetail), navigationContext, new Dictionary<string, object> { { "SelectedId", text }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void SecurityNavigateApplicationModule(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(SecurityNavigateApplicationModule), navigationContext);
        }

        /// <inheritdoc />
        public void SecurityNavigateControlList(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(SecurityNavigateControlList), navigationContext);
        }

        /// <inheritdoc />
        public void SecurityNavigateEditUserPcnNumber(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback)
        {
            Navigate(nameof(SecurityNavigateEditUserPcnNumber), navigationContext, new Dictionary<string, object> { { "SelectedId", value }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void SecurityNavigateEditUserSiteDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback)
        {
            Navigate(nameof(SecurityNavigateEditUserSiteDetail), navigationContext, new Dictionary<string, object> { { "SelectedId", value }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void SecurityNavigateFleetList(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(SecurityNavigateFleetList), navigationContext);
        }

        /// <inheritdoc />
        public void SecurityNavigateMapModules(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate("MapModuleAccessView", navigationContext, value);
        }

        /// <inheritdoc />
        public void SecurityNavigateMapRoleAccessToControl(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate("MapRoleAccessView", navigationContext, value);
        }

        /// <inheritdoc />
        public void SecurityNavigateMapRoleRights(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2)
        {
            Navigate(nameof(SecurityNavigateMapRoleRights), navigationContext, new Dictionary<string, object> { { "SelectedId", value }, { "SelectedModuleName", value2 } });
        }

        /// <inheritdoc />
        public void SecurityNavigateMapRolesToUser(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, System.Delegate callback)
        {
            Navigate(nameof(SecurityNavigateMapRolesToUser), navigationContext, new Dictionary<string, object> { { "SelectedId", value }, { "LoginId", value2 }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void SecurityNavigateMapUserToFleet(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3)
        {
            Navigate(nameof(SecurityNavigateMapUserToFleet), navigationContext, new Dictionary<string, object> { { "SelectedId", value }, { "SelectedFleetName", value2 }, { "DepartmentId", value3 } });
        }

        /// <inheritdoc />
        public void SecurityNavigateRoleList(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(SecurityNavigateRoleList), navigationContext);
        }

        /// <inheritdoc />
        public void SecurityNavigateUserList(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(SecurityNavigateUserList), navigationContext);
        }
    }
}
