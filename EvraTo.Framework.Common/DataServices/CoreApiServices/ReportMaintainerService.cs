/*
 * Wraps ReportMaintainerAPI endpoints as one-line async calls, so callers can read and change
 * report definitions, their role, module and export-type mappings, parameters, groups, logs and
 * the current user's favourites without building HTTP requests. The constructor hands the
 * configured base address, the access token and the logger to WebApiService. Each method then uses
 * either Get, with values paired to the numbered placeholders of a relative route, or PostAsJSon,
 * with a request object as the JSON body. The class declares no fields, and each method returns
 * the base class task as is, with no await of its own.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Reporting;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.ReportMaintainer;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the ReportMaintainerAPI web API at the address in appSettings["ReportMaintainerService"].
    /// </summary>
    public class ReportMaintainerService : WebApiService, IReportMaintainerService
    {
        /// <summary>
        /// The base address is read from appSettings when the instance is built. If the key is
        /// absent, AppSettings yields null, and that null goes to the base constructor unchanged.
        /// requiresToken is passed as true together with the injected AccessToken.
        /// </summary>
        public ReportMaintainerService(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["ReportMaintainerService"], requiresToken: true, token, logger)
        {
        }

        public Task<bool> ActivateDeactivateReport(ActivateDeactivateReportRequest request, CancellationToken cancellationToken)
        {
            // One endpoint serves both switching a report on and switching it off, so the
            // direction has to travel inside the request. The reply is read as a bool.
            return this.PostAsJSon<bool, ActivateDeactivateReportRequest>("api/v1/ReportMaintainerAPI/ActivateDeactivateReport", request, cancellationToken);
        }

        public Task<bool> AddReportToMyFavouriteList(string rptId, CancellationToken cancellationToken)
        {
            // Sent as a Get whose only query value is rptId in {0}, and no user id is passed in
            // the route. CheckIfReportExistsInMyFavourites and RemoveReportFromMyFavouriteList use
            // the same shape and the same bool reply.
            return this.Get<bool>("api/v1/ReportMaintainerAPI/AddReportToMyFavouriteList?rptId={0}", cancellationToken, QueryString.Value(rptId));
        }

        public Task<bool> CheckIfReportExistsInMyFavourites(string rptId, CancellationToken cancellationToken)
        {
            // Lets a caller learn, for one rptId, whether Add or Remove matches the current
            // favourites state before calling either.
            return this.Get<bool>("api/v1/ReportMaintainerAPI/CheckIfReportExistsInMyFavourites?rptId={0}", cancellationToken, QueryString.Value(rptId));
        }

        public Task<List<ReportExportTypeFiles>> GetAvailableExportTypeForReport(GetAvailableExportTypeForReportRequest request, CancellationToken cancellationToken)
        {
            // Available and Mapped calls come in pairs for export types, modules and roles. Each
            // pair returns the same element type: ReportExportTypeFiles here, and Lookup for
            // modules and roles. That lets the two lists be compared item by item.
            return this.PostAsJSon<List<ReportExportTypeFiles>, GetAvailableExportTypeForReportRequest>("api/v1/ReportMaintainerAPI/GetAvailableExportTypeForReport", request, cancellationToken);
        }

        public Task<List<Lookup>> GetAvailableModuleForReport(GetAvailableModuleForReportRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, GetAvailableModuleForReportRequest>("api/v1/ReportMaintainerAPI/GetAvailableModuleForReport", request, cancellationToken);
        }

        public Task<List<Lookup>> GetAvailableRoleForReport(GetAvailableRoleForReportRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, GetAvailableRoleForReportRequest>("api/v1/ReportMaintainerAPI/GetAvailableRoleForReport", request, cancellationToken);
        }

        public Task<List<ReportExportTypeFiles>> GetMappedExportTypesForReport(GetMappedExportTypesForReportRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ReportExportTypeFiles>, GetMappedExportTypesForReportRequest>("api/v1/ReportMaintainerAPI/GetMappedExportTypesForReport", request, cancellationToken);
        }

        public Task<List<Lookup>> GetMappedModuleForReport(GetMappedModuleForReportRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, GetMappedModuleForReportRequest>("api/v1/ReportMaintainerAPI/GetMappedModuleForReport", request, cancellationToken);
        }

        public Task<List<Lookup>> GetMappedRoleForReport(GetMappedRoleForReportRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, GetMappedRoleForReportRequest>("api/v1/ReportMaintainerAPI/GetMappedRoleForReport", request, cancellationToken);
        }

        public Task<ReportGroupLight> GetMyFavouriteReportList(CancellationToken cancellationToken)
        {
            // Returns a single ReportGroupLight, while GetReportGroupList and GetReportsByUserRole
            // return lists of that type. The favourites reply should not be handled as a list.
            return this.Get<ReportGroupLight>("api/v1/ReportMaintainerAPI/GetMyFavouriteReportList", cancellationToken);
        }

        public Task<List<GeneralParameterValueResponse>> GetParameterDataSource(string rrpId, CancellationToken cancellationToken)
        {
            // The query key here is rrpId, not the rptId used by the favourites calls. The key is
            // literal route text, so it must match the server whatever the argument is named.
            return this.Get<List<GeneralParameterValueResponse>>("api/v1/ReportMaintainerAPI/GetParameterDataSource?rrpId={0}", cancellationToken, QueryString.Value(rrpId));
        }

        public Task<List<ReportStandardControl>> GetReportControlList(CancellationToken cancellationToken)
        {
            return this.Get<List<ReportStandardControl>>("api/v1/ReportMaintainerAPI/GetReportControlList", cancellationToken);
        }

        public Task<ReportSetupDetail> GetReportDetailByOffice(GetReportDetailByOfficeRequest request, CancellationToken cancellationToken)
        {
            // Returns a ReportSetupDetail, a different type from the ReportDetails that
            // GetReportDetailsById returns.
            return this.PostAsJSon<ReportSetupDetail, GetReportDetailByOfficeRequest>("api/v1/ReportMaintainerAPI/GetReportDetailByOffice", request, cancellationToken);
        }

        public Task<ReportDetails> GetReportDetailsById(GetReportDetailsByIdRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<ReportDetails, GetReportDetailsByIdRequest>("api/v1/ReportMaintainerAPI/GetReportDetailsById", request, cancellationToken);
        }

        public Task<List<ReportExportTypeFiles>> GetReportExportTypeFiles(GetReportExportTypeFilesRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ReportExportTypeFiles>, GetReportExportTypeFilesRequest>("api/v1/ReportMaintainerAPI/GetReportExportTypeFiles", request, cancellationToken);
        }

        public Task<List<Lookup>> GetReportExportTypeList(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/ReportMaintainerAPI/GetReportExportTypeList", cancellationToken);
        }

        public Task<List<ReportFetchFilterImplementation>> GetReportFetchImplementation(CancellationToken cancellationToken)
        {
            // Fetch and filter implementations come from separate routes but share
            // ReportFetchFilterImplementation as their element type.
            return this.Get<List<ReportFetchFilterImplementation>>("api/v1/ReportMaintainerAPI/GetReportFetchImplementation", cancellationToken);
        }

        public Task<List<ReportFetchFilterImplementation>> GetReportFilterImplementation(CancellationToken cancellationToken)
        {
            return this.Get<List<ReportFetchFilterImplementation>>("api/v1/ReportMaintainerAPI/GetReportFilterImplementation", cancellationToken);
        }

        public Task<List<ReportGroupLight>> GetReportGroupList(CancellationToken cancellationToken)
        {
            return this.Get<List<ReportGroupLight>>("api/v1/ReportMaintainerAPI/GetReportGroupList", cancellationToken);
        }

        public Task<ReportLight> GetReportLightByFilename(string reportName, CancellationToken cancellationToken)
        {
            // Looks a report up by file name instead of by id, with reportName filling {0}. The
            // same ReportLight type comes back as from GetReportLightById.
            return this.Get<ReportLight>("api/v1/ReportMaintainerAPI/GetReportLightByFilename?reportName={0}", cancellationToken, QueryString.Value(reportName));
        }

        public Task<ReportLight> GetReportLightById(string rptId, CancellationToken cancellationToken)
        {
            return this.Get<ReportLight>("api/v1/ReportMaintainerAPI/GetReportLightById?rptId={0}", cancellationToken, QueryString.Value(rptId));
        }

        public Task<List<ReportDetails>> GetReportList(ReportSearchRequest reportRequest, CancellationToken cancellationToken)
        {
            // Posts the search criteria and returns full ReportDetails for each match, the same
            // type that GetReportDetailsById returns for one report.
            return this.PostAsJSon<List<ReportDetails>, ReportSearchRequest>("api/v1/ReportMaintainerAPI/GetReportList", reportRequest, cancellationToken);
        }

        public Task<List<ReportLogDetails>> GetReportLogs(GetReportLogsRequest request, CancellationToken cancellationToken)
        {
            // Log entries come back as a plain list, with no paging wrapper, for whatever the
            // request selects.
            return this.PostAsJSon<List<ReportLogDetails>, GetReportLogsRequest>("api/v1/ReportMaintainerAPI/GetReportLogs", request, cancellationToken);
        }

        public Task<List<ReportParameterDetails>> GetReportParameterDetailsByReportId(GetReportParameterDetailsByReportIdRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ReportParameterDetails>, GetReportParameterDetailsByReportIdRequest>("api/v1/ReportMaintainerAPI/GetReportParameterDetailsByReportId", request, cancellationToken);
        }

        public Task<List<ReportParameterTypeDetails>> GetReportParameterTypeDetails(CancellationToken cancellationToken)
        {
            return this.Get<List<ReportParameterTypeDetails>>("api/v1/ReportMaintainerAPI/GetReportParameterTypeDetails", cancellationToken);
        }

        public Task<List<Lookup>> GetReportTypeList(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/ReportMaintainerAPI/GetReportTypeList", cancellationToken);
        }

        public Task<List<ReportGroupLight>> GetReportsByUserRole(CancellationToken cancellationToken)
        {
            // Takes no role argument, and nothing in the route narrows the result, so this client
            // does no role filtering itself.
            return this.Get<List<ReportGroupLight>>("api/v1/ReportMaintainerAPI/GetReportsByUserRole", cancellationToken);
        }

        public Task<bool> MapModuleToReport(MapModuleToReportRequest request, CancellationToken cancellationToken)
        {
            // The module and role mapping calls both post their request object and report success
            // as a bool.
            return this.PostAsJSon<bool, MapModuleToReportRequest>("api/v1/ReportMaintainerAPI/MapModuleToReport", request, cancellationToken);
        }

        public Task<bool> MapRolesToReport(MapRolesToReportRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, MapRolesToReportRequest>("api/v1/ReportMaintainerAPI/MapRolesToReport", request, cancellationToken);
        }

        public Task<bool> RemoveReportFromMyFavouriteList(string rptId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/ReportMaintainerAPI/RemoveReportFromMyFavouriteList?rptId={0}", cancellationToken, QueryString.Value(rptId));
        }

        public Task<string> SaveMultiSelectParameters(SaveMultiSelectParametersRequest request, CancellationToken cancellationToken)
        {
            // The other Save calls reply with bool, but this one reads a string from the reply.
            return this.PostAsJSon<string, SaveMultiSelectParametersRequest>("api/v1/ReportMaintainerAPI/SaveMultiSelectParameters", request, cancellationToken);
        }

        public Task<bool> SaveReportDetails(SaveReportDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, SaveReportDetailsRequest>("api/v1/ReportMaintainerAPI/SaveReportDetails", request, cancellationToken);
        }

        public Task<bool> SaveReportExportTypeFiles(SaveReportExportTypeFilesRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, SaveReportExportTypeFilesRequest>("api/v1/ReportMaintainerAPI/SaveReportExportTypeFiles", request, cancellationToken);
        }

        public Task<bool> SaveReportGroup(ReportGroup reportGroup, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, ReportGroup>("api/v1/ReportMaintainerAPI/SaveReportGroup", reportGroup, cancellationToken);
        }

        public Task<bool?> SaveReportParameterDetails(object reportParameters, CancellationToken cancellationToken)
        {
            // The parameter set is typed as object, so the compiler does not check its shape, and
            // whatever is passed becomes the JSON body. The reply is bool?, the only nullable bool
            // result in this class, so callers must handle null as well as true and false.
            return this.PostAsJSon<bool?, object>("api/v1/ReportMaintainerAPI/SaveReportParameterDetails", reportParameters, cancellationToken);
        }
    }
}
