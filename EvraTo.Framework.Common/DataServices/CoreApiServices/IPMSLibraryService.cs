using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;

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
        Task<object> AddEditGenericComponent(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PMSLibraryAPI/GetGenericJobDetail
        /// </summary>
        Task<object> GetGenericJobDetail(string linkJobId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PMSLibraryAPI/GetGenericJobDetailsByJobId
        /// </summary>
        Task<object> GetGenericJobDetailsByJobId(string jobId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PMSLibraryAPI/GetGenericSysAreaComponentTree
        /// </summary>
        Task<object> GetGenericSysAreaComponentTree(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PMSLibraryAPI/GetGenericSystemAreaTree
        /// </summary>
        Task<object> GetGenericSystemAreaTree(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PMSLibraryAPI/GetMappedGenericJobForReportForm
        /// </summary>
        Task<object> GetMappedGenericJobForReportForm(string pjlId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PMSLibraryAPI/GetMappedSystemAreaForReportForm
        /// </summary>
        Task<List<string>> GetMappedSystemAreaForReportForm(string formId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PMSLibraryAPI/GetVesselMappingDetialsList
        /// </summary>
        Task<object> GetVesselMappingDetialsList(PagedRequest pageRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PMSLibraryAPI/InitiateCopyToVesselJob
        /// </summary>
        Task<List<string>> InitiateCopyToVesselJob(object jobId, object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PMSLibraryAPI/SaveGenericJobDetails
        /// </summary>
        Task<object> SaveGenericJobDetails(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PMSLibraryAPI/SaveGenericSpareDetail
        /// </summary>
        Task<object> SaveGenericSpareDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PMSLibraryAPI/SearchGenericComponents
        /// </summary>
        Task<object> SearchGenericComponents(object searchRequest, PagedRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PMSLibraryAPI/SearchGenericJobs
        /// </summary>
        Task<object> SearchGenericJobs(object searchRequest, PagedRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PMSLibraryAPI/SearchGenericSpares
        /// </summary>
        Task<object> SearchGenericSpares(object searchRequest, PagedRequest request, CancellationToken cancellationToken);
    }
}
