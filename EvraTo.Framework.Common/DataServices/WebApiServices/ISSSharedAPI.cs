using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;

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
        Task<object> GetAllRoleList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/GetAllUserProfileList
        /// </summary>
        Task<List<Lookup>> GetAllUserProfileList(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/GetAttributeDefKeyValue
        /// </summary>
        Task<List<Lookup>> GetAttributeDefKeyValue(object value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/GetAuthorizationRights
        /// </summary>
        Task<object> GetAuthorizationRights(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/GetAvailableRoles
        /// </summary>
        Task<object> GetAvailableRoles(object empty, bool isVesselView, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/GetAvailableRolesForUser
        /// </summary>
        Task<object> GetAvailableRolesForUser(string selectedUserId, bool isVesselView, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/GetControlByIdentifier
        /// </summary>
        Task<bool> GetControlByIdentifier(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/GetControlList
        /// </summary>
        Task<object> GetControlList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/GetControlPermissionsByName
        /// </summary>
        Task<object> GetControlPermissionsByName(string value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/GetCountries
        /// </summary>
        Task<object> GetCountries(CountryRequest request, CancellationToken cancellationToken);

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
        Task<object> GetCurrentSiteInfo(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/GetCurrentVeselUser
        /// </summary>
        Task<object> GetCurrentVeselUser(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/GetDepartmentList
        /// </summary>
        Task<List<Lookup>> GetDepartmentList(object deptFilter, object fetchDefaults, CancellationToken cancellationToken = default);

        /// <summary>
        /// GET api/v1/SSSharedAPI/GetEmailTemplateById
        /// </summary>
        Task<object> GetEmailTemplateById(object value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/GetGlobalSettings
        /// </summary>
        Task<GlobalSettings> GetGlobalSettings(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/GetGlobalSettingsValue
        /// </summary>
        Task<string> GetGlobalSettingsValue(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/GetGlobalSite
        /// </summary>
        Task<List<Lookup>> GetGlobalSite(object siteType, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/GetGlobalSiteList
        /// </summary>
        Task<object> GetGlobalSiteList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/GetMappedRolesForUser
        /// </summary>
        Task<object> GetMappedRolesForUser(string userId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/GetMaxAuthLevelOfUserByWorkFlow
        /// </summary>
        Task<int> GetMaxAuthLevelOfUserByWorkFlow(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/GetModuleDetailsByRole
        /// </summary>
        Task<object> GetModuleDetailsByRole(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/GetModules
        /// </summary>
        Task<bool> GetModules(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/GetPostFixtureFleets
        /// </summary>
        Task<object> GetPostFixtureFleets(object request);

        /// <summary>
        /// POST api/v1/SSSharedAPI/GetRoleByIdentifier
        /// </summary>
        Task<object> GetRoleByIdentifier(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/GetRoleDetails
        /// </summary>
        Task<object> GetRoleDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/GetRoleDetailsByControl
        /// </summary>
        Task<object> GetRoleDetailsByControl(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/GetRoleDetailsByModule
        /// </summary>
        Task<object> GetRoleDetailsByModule(string selectedModuleIdentifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/GetRoleList
        /// </summary>
        Task<object> GetRoleList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/GetTableAttributesByName
        /// </summary>
        Task<List<TableAttribute>> GetTableAttributesByName(string invoiceHeader, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/GetTableAttributesForTableList
        /// </summary>
        Task<List<Lookup>> GetTableAttributesForTableList(List<string> items, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/GetUnMappedVesselForPFFleet
        /// </summary>
        Task<object> GetUnMappedVesselForPFFleet(string fleetId);

        /// <summary>
        /// POST api/v1/SSSharedAPI/GetUserAuditLogsPaged
        /// </summary>
        Task<object> GetUserAuditLogsPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/GetUserDetail
        /// </summary>
        Task<object> GetUserDetail(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/GetUserDetailById
        /// </summary>
        Task<object> GetUserDetailById(string usrId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/GetUserDetails
        /// </summary>
        Task<bool> GetUserDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/GetUserDetailsById
        /// </summary>
        Task<UserDetails> GetUserDetailsById(object userId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/GetUserDetailsPaged
        /// </summary>
        Task<PagedResponse<List<UserDetails>>> GetUserDetailsPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/GetUserMenu
        /// </summary>
        Task<object> GetUserMenu(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/GetUserSearchResponseById
        /// </summary>
        Task<UserSearchResponse> GetUserSearchResponseById(string selectedUserId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/GetVesselUserDetailById
        /// </summary>
        Task<object> GetVesselUserDetailById(string selectedUserId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/InitiateReportRequest
        /// </summary>
        Task<string> InitiateReportRequest(object reportRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/InitiateShipsureAggregateReportRequest
        /// </summary>
        Task<string> InitiateShipsureAggregateReportRequest(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/InitiateShipsureMIReportRequest
        /// </summary>
        Task<string> InitiateShipsureMIReportRequest(object reportRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/MapMenuAndControlToRole
        /// </summary>
        Task<bool> MapMenuAndControlToRole(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/MapRolesToUser
        /// </summary>
        Task<bool> MapRolesToUser(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/ResetUserPassword
        /// </summary>
        Task<bool?> ResetUserPassword(string selectedUserId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/SaveControl
        /// </summary>
        Task<bool> SaveControl(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSharedAPI/SaveGlobalSettingsValue
        /// </summary>
        Task<UpdateResponse<bool>> SaveGlobalSettingsValue(object changedSettings, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/SaveModule
        /// </summary>
        Task<bool> SaveModule(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/SaveModulesForRole
        /// </summary>
        Task<object> SaveModulesForRole(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/SaveRole
        /// </summary>
        Task<bool> SaveRole(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/SaveRolesForControl
        /// </summary>
        Task<object> SaveRolesForControl(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/SaveRolesForModule
        /// </summary>
        Task<bool> SaveRolesForModule(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/SaveUserDetail
        /// </summary>
        Task<bool?> SaveUserDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/SaveUserDetails
        /// </summary>
        Task<object> SaveUserDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/SearchUsersPaged
        /// </summary>
        Task<PagedResponse<List<UserSearchResponse>>> SearchUsersPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/UpdateUserActiveStatus
        /// </summary>
        Task<bool?> UpdateUserActiveStatus(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/UpdateUserPCNNumber
        /// </summary>
        Task<object> UpdateUserPCNNumber(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSharedAPI/UpdateUserSite
        /// </summary>
        Task<bool?> UpdateUserSite(object request, CancellationToken cancellationToken);
    }
}
