using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Client of the SSVesselInspectionManagerAPI web API.
    /// </summary>
    public interface ISSVesselInspectionManagerAPI
    {
        /// <summary>
        /// POST api/v1/SSVesselInspectionManagerAPI/GetInspFindingAttachments
        /// </summary>
        Task<List<InspFindingAttachmentResponse>> GetInspFindingAttachments(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSVesselInspectionManagerAPI/GetInspectionRatingHierarchy
        /// </summary>
        Task<List<InspectionRatingDetail>> GetInspectionRatingHierarchy(InspectionReportRatingRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSVesselInspectionManagerAPI/GetInspectionSectionAttachmentHierarchy
        /// </summary>
        Task<List<InspectionRatingDetail>> GetInspectionSectionAttachmentHierarchy(InspectionReportRatingRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSVesselInspectionManagerAPI/GetOutstandingFindings
        /// </summary>
        Task<PagedResponse<List<InspectionFindingResponse>>> GetOutstandingFindings(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSVesselInspectionManagerAPI/IncludeAllPhotographsInReport
        /// </summary>
        Task<UpdateResponse<bool>> IncludeAllPhotographsInReport(IncludeSectionPhotographRequest request, CancellationToken cancellationToken);
    }
}
