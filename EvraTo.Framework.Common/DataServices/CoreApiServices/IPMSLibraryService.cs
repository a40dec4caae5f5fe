using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.ComponentMaintainer;
using EvraTo.Contracts.Custom.PMSLibrary;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.SpareMaintainer;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PMSLibrary;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the PMSLibraryAPI web API.
    /// </summary>
    public interface IPMSLibraryService
    {
        /// <summary>
        /// POST api/v1/PMSLibraryAPI/AddEditGenericComponent
        /// </summary>
        Task<UpdateResponse<GenericComponentDetail>> AddEditGenericComponent(GenericComponentDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PMSLibraryAPI/GetDocManLinkedPMSLibraryComponentsDetail
        /// </summary>
        Task<List<DocManLinkedPMSLibraryComponentDetailResponse>> GetDocManLinkedPMSLibraryComponentsDetail(string dmfId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PMSLibraryAPI/GetDocManLinkedPMSLibraryJobsDetail
        /// </summary>
        Task<List<DocManLinkedPMSLibraryJobDetailResponse>> GetDocManLinkedPMSLibraryJobsDetail(string dmfId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PMSLibraryAPI/GetGenericJobDetail
        /// </summary>
        Task<GenericSearchJobResponse> GetGenericJobDetail(string linkJobId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PMSLibraryAPI/GetGenericJobDetailsByJobId
        /// </summary>
        Task<GenericJobDetail> GetGenericJobDetailsByJobId(string jobId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PMSLibraryAPI/GetGenericSysAreaComponentTree
        /// </summary>
        Task<List<ComponentCategoryTreeResponse>> GetGenericSysAreaComponentTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PMSLibraryAPI/GetGenericSystemAreaTree
        /// </summary>
        Task<List<ComponentCategoryTreeResponse>> GetGenericSystemAreaTree(ComponentCategoryTreeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PMSLibraryAPI/GetMappedGenericJobForReportForm
        /// </summary>
        Task<List<GenericMaintenanceJobDetail>> GetMappedGenericJobForReportForm(string pjlId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PMSLibraryAPI/GetMappedSystemAreaForReportForm
        /// </summary>
        Task<List<string>> GetMappedSystemAreaForReportForm(string formId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PMSLibraryAPI/GetVesselMappingDetialsList
        /// </summary>
        Task<PagedResponse<List<EvraTo.Contracts.Custom.PMSLibrary.MappingVesselDetails>>> GetVesselMappingDetialsList(PagedRequest pageRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PMSLibraryAPI/InitiateCopyToVesselJob
        /// </summary>
        Task<List<string>> InitiateCopyToVesselJob(string jobId, List<CopyToVesselRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PMSLibraryAPI/SaveGenericJobDetails
        /// </summary>
        Task<UpdateResponse<GenericJobDetail>> SaveGenericJobDetails(GenericJobDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PMSLibraryAPI/SaveGenericSpareDetail
        /// </summary>
        Task<UpdateResponse<GenericSpareDetails>> SaveGenericSpareDetail(GenericSpareDetails entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PMSLibraryAPI/SearchGenericComponents
        /// </summary>
        Task<PagedResponse<List<GenericComponentSearchResponse>>> SearchGenericComponents(GenericComponentSearchRequest searchRequest, PagedRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PMSLibraryAPI/SearchGenericJobs
        /// </summary>
        Task<PagedResponse<List<GenericSearchJobResponse>>> SearchGenericJobs(GenericSearchJobRequest searchRequest, PagedRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PMSLibraryAPI/SearchGenericSpares
        /// </summary>
        Task<PagedResponse<List<GenericSpareSearchResponse>>> SearchGenericSpares(GenericSpareSearchRequest searchRequest, PagedRequest request, CancellationToken cancellationToken);
    }
}
