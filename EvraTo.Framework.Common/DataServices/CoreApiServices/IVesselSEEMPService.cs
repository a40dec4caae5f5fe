using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the VesselSEEMPAPI web API.
    /// </summary>
    public interface IVesselSEEMPService
    {
        /// <summary>
        /// GET api/v1/VesselSEEMPAPI/CheckSeempCommentExists
        /// </summary>
        Task<bool> CheckSeempCommentExists(object sphId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselSEEMPAPI/DeleteSeemp
        /// </summary>
        Task<UpdateResponse<bool>> DeleteSeemp(object sphId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselSEEMPAPI/GetSEEMPControlRights
        /// </summary>
        Task<List<string>> GetSEEMPControlRights(object sphId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselSEEMPAPI/GetSeempAttributeLookup
        /// </summary>
        Task<List<SeempAttributeLookup>> GetSeempAttributeLookup(List<SeempAttrbuteLookupCode> lookupCodes, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselSEEMPAPI/GetSeempAuditLogBySeempId
        /// </summary>
        Task<List<SeempAuditLogDetail>> GetSeempAuditLogBySeempId(string sphId, string vesId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselSEEMPAPI/GetSeempHeaderById
        /// </summary>
        Task<SeempHeaderResponse> GetSeempHeaderById(string sphId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselSEEMPAPI/GetSeempHeaderPreviewsPaged
        /// </summary>
        Task<PagedResponse<List<SeempHeaderResponse>>> GetSeempHeaderPreviewsPaged(CorePagedRequest<SeempHeaderRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselSEEMPAPI/GetSeempVesselMasterComments
        /// </summary>
        Task<List<SeempVesselMasterComment>> GetSeempVesselMasterComments(object sphId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselSEEMPAPI/GetSeempVesselParameters
        /// </summary>
        Task<SeempVesselParameters> GetSeempVesselParameters(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselSEEMPAPI/GetSeempVoyageDetails
        /// </summary>
        Task<List<SEEMPVoyageDetail>> GetSeempVoyageDetails(string sphId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselSEEMPAPI/GetSeempVoyageMissingDetails
        /// </summary>
        Task<SeempVoyageMissingRecord> GetSeempVoyageMissingDetails(string sphId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselSEEMPAPI/GetSeempVoyageSummary
        /// </summary>
        Task<List<VoyageSummarySeemp>> GetSeempVoyageSummary(string sphId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselSEEMPAPI/IsVesselSetupCompleted
        /// </summary>
        Task<bool> IsVesselSetupCompleted(string vesId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselSEEMPAPI/SaveSeempDetails
        /// </summary>
        Task<SeempVoyageMissingRecord> SaveSeempDetails(SeempDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselSEEMPAPI/SaveSeempVesselMasterComments
        /// </summary>
        Task<UpdateResponse<List<SeempVesselMasterComment>>> SaveSeempVesselMasterComments(List<SeempVesselMasterComment> comments, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselSEEMPAPI/SaveSeempVesselParameters
        /// </summary>
        Task<UpdateResponse<SeempVesselParameters>> SaveSeempVesselParameters(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselSEEMPAPI/SaveSeempVoyageMissingDetails
        /// </summary>
        Task<UpdateResponse<SeempVoyageMissingRecord>> SaveSeempVoyageMissingDetails(List<SEEMPVoyageDetail> seempVoyageDetails, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselSEEMPAPI/SaveSeempWithoutVoyageDetails
        /// </summary>
        Task<SeempVoyageMissingRecord> SaveSeempWithoutVoyageDetails(SeempDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselSEEMPAPI/UpdateSeempStatus
        /// </summary>
        Task<UpdateResponse<SeempStatusRequest>> UpdateSeempStatus(SeempStatusRequest request, bool value, CancellationToken cancellationToken);
    }
}
