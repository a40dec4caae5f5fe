using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.CrewOBTeamStructure;
using EvraTo.Contracts.Custom.Security;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.Marine.OnboardCrewing;
using EvraTo.Framework.Common.Model.Security;
using EvraTo.Framework.Common.Model.SharedAPI;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Client of the SSSharedAPI web API.
    /// </summary>
    public interface ISSSharedAPI
    {
        /// <summary>
        /// GET api/v1/SSSharedAPI/GetActiveOfficeDepartments
        /// </summary>
        Task<List<Lookup>> GetActiveOfficeDepartments(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/GetAllOfficeDepartments
        /// </summary>
        Task<List<Lookup>> GetAllOfficeDepartments(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/GetAllOfficeSites
        /// </summary>
        Task<List<Lookup>> GetAllOfficeSites(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/GetAllRoleList
        /// </summary>
        Task<List<RoleDetails>> GetAllRoleList(GetRoleListRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/GetAllUserProfileList
        /// </summary>
        Task<List<Lookup>> GetAllUserProfileList(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/GetAttributeDefKeyValue
        /// </summary>
        Task<List<Lookup>> GetAttributeDefKeyValue(string value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/GetAuthorizationRights
        /// </summary>
        Task<List<AuthorizationRightsResponse>> GetAuthorizationRights(GetMaxAuthLevelOfUserByWorkRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/GetAvailableRoles
        /// </summary>
        Task<List<UserRoleDetail>> GetAvailableRoles(string userId, bool isVesselView, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/GetAvailableRolesForUser
        /// </summary>
        Task<List<MappingDetails>> GetAvailableRolesForUser(string selectedUserId, bool isVesselView, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/GetControlByIdentifier
        /// </summary>
        Task<ControlDetails> GetControlByIdentifier(ControlsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/GetControlList
        /// </summary>
        Task<List<ControlDetails>> GetControlList(ControlListRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/GetControlPermissionsByName
        /// </summary>
        Task<List<ControlPermission>> GetControlPermissionsByName(string value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/GetCountries
        /// </summary>
        Task<List<CountryDetails>> GetCountries(CountryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/GetCountriesByActiveStatus
        /// </summary>
        Task<List<Lookup>> GetCountriesByActiveStatus(bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/GetCountriesForLookup
        /// </summary>
        Task<List<Lookup>> GetCountriesForLookup(string value, string value2, bool value3, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/GetCurrentSiteInfo
        /// </summary>
        Task<SiteInfo> GetCurrentSiteInfo(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/GetCurrentUser
        /// </summary>
        Task<User> GetCurrentUser(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/GetCurrentVeselUser
        /// </summary>
        Task<VesselUserMain> GetCurrentVeselUser(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/GetDepartmentList
        /// </summary>
        Task<List<Lookup>> GetDepartmentList(DepartmentFilter deptFilter, bool fetchDefaults = false, CancellationToken cancellationToken = default, bool serviceFiltering = false, CancellationToken token = default);

        /// <summary>
        /// POST api/v1/SSSharedAPI/GetDepartmentList
        /// </summary>
        Task<List<Lookup>> GetDepartmentList(DepartmentFilter deptFilter, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/GetEmailTemplateById
        /// </summary>
        Task<EvraTo.Framework.Common.Model.EmailTemplateDetail> GetEmailTemplateById(string value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/GetGlobalSettings
        /// </summary>
        Task<GlobalSettings> GetGlobalSettings(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/GetGlobalSettingsValue
        /// </summary>
        Task<string> GetGlobalSettingsValue(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/GetGlobalSite
        /// </summary>
        Task<List<Lookup>> GetGlobalSite(List<string> siteType, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/GetGlobalSiteList
        /// </summary>
        Task<PagedResponse<List<SiteInfo>>> GetGlobalSiteList(GetGlobalSiteListRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/GetMappedRolesForUser
        /// </summary>
        Task<List<MappingDetails>> GetMappedRolesForUser(string userId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/GetMaxAuthLevelOfUserByWorkFlow
        /// </summary>
        Task<int> GetMaxAuthLevelOfUserByWorkFlow(GetMaxAuthLevelOfUserByWorkRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/GetMenuAndControlMappingForRole: the role's controls, menus and quick links
        /// with its access, in the shape MapMenuAndControlToRole takes.
        /// </summary>
        Task<MenuControlRoleMappingDetailRequest> GetMenuAndControlMappingForRole(AccessRoleRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/GetModuleDetailsByRole
        /// </summary>
        Task<List<MappingDetails>> GetModuleDetailsByRole(AccessRoleRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/GetModules
        /// </summary>
        Task<List<ModuleDetails>> GetModules(ModuleRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/GetPostFixtureFleets
        /// </summary>
        Task<EvraTo.Contracts.Custom.Security.PFFleetSearchResponse> GetPostFixtureFleets(PFFleetSearchRequest request);

        /// <summary>
        /// POST api/v1/SSSharedAPI/GetRoleByIdentifier
        /// </summary>
        Task<RoleDetails> GetRoleByIdentifier(AccessRoleRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/GetRoleDetails
        /// </summary>
        Task<List<RoleDetailResponse>> GetRoleDetails(RoleDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/GetRoleDetailsByControl
        /// </summary>
        Task<List<MappingDetails>> GetRoleDetailsByControl(ControlsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/GetRoleDetailsByModule
        /// </summary>
        Task<List<MappingDetails>> GetRoleDetailsByModule(string selectedModuleIdentifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/GetRoleList
        /// </summary>
        Task<List<RoleDetails>> GetRoleList(GetRoleListRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/GetTableAttributesByName
        /// </summary>
        Task<List<TableAttribute>> GetTableAttributesByName(string invoiceHeader, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/GetTableAttributesForTableList
        /// </summary>
        Task<List<TableAttribute>> GetTableAttributesForTableList(List<string> items, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/GetUnMappedVesselForPFFleet
        /// </summary>
        Task<PagedResponse<List<PFFleetVesselDetails>>> GetUnMappedVesselForPFFleet(string fleetId);

        /// <summary>
        /// POST api/v1/SSSharedAPI/GetUserAuditLogsPaged
        /// </summary>
        Task<PagedResponse<List<UserAuditEventLog>>> GetUserAuditLogsPaged(GetUserAuditLogsPagedRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/GetUserDetail
        /// </summary>
        Task<VesselLoggedInUserDetail> GetUserDetail(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/GetUserDetailById
        /// </summary>
        Task<UserDetailMain> GetUserDetailById(string usrId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/GetUserDetails
        /// </summary>
        Task<List<UserDetailResponse>> GetUserDetails(UserDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/GetUserDetailsById
        /// </summary>
        Task<UserDetails> GetUserDetailsById(object userId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/GetUserDetailsPaged
        /// </summary>
        Task<PagedResponse<List<UserDetails>>> GetUserDetailsPaged(GetUserDetailsPagedRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/GetUserMenu
        /// </summary>
        Task<List<MenuDetail>> GetUserMenu(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/GetUserSearchResponseById
        /// </summary>
        Task<UserSearchResponse> GetUserSearchResponseById(string selectedUserId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/GetVesselUserDetailById
        /// </summary>
        Task<VesselUserMain> GetVesselUserDetailById(string selectedUserId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/InitiateReportRequest
        /// </summary>
        Task<string> InitiateReportRequest(ReportLight reportRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/InitiateShipsureAggregateReportRequest
        /// </summary>
        Task<string> InitiateShipsureAggregateReportRequest(ReportLight request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/InitiateShipsureMIReportRequest
        /// </summary>
        Task<string> InitiateShipsureMIReportRequest(ReportLight reportRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/MapMenuAndControlToRole
        /// </summary>
        Task<bool> MapMenuAndControlToRole(MenuControlRoleMappingDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/MapRolesToUser
        /// </summary>
        Task<bool> MapRolesToUser(MapRolesToUserRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/ResetUserPassword
        /// </summary>
        Task<bool?> ResetUserPassword(string selectedUserId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/SaveControl
        /// </summary>
        Task<bool> SaveControl(ControlDetails entity, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/SaveGlobalSettingsValue
        /// </summary>
        Task<UpdateResponse<bool>> SaveGlobalSettingsValue(string changedSettings, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/SaveModule
        /// </summary>
        Task<bool> SaveModule(ModuleDetails entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/SaveModulesForRole
        /// </summary>
        Task<object> SaveModulesForRole(MappingDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/SaveRole
        /// </summary>
        Task<bool> SaveRole(RoleDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/SaveRolesForControl
        /// </summary>
        Task<bool> SaveRolesForControl(MappingDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/SaveRolesForModule
        /// </summary>
        Task<bool> SaveRolesForModule(SaveRolesForModuleRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/SaveUserDetail
        /// </summary>
        Task<bool?> SaveUserDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/SaveUserDetails
        /// </summary>
        Task<UpdateResponse<UserDetailMain>> SaveUserDetails(SaveUserDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/SearchUsersPaged
        /// </summary>
        Task<PagedResponse<List<UserSearchResponse>>> SearchUsersPaged(SearchUsersPagedRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/UpdateUserActiveStatus
        /// </summary>
        Task<UpdateResponse<bool>> UpdateUserActiveStatus(UpdateUserActiveStatusRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/UpdateUserPCNNumber
        /// </summary>
        Task<bool?> UpdateUserPCNNumber(UpdateUserPCNNumberRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/UpdateUserSite
        /// </summary>
        Task<bool?> UpdateUserSite(UpdateUserSiteRequest request, CancellationToken cancellationToken);
    }
}
