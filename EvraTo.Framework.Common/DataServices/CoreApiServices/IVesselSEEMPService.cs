using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;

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
        Task<bool> GetSeempAttributeLookup(object lookupCodes, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselSEEMPAPI/GetSeempAuditLogBySeempId
        /// </summary>
        Task<object> GetSeempAuditLogBySeempId(string sphId, string vesId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselSEEMPAPI/GetSeempHeaderById
        /// </summary>
        Task<bool> GetSeempHeaderById(string sphId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselSEEMPAPI/GetSeempHeaderPreviewsPaged
        /// </summary>
        Task<object> GetSeempHeaderPreviewsPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselSEEMPAPI/GetSeempVesselMasterComments
        /// </summary>
        Task<object> GetSeempVesselMasterComments(object sphId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselSEEMPAPI/GetSeempVesselParameters
        /// </summary>
        Task<object> GetSeempVesselParameters(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselSEEMPAPI/GetSeempVoyageDetails
        /// </summary>
        Task<object> GetSeempVoyageDetails(string sphId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselSEEMPAPI/GetSeempVoyageMissingDetails
        /// </summary>
        Task<object> GetSeempVoyageMissingDetails(string sphId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselSEEMPAPI/GetSeempVoyageSummary
        /// </summary>
        Task<object> GetSeempVoyageSummary(string sphId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselSEEMPAPI/IsVesselSetupCompleted
        /// </summary>
        Task<bool> IsVesselSetupCompleted(string vesId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselSEEMPAPI/SaveSeempDetails
        /// </summary>
        Task<object> SaveSeempDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselSEEMPAPI/SaveSeempVesselMasterComments
        /// </summary>
        Task<object> SaveSeempVesselMasterComments(object comments, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselSEEMPAPI/SaveSeempVesselParameters
        /// </summary>
        Task<object> SaveSeempVesselParameters(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselSEEMPAPI/SaveSeempVoyageMissingDetails
        /// </summary>
        Task<object> SaveSeempVoyageMissingDetails(object seempVoyageDetails, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselSEEMPAPI/SaveSeempWithoutVoyageDetails
        /// </summary>
        Task<object> SaveSeempWithoutVoyageDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselSEEMPAPI/UpdateSeempStatus
        /// </summary>
        Task<UpdateResponse<bool>> UpdateSeempStatus(object request, bool value, CancellationToken cancellationToken);
    }
}
