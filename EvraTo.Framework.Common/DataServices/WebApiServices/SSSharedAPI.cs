/*
 * Typed client for the shared service whose address is read from the SSSharedAPI key of
 * appSettings. It covers lookups, roles and permissions, controls, modules, users, sites, global
 * settings and report requests. Methods map one to one onto endpoints under api/v1/SSSharedAPI
 * through the inherited Get and PostAsJSon helpers. Identifiers and flags go into numbered
 * query-string placeholders via QueryString.Value, while request objects and lists go out as a
 * posted body. Most methods return the helper's task directly; the three report-starting methods
 * instead pass the POST task to NotificationService.Follow and return what it gives back, and the
 * short GetDepartmentList overload forwards to the long one.
 */
using System.Collections.Generic;
using System.Configuration;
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
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.Marine.OnboardCrewing;
using EvraTo.Framework.Common.Model.Security;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Calls the SSSharedAPI web API at the address in appSettings["SSSharedAPI"].
    /// </summary>
    public class SSSharedAPI : WebApiService, ISSSharedAPI
    {
        /// <summary>
        /// The address is read each time an instance is built. A missing key yields null from the
        /// AppSettings indexer, and that null reaches the base unchanged. requiresToken is fixed to
        /// true and the caller's token is passed on.
        /// </summary>
        public SSSharedAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["SSSharedAPI"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// No query string and no body: the endpoint path alone picks the data, and only the
        /// cancellation token goes along. The two department and site lookups below work the same
        /// way.
        /// </summary>
        public Task<List<Lookup>> GetActiveOfficeDepartments(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/SSSharedAPI/GetActiveOfficeDepartments", cancellationToken);
        }

        public Task<List<Lookup>> GetAllOfficeDepartments(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/SSSharedAPI/GetAllOfficeDepartments", cancellationToken);
        }

        public Task<List<Lookup>> GetAllOfficeSites(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/SSSharedAPI/GetAllOfficeSites", cancellationToken);
        }

        /// <summary>
        /// Uses the same GetRoleListRequest and List&lt;RoleDetails&gt; reply as GetRoleList; only
        /// the endpoint path differs.
        /// </summary>
        public Task<List<RoleDetails>> GetAllRoleList(GetRoleListRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<RoleDetails>, GetRoleListRequest>("api/v1/SSSharedAPI/GetAllRoleList", request, cancellationToken);
        }

        public Task<List<Lookup>> GetAllUserProfileList(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/SSSharedAPI/GetAllUserProfileList", cancellationToken);
        }

        public Task<List<Lookup>> GetAttributeDefKeyValue(string value, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/SSSharedAPI/GetAttributeDefKeyValue?value={0}", cancellationToken, QueryString.Value(value));
        }

        /// <summary>
        /// Posts the same GetMaxAuthLevelOfUserByWorkRequest as GetMaxAuthLevelOfUserByWorkFlow.
        /// This endpoint replies with a list of AuthorizationRightsResponse, while that one replies
        /// with a single int.
        /// </summary>
        public Task<List<AuthorizationRightsResponse>> GetAuthorizationRights(GetMaxAuthLevelOfUserByWorkRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<AuthorizationRightsResponse>, GetMaxAuthLevelOfUserByWorkRequest>("api/v1/SSSharedAPI/GetAuthorizationRights", request, cancellationToken);
        }

        /// <summary>
        /// The bool isVesselView goes through QueryString.Value just like the string id and fills
        /// {1}.
        /// </summary>
        public Task<List<UserRoleDetail>> GetAvailableRoles(string userId, bool isVesselView, CancellationToken cancellationToken)
        {
            return this.Get<List<UserRoleDetail>>("api/v1/SSSharedAPI/GetAvailableRoles?userId={0}&isVesselView={1}", cancellationToken, QueryString.Value(userId), QueryString.Value(isVesselView));
        }

        /// <summary>
        /// Has the same query shape as GetAvailableRoles, but the id parameter in the URL is named
        /// selectedUserId and the reply is List&lt;MappingDetails&gt;.
        /// </summary>
        public Task<List<MappingDetails>> GetAvailableRolesForUser(string selectedUserId, bool isVesselView, CancellationToken cancellationToken)
        {
            return this.Get<List<MappingDetails>>("api/v1/SSSharedAPI/GetAvailableRolesForUser?selectedUserId={0}&isVesselView={1}", cancellationToken, QueryString.Value(selectedUserId), QueryString.Value(isVesselView));
        }

        public Task<ControlDetails> GetControlByIdentifier(ControlsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<ControlDetails, ControlsRequest>("api/v1/SSSharedAPI/GetControlByIdentifier", request, cancellationToken);
        }

        public Task<List<ControlDetails>> GetControlList(ControlListRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ControlDetails>, ControlListRequest>("api/v1/SSSharedAPI/GetControlList", request, cancellationToken);
        }

        public Task<List<ControlPermission>> GetControlPermissionsByName(string value, CancellationToken cancellationToken)
        {
            return this.Get<List<ControlPermission>>("api/v1/SSSharedAPI/GetControlPermissionsByName?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<List<CountryDetails>> GetCountries(CountryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CountryDetails>, CountryRequest>("api/v1/SSSharedAPI/GetCountries", request, cancellationToken);
        }

        public Task<List<Lookup>> GetCountriesByActiveStatus(bool value, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/SSSharedAPI/GetCountriesByActiveStatus?value={0}", cancellationToken, QueryString.Value(value));
        }

        /// <summary>
        /// The three arguments fill {0}, {1} and {2} in the order given, so value, value2 and
        /// value3 in the URL match the parameters by position alone.
        /// </summary>
        public Task<List<Lookup>> GetCountriesForLookup(string value, string value2, bool value3, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/SSSharedAPI/GetCountriesForLookup?value={0}&value2={1}&value3={2}", cancellationToken, QueryString.Value(value), QueryString.Value(value2), QueryString.Value(value3));
        }

        public Task<SiteInfo> GetCurrentSiteInfo(CancellationToken cancellationToken)
        {
            return this.Get<SiteInfo>("api/v1/SSSharedAPI/GetCurrentSiteInfo", cancellationToken);
        }

        /// <summary>
        /// No user id is sent; the path alone identifies the request, so the reply depends on the
        /// server side of the call.
        /// </summary>
        public Task<User> GetCurrentUser(CancellationToken cancellationToken)
        {
            return this.Get<User>("api/v1/SSSharedAPI/GetCurrentUser", cancellationToken);
        }

        public Task<VesselUserMain> GetCurrentVeselUser(CancellationToken cancellationToken)
        {
            return this.Get<VesselUserMain>("api/v1/SSSharedAPI/GetCurrentVeselUser", cancellationToken);
        }

        /// <summary>
        /// Unlike the Get calls, the placeholders here are filled with string.Format before the
        /// path reaches PostAsJSon; deptFilter is the posted body. Two tokens are accepted but only
        /// one is used. cancellationToken wins when its CanBeCanceled is true; otherwise token is
        /// used. For example, a caller who leaves cancellationToken at default and passes a live
        /// token as the named token argument gets the live one. With both left at default, the
        /// request runs with a token that cannot cancel.
        /// </summary>
        public Task<List<Lookup>> GetDepartmentList(DepartmentFilter deptFilter, bool fetchDefaults = false, CancellationToken cancellationToken = default, bool serviceFiltering = false, CancellationToken token = default)
        {
            return this.PostAsJSon<List<Lookup>, DepartmentFilter>(string.Format("api/v1/SSSharedAPI/GetDepartmentList?fetchDefaults={0}&serviceFiltering={1}", QueryString.Value(fetchDefaults), QueryString.Value(serviceFiltering)), deptFilter, cancellationToken.CanBeCanceled ? cancellationToken : token);
        }

        /// <summary>
        /// Calls the long overload with fetchDefaults as default(bool), which is false, and the
        /// caller's token in the cancellationToken slot. serviceFiltering stays false and token
        /// stays default, so the caller's token is chosen whenever it can be cancelled.
        /// </summary>
        public Task<List<Lookup>> GetDepartmentList(DepartmentFilter deptFilter, CancellationToken cancellationToken)
        {
            return this.GetDepartmentList(deptFilter, default(bool), cancellationToken);
        }

        public Task<EmailTemplateDetail> GetEmailTemplateById(string value, CancellationToken cancellationToken)
        {
            return this.Get<EmailTemplateDetail>("api/v1/SSSharedAPI/GetEmailTemplateById?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<GlobalSettings> GetGlobalSettings(CancellationToken cancellationToken)
        {
            return this.Get<GlobalSettings>("api/v1/SSSharedAPI/GetGlobalSettings", cancellationToken);
        }

        /// <summary>
        /// GetGlobalSettings reads a typed GlobalSettings, but this call returns the reply as a raw
        /// string. SaveGlobalSettingsValue also sends settings back as a string.
        /// </summary>
        public Task<string> GetGlobalSettingsValue(CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/SSSharedAPI/GetGlobalSettingsValue", cancellationToken);
        }

        /// <summary>
        /// The list of site types is the posted body. There is no check here, so an empty list is
        /// posted as is.
        /// </summary>
        public Task<List<Lookup>> GetGlobalSite(List<string> siteType, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, List<string>>("api/v1/SSSharedAPI/GetGlobalSite", siteType, cancellationToken);
        }

        public Task<PagedResponse<List<SiteInfo>>> GetGlobalSiteList(GetGlobalSiteListRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<SiteInfo>>, GetGlobalSiteListRequest>("api/v1/SSSharedAPI/GetGlobalSiteList", request, cancellationToken);
        }

        public Task<List<MappingDetails>> GetMappedRolesForUser(string userId, CancellationToken cancellationToken)
        {
            return this.Get<List<MappingDetails>>("api/v1/SSSharedAPI/GetMappedRolesForUser?userId={0}", cancellationToken, QueryString.Value(userId));
        }

        /// <summary>
        /// The reply is read as a single int, not a list.
        /// </summary>
        public Task<int> GetMaxAuthLevelOfUserByWorkFlow(GetMaxAuthLevelOfUserByWorkRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<int, GetMaxAuthLevelOfUserByWorkRequest>("api/v1/SSSharedAPI/GetMaxAuthLevelOfUserByWorkFlow", request, cancellationToken);
        }

        /// <summary>
        /// The reply type is MenuControlRoleMappingDetailRequest, the same type
        /// MapMenuAndControlToRole posts. A mapping read here can therefore be passed to that
        /// method without conversion.
        /// </summary>
        public Task<MenuControlRoleMappingDetailRequest> GetMenuAndControlMappingForRole(AccessRoleRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<MenuControlRoleMappingDetailRequest, AccessRoleRequest>("api/v1/SSSharedAPI/GetMenuAndControlMappingForRole", request, cancellationToken);
        }

        public Task<List<MappingDetails>> GetModuleDetailsByRole(AccessRoleRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<MappingDetails>, AccessRoleRequest>("api/v1/SSSharedAPI/GetModuleDetailsByRole", request, cancellationToken);
        }

        public Task<List<ModuleDetails>> GetModules(ModuleRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ModuleDetails>, ModuleRequest>("api/v1/SSSharedAPI/GetModules", request, cancellationToken);
        }

        /// <summary>
        /// This method has no token parameter and passes CancellationToken.None, so once started
        /// the request cannot be cancelled by the caller. The full namespace on the reply type
        /// fixes which PFFleetSearchResponse is meant.
        /// </summary>
        public Task<EvraTo.Contracts.Custom.Security.PFFleetSearchResponse> GetPostFixtureFleets(PFFleetSearchRequest request)
        {
            return this.PostAsJSon<EvraTo.Contracts.Custom.Security.PFFleetSearchResponse, PFFleetSearchRequest>("api/v1/SSSharedAPI/GetPostFixtureFleets", request, CancellationToken.None);
        }

        /// <summary>
        /// Posts the same AccessRoleRequest type as GetMenuAndControlMappingForRole and
        /// GetModuleDetailsByRole, but reads a single RoleDetails.
        /// </summary>
        public Task<RoleDetails> GetRoleByIdentifier(AccessRoleRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<RoleDetails, AccessRoleRequest>("api/v1/SSSharedAPI/GetRoleByIdentifier", request, cancellationToken);
        }

        public Task<List<RoleDetailResponse>> GetRoleDetails(RoleDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<RoleDetailResponse>, RoleDetailRequest>("api/v1/SSSharedAPI/GetRoleDetails", request, cancellationToken);
        }

        public Task<List<MappingDetails>> GetRoleDetailsByControl(ControlsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<MappingDetails>, ControlsRequest>("api/v1/SSSharedAPI/GetRoleDetailsByControl", request, cancellationToken);
        }

        public Task<List<MappingDetails>> GetRoleDetailsByModule(string selectedModuleIdentifier, CancellationToken cancellationToken)
        {
            return this.Get<List<MappingDetails>>("api/v1/SSSharedAPI/GetRoleDetailsByModule?selectedModuleIdentifier={0}", cancellationToken, QueryString.Value(selectedModuleIdentifier));
        }

        public Task<List<RoleDetails>> GetRoleList(GetRoleListRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<RoleDetails>, GetRoleListRequest>("api/v1/SSSharedAPI/GetRoleList", request, cancellationToken);
        }

        /// <summary>
        /// The parameter named invoiceHeader is what fills the {0} placeholder of this query.
        /// </summary>
        public Task<List<TableAttribute>> GetTableAttributesByName(string invoiceHeader, CancellationToken cancellationToken)
        {
            return this.Get<List<TableAttribute>>("api/v1/SSSharedAPI/GetTableAttributesByName?invoiceHeader={0}", cancellationToken, QueryString.Value(invoiceHeader));
        }

        /// <summary>
        /// Posts the list of strings as the body. GetTableAttributesByName, by contrast, sends a
        /// single name in the query string.
        /// </summary>
        public Task<List<TableAttribute>> GetTableAttributesForTableList(List<string> items, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<TableAttribute>, List<string>>("api/v1/SSSharedAPI/GetTableAttributesForTableList", items, cancellationToken);
        }

        /// <summary>
        /// Neither a token nor CancellationToken.None is passed here. The Get overload used takes
        /// the path and the query value directly, so this call has no cancellation input at all.
        /// </summary>
        public Task<PagedResponse<List<PFFleetVesselDetails>>> GetUnMappedVesselForPFFleet(string fleetId)
        {
            return this.Get<PagedResponse<List<PFFleetVesselDetails>>>("api/v1/SSSharedAPI/GetUnMappedVesselForPFFleet?fleetId={0}", QueryString.Value(fleetId));
        }

        public Task<PagedResponse<List<UserAuditEventLog>>> GetUserAuditLogsPaged(GetUserAuditLogsPagedRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<UserAuditEventLog>>, GetUserAuditLogsPagedRequest>("api/v1/SSSharedAPI/GetUserAuditLogsPaged", request, cancellationToken);
        }

        public Task<VesselLoggedInUserDetail> GetUserDetail(CancellationToken cancellationToken)
        {
            return this.Get<VesselLoggedInUserDetail>("api/v1/SSSharedAPI/GetUserDetail", cancellationToken);
        }

        public Task<UserDetailMain> GetUserDetailById(string usrId, CancellationToken cancellationToken)
        {
            return this.Get<UserDetailMain>("api/v1/SSSharedAPI/GetUserDetailById?usrId={0}", cancellationToken, QueryString.Value(usrId));
        }

        public Task<List<UserDetailResponse>> GetUserDetails(UserDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<UserDetailResponse>, UserDetailRequest>("api/v1/SSSharedAPI/GetUserDetails", request, cancellationToken);
        }

        /// <summary>
        /// userId is typed object and still formatted through QueryString.Value. Compare
        /// GetUserDetailById, which takes a string usrId and returns UserDetailMain.
        /// </summary>
        public Task<UserDetails> GetUserDetailsById(object userId, CancellationToken cancellationToken)
        {
            return this.Get<UserDetails>("api/v1/SSSharedAPI/GetUserDetailsById?userId={0}", cancellationToken, QueryString.Value(userId));
        }

        public Task<PagedResponse<List<UserDetails>>> GetUserDetailsPaged(GetUserDetailsPagedRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<UserDetails>>, GetUserDetailsPagedRequest>("api/v1/SSSharedAPI/GetUserDetailsPaged", request, cancellationToken);
        }

        public Task<List<MenuDetail>> GetUserMenu(CancellationToken cancellationToken)
        {
            return this.Get<List<MenuDetail>>("api/v1/SSSharedAPI/GetUserMenu", cancellationToken);
        }

        public Task<UserSearchResponse> GetUserSearchResponseById(string selectedUserId, CancellationToken cancellationToken)
        {
            return this.Get<UserSearchResponse>("api/v1/SSSharedAPI/GetUserSearchResponseById?selectedUserId={0}", cancellationToken, QueryString.Value(selectedUserId));
        }

        public Task<VesselUserMain> GetVesselUserDetailById(string selectedUserId, CancellationToken cancellationToken)
        {
            return this.Get<VesselUserMain>("api/v1/SSSharedAPI/GetVesselUserDetailById?selectedUserId={0}", cancellationToken, QueryString.Value(selectedUserId));
        }

        /// <summary>
        /// The POST task is not returned directly. It is handed to NotificationService.Follow, and
        /// callers await the task Follow returns, so the string reply reaches them through Follow.
        /// The two Shipsure report methods below wrap their own endpoints the same way.
        /// </summary>
        public Task<string> InitiateReportRequest(ReportLight reportRequest, CancellationToken cancellationToken)
        {
            return NotificationService.Follow(this.PostAsJSon<string, ReportLight>("api/v1/SSSharedAPI/InitiateReportRequest", reportRequest, cancellationToken));
        }

        public Task<string> InitiateShipsureAggregateReportRequest(ReportLight request, CancellationToken cancellationToken)
        {
            return NotificationService.Follow(this.PostAsJSon<string, ReportLight>("api/v1/SSSharedAPI/InitiateShipsureAggregateReportRequest", request, cancellationToken));
        }

        public Task<string> InitiateShipsureMIReportRequest(ReportLight reportRequest, CancellationToken cancellationToken)
        {
            return NotificationService.Follow(this.PostAsJSon<string, ReportLight>("api/v1/SSSharedAPI/InitiateShipsureMIReportRequest", reportRequest, cancellationToken));
        }

        public Task<bool> MapMenuAndControlToRole(MenuControlRoleMappingDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, MenuControlRoleMappingDetailRequest>("api/v1/SSSharedAPI/MapMenuAndControlToRole", request, cancellationToken);
        }

        public Task<bool> MapRolesToUser(MapRolesToUserRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, MapRolesToUserRequest>("api/v1/SSSharedAPI/MapRolesToUser", request, cancellationToken);
        }

        /// <summary>
        /// Uses GET with the user id in the query string and reads a nullable bool, so a null reply
        /// stays distinct from false.
        /// </summary>
        public Task<bool?> ResetUserPassword(string selectedUserId, CancellationToken cancellationToken)
        {
            return this.Get<bool?>("api/v1/SSSharedAPI/ResetUserPassword?selectedUserId={0}", cancellationToken, QueryString.Value(selectedUserId));
        }

        public Task<bool> SaveControl(ControlDetails entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, ControlDetails>("api/v1/SSSharedAPI/SaveControl", entity, cancellationToken);
        }

        /// <summary>
        /// The changed settings travel as a query-string value on a GET, not as a posted body, so
        /// their whole text becomes part of the URL. The reply is an UpdateResponse over bool.
        /// </summary>
        public Task<UpdateResponse<bool>> SaveGlobalSettingsValue(string changedSettings, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/SSSharedAPI/SaveGlobalSettingsValue?changedSettings={0}", cancellationToken, QueryString.Value(changedSettings));
        }

        public Task<bool> SaveModule(ModuleDetails entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, ModuleDetails>("api/v1/SSSharedAPI/SaveModule", entity, cancellationToken);
        }

        /// <summary>
        /// The reply type is object, so callers get an untyped result and must inspect it
        /// themselves.
        /// </summary>
        public Task<object> SaveModulesForRole(MappingDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, MappingDetailsRequest>("api/v1/SSSharedAPI/SaveModulesForRole", request, cancellationToken);
        }

        public Task<bool> SaveRole(RoleDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, RoleDetailsRequest>("api/v1/SSSharedAPI/SaveRole", request, cancellationToken);
        }

        /// <summary>
        /// Uses the same MappingDetailsRequest as SaveModulesForRole, yet this endpoint's reply is
        /// read as a bool, not an object.
        /// </summary>
        public Task<bool> SaveRolesForControl(MappingDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, MappingDetailsRequest>("api/v1/SSSharedAPI/SaveRolesForControl", request, cancellationToken);
        }

        public Task<bool> SaveRolesForModule(SaveRolesForModuleRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, SaveRolesForModuleRequest>("api/v1/SSSharedAPI/SaveRolesForModule", request, cancellationToken);
        }

        /// <summary>
        /// The body parameter is typed object, so any entity compiles and is posted as given; the
        /// reply is a nullable bool. SaveUserDetails, by contrast, posts a typed
        /// SaveUserDetailsRequest and reads an UpdateResponse&lt;UserDetailMain&gt;.
        /// </summary>
        public Task<bool?> SaveUserDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool?, object>("api/v1/SSSharedAPI/SaveUserDetail", entity, cancellationToken);
        }

        public Task<UpdateResponse<UserDetailMain>> SaveUserDetails(SaveUserDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<UserDetailMain>, SaveUserDetailsRequest>("api/v1/SSSharedAPI/SaveUserDetails", request, cancellationToken);
        }

        public Task<PagedResponse<List<UserSearchResponse>>> SearchUsersPaged(SearchUsersPagedRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<UserSearchResponse>>, SearchUsersPagedRequest>("api/v1/SSSharedAPI/SearchUsersPaged", request, cancellationToken);
        }

        /// <summary>
        /// Replies with UpdateResponse&lt;bool&gt;, while UpdateUserPCNNumber and UpdateUserSite
        /// below reply with a bare nullable bool.
        /// </summary>
        public Task<UpdateResponse<bool>> UpdateUserActiveStatus(UpdateUserActiveStatusRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, UpdateUserActiveStatusRequest>("api/v1/SSSharedAPI/UpdateUserActiveStatus", request, cancellationToken);
        }

        public Task<bool?> UpdateUserPCNNumber(UpdateUserPCNNumberRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool?, UpdateUserPCNNumberRequest>("api/v1/SSSharedAPI/UpdateUserPCNNumber", request, cancellationToken);
        }

        public Task<bool?> UpdateUserSite(UpdateUserSiteRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool?, UpdateUserSiteRequest>("api/v1/SSSharedAPI/UpdateUserSite", request, cancellationToken);
        }
    }
}
