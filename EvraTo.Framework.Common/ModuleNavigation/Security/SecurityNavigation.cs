/*
 * Each method opens one view of the Security module through the inherited NavigateToView, always
 * passing the literal module name "Security" along with the caller's navigation context. Most
 * methods that take arguments pack them into a new Dictionary keyed by fixed string literals. The
 * methods without arguments pass only the module, the view and the context. No state is kept
 * between calls, so the methods can be called in any order. The view name is a literal that often
 * differs from the method name, so follow the string, not the method, when tracing which view
 * opens.
 */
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
        public void NavigateAddEditUserMapFleetClientVesselView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string fleetIdentifier, string fleetName, string officeName, bool isActive)
        {
            // The dictionary holds four entries. IsActive is a bool, so it is boxed into the
            // object value and the receiver must unbox it as bool.
            NavigateToView("Security", "AddEditUserMapFleetClientVesselView", navigationContext, new Dictionary<string, object> { { "FleetIdentifier", fleetIdentifier }, { "FleetName", fleetName }, { "OfficeName", officeName }, { "IsActive", isActive } });
        }

        /// <inheritdoc />
        public void NavigateAddEditUserMapFleetFleetVesselView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string fleetIdentifier, string fleetName, string officeName, bool isActive)
        {
            // This has the same four keys and argument order as the client-vessel method above;
            // only the view name differs, so a key renamed in one should be checked against the
            // other.
            NavigateToView("Security", "AddEditUserMapFleetFleetVesselView", navigationContext, new Dictionary<string, object> { { "FleetIdentifier", fleetIdentifier }, { "FleetName", fleetName }, { "OfficeName", officeName }, { "IsActive", isActive } });
        }

        /// <inheritdoc />
        public void NavigateAddEditUserMapFleetMappedVesselView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string fleetIdentifier, string fleetName, string officeName, string departmentName, bool isActive)
        {
            // This is the only fleet-vessel variant that also passes DepartmentName, placed before
            // IsActive; a receiver reading five keys depends on this method, not the two above.
            NavigateToView("Security", "AddEditUserMapFleetMappedVesselView", navigationContext, new Dictionary<string, object> { { "FleetIdentifier", fleetIdentifier }, { "FleetName", fleetName }, { "OfficeName", officeName }, { "DepartmentName", departmentName }, { "IsActive", isActive } });
        }

        /// <inheritdoc />
        public void NavigateAddEditUserMapFleetUserFleetNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string userName, object fleetDetails, bool isEditMode, string fleetIdentifier, System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> fleetNameList)
        {
            // FleetDetails stays an untyped object and FleetNameList passes the caller's List
            // reference, so the view sees later changes the caller makes to that list. IsEditMode
            // is boxed like IsActive.
            NavigateToView("Security", "AddEditUserMapFleetUserFleetNavigationView", navigationContext, new Dictionary<string, object> { { "UserName", userName }, { "FleetDetails", fleetDetails }, { "IsEditMode", isEditMode }, { "FleetIdentifier", fleetIdentifier }, { "FleetNameList", fleetNameList } });
        }

        /// <inheritdoc />
        public void NavigateAddEditUserMapFleetUserVesselView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object fleetDetails)
        {
            // This passes one key, FleetDetails, with the same untyped object the fleet-navigation
            // method above takes.
            NavigateToView("Security", "AddEditUserMapFleetUserVesselView", navigationContext, new Dictionary<string, object> { { "FleetDetails", fleetDetails } });
        }

        /// <inheritdoc />
        public void NavigateAddEditUserNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string selectedId, System.Delegate callback)
        {
            // The callback is stored under the key "Action", not "Callback". The same key is used
            // by every method in this class that takes a delegate, so a view reading the callback
            // looks it up by that name.
            NavigateToView("Security", "AddEditUserNavigationView", navigationContext, new Dictionary<string, object> { { "SelectedId", selectedId }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateMapAccessView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object roleIdentifier, object roleName)
        {
            // This is the only method here that passes its values as two separate positional
            // arguments instead of a keyed dictionary. Which NavigateToView overload handles them,
            // and how it orders roleIdentifier before roleName, is decided by the base class.
            NavigateToView("Security", "MapAccessView", navigationContext, roleIdentifier, roleName);
        }

        /// <inheritdoc />
        public void NavigateMapVettingCategory(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedId, System.Delegate callback)
        {
            // The method name omits the "View" suffix that the view name carries. The values use
            // the same SelectedId/Action pair as the user-edit methods.
            NavigateToView("Security", "MapVettingCategoryView", navigationContext, new Dictionary<string, object> { { "SelectedId", selectedId }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateRolePermissionsReportNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // No values are passed, so the view opens with only the navigation context.
            NavigateToView("Security", "RolePermissionsReportNavigationView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateUserPermissionsReportNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // This opens the user counterpart of the role report above, also with no values.
            NavigateToView("Security", "UserPermissionsReportNavigationView", navigationContext);
        }

        /// <inheritdoc />
        public void SecurityNavigateAddEditUserDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string selectedId, System.Delegate callback)
        {
            // This opens "AddEditUserView", a different view from the "AddEditUserNavigationView"
            // opened by NavigateAddEditUserNavigationView, although both send the same SelectedId
            // and Action keys.
            NavigateToView("Security", "AddEditUserView", navigationContext, new Dictionary<string, object> { { "SelectedId", selectedId }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void SecurityNavigateApplicationModule(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // The method name says ApplicationModule, but the view opened is the module list view.
            NavigateToView("Security", "ApplicationModuleListView", navigationContext);
        }

        /// <inheritdoc />
        public void SecurityNavigateControlList(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // The control list opens with no values.
            NavigateToView("Security", "ControlListView", navigationContext);
        }

        /// <inheritdoc />
        public void SecurityNavigateEditUserPcnNumber(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedId, System.Delegate callback)
        {
            // selectedId is an object here but a string in the user-edit methods, so the value
            // stored under SelectedId may be of any type.
            NavigateToView("Security", "EditUserPcnView", navigationContext, new Dictionary<string, object> { { "SelectedId", selectedId }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void SecurityNavigateEditUserSiteDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedId, System.Delegate callback)
        {
            // This uses the same key pair as the PCN method; only the view name tells the two
            // edits apart.
            NavigateToView("Security", "EditUserSiteDetailView", navigationContext, new Dictionary<string, object> { { "SelectedId", selectedId }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void SecurityNavigateFleetList(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // The fleet list opens without values.
            NavigateToView("Security", "FleetListView", navigationContext);
        }

        /// <inheritdoc />
        public void SecurityNavigateMapModules(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedId)
        {
            // The method name says MapModules, but the view opened is MapModuleAccessView, and
            // only SelectedId is sent.
            NavigateToView("Security", "MapModuleAccessView", navigationContext, new Dictionary<string, object> { { "SelectedId", selectedId } });
        }

        /// <inheritdoc />
        public void SecurityNavigateMapRoleAccessToControl(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedId)
        {
            // Access to controls is mapped through MapRoleAccessView, again with SelectedId alone.
            NavigateToView("Security", "MapRoleAccessView", navigationContext, new Dictionary<string, object> { { "SelectedId", selectedId } });
        }

        /// <inheritdoc />
        public void SecurityNavigateMapRoleRights(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedId, object selectedModuleName)
        {
            // SelectedModuleName goes alongside SelectedId, so this view gets both the role and
            // the module chosen by the caller.
            NavigateToView("Security", "MapRoleRightsView", navigationContext, new Dictionary<string, object> { { "SelectedId", selectedId }, { "SelectedModuleName", selectedModuleName } });
        }

        /// <inheritdoc />
        public void SecurityNavigateMapRolesToUser(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedId, object loginId, System.Delegate callback)
        {
            // LoginId sits between SelectedId and Action; all three values stay untyped apart from
            // the delegate.
            NavigateToView("Security", "MapRolesToUserView", navigationContext, new Dictionary<string, object> { { "SelectedId", selectedId }, { "LoginId", loginId }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void SecurityNavigateMapUserToFleet(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedId, object selectedFleetName, object departmentId)
        {
            // This sends three keys and no callback; DepartmentId is passed as an untyped object.
            NavigateToView("Security", "MapUserToFleetView", navigationContext, new Dictionary<string, object> { { "SelectedId", selectedId }, { "SelectedFleetName", selectedFleetName }, { "DepartmentId", departmentId } });
        }

        /// <inheritdoc />
        public void SecurityNavigateRoleList(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // The role list opens with no values.
            NavigateToView("Security", "RoleListView", navigationContext);
        }

        /// <inheritdoc />
        public void SecurityNavigateUserList(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // The user list opens with no values, the last of the list views here.
            NavigateToView("Security", "UserListView", navigationContext);
        }
    }
}
