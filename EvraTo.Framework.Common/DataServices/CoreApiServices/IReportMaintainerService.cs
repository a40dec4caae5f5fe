using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Reporting;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.ReportMaintainer;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the ReportMaintainerAPI web API.
    /// </summary>
    public interface IReportMaintainerService
    {
        /// <summary>
        /// POST api/v1/ReportMaintainerAPI/ActivateDeactivateReport
        /// </summary>
        Task<bool> ActivateDeactivateReport(ActivateDeactivateReportRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReportMaintainerAPI/AddReportToMyFavouriteList
        /// </summary>
        Task<bool> AddReportToMyFavouriteList(string rptId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReportMaintainerAPI/CheckIfReportExistsInMyFavourites
        /// </summary>
        Task<bool> CheckIfReportExistsInMyFavourites(string rptId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReportMaintainerAPI/GetAvailableExportTypeForReport
        /// </summary>
        Task<List<ReportExportTypeFiles>> GetAvailableExportTypeForReport(GetAvailableExportTypeForReportRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReportMaintainerAPI/GetAvailableModuleForReport
        /// </summary>
        Task<List<Lookup>> GetAvailableModuleForReport(GetAvailableModuleForReportRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReportMaintainerAPI/GetAvailableRoleForReport
        /// </summary>
        Task<List<Lookup>> GetAvailableRoleForReport(GetAvailableRoleForReportRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReportMaintainerAPI/GetMappedExportTypesForReport
        /// </summary>
        Task<List<ReportExportTypeFiles>> GetMappedExportTypesForReport(GetMappedExportTypesForReportRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReportMaintainerAPI/GetMappedModuleForReport
        /// </summary>
        Task<List<Lookup>> GetMappedModuleForReport(GetMappedModuleForReportRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReportMaintainerAPI/GetMappedRoleForReport
        /// </summary>
        Task<List<Lookup>> GetMappedRoleForReport(GetMappedRoleForReportRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReportMaintainerAPI/GetMyFavouriteReportList
        /// </summary>
        Task<ReportGroupLight> GetMyFavouriteReportList(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReportMaintainerAPI/GetParameterDataSource
        /// </summary>
        Task<List<GeneralParameterValueResponse>> GetParameterDataSource(string rrpId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReportMaintainerAPI/GetReportControlList
        /// </summary>
        Task<List<ReportStandardControl>> GetReportControlList(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReportMaintainerAPI/GetReportDetailByOffice
        /// </summary>
        Task<ReportSetupDetail> GetReportDetailByOffice(GetReportDetailByOfficeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReportMaintainerAPI/GetReportDetailsById
        /// </summary>
        Task<ReportDetails> GetReportDetailsById(GetReportDetailsByIdRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReportMaintainerAPI/GetReportExportTypeFiles
        /// </summary>
        Task<List<ReportExportTypeFiles>> GetReportExportTypeFiles(GetReportExportTypeFilesRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReportMaintainerAPI/GetReportExportTypeList
        /// </summary>
        Task<List<Lookup>> GetReportExportTypeList(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReportMaintainerAPI/GetReportFetchImplementation
        /// </summary>
        Task<List<ReportFetchFilterImplementation>> GetReportFetchImplementation(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReportMaintainerAPI/GetReportFilterImplementation
        /// </summary>
        Task<List<ReportFetchFilterImplementation>> GetReportFilterImplementation(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReportMaintainerAPI/GetReportGroupList
        /// </summary>
        Task<List<ReportGroupLight>> GetReportGroupList(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReportMaintainerAPI/GetReportLightByFilename
        /// </summary>
        Task<ReportLight> GetReportLightByFilename(string reportName, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReportMaintainerAPI/GetReportLightById
        /// </summary>
        Task<ReportLight> GetReportLightById(string rptId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReportMaintainerAPI/GetReportList
        /// </summary>
        Task<List<ReportDetails>> GetReportList(ReportSearchRequest reportRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReportMaintainerAPI/GetReportLogs
        /// </summary>
        Task<List<ReportLogDetails>> GetReportLogs(GetReportLogsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReportMaintainerAPI/GetReportParameterDetailsByReportId
        /// </summary>
        Task<List<ReportParameterDetails>> GetReportParameterDetailsByReportId(GetReportParameterDetailsByReportIdRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReportMaintainerAPI/GetReportParameterTypeDetails
        /// </summary>
        Task<List<ReportParameterTypeDetails>> GetReportParameterTypeDetails(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReportMaintainerAPI/GetReportTypeList
        /// </summary>
        Task<List<Lookup>> GetReportTypeList(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReportMaintainerAPI/GetReportsByUserRole
        /// </summary>
        Task<List<ReportGroupLight>> GetReportsByUserRole(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReportMaintainerAPI/MapModuleToReport
        /// </summary>
        Task<bool> MapModuleToReport(MapModuleToReportRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReportMaintainerAPI/MapRolesToReport
        /// </summary>
        Task<bool> MapRolesToReport(MapRolesToReportRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReportMaintainerAPI/RemoveReportFromMyFavouriteList
        /// </summary>
        Task<bool> RemoveReportFromMyFavouriteList(string rptId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReportMaintainerAPI/SaveMultiSelectParameters
        /// </summary>
        Task<string> SaveMultiSelectParameters(SaveMultiSelectParametersRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReportMaintainerAPI/SaveReportDetails
        /// </summary>
        Task<bool> SaveReportDetails(SaveReportDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReportMaintainerAPI/SaveReportExportTypeFiles
        /// </summary>
        Task<bool> SaveReportExportTypeFiles(SaveReportExportTypeFilesRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReportMaintainerAPI/SaveReportGroup
        /// </summary>
        Task<bool> SaveReportGroup(ReportGroup reportGroup, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReportMaintainerAPI/SaveReportParameterDetails
        /// </summary>
        Task<bool?> SaveReportParameterDetails(object reportParameters, CancellationToken cancellationToken);
    }
}
