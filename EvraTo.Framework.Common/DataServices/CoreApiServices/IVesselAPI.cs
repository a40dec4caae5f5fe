using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the VesselAPI web API.
    /// </summary>
    public interface IVesselAPI
    {
        /// <summary>
        /// POST api/v1/VesselAPI/GetVesManagementDetailByCoyId
        /// </summary>
        Task<object> GetVesManagementDetailByCoyId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselDetails
        /// </summary>
        Task<object> GetVesselDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselManagementDetails
        /// </summary>
        Task<object> GetVesselManagementDetails(object vesselManagementRequestV2, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveProjectDetails
        /// </summary>
        Task<object> SaveProjectDetails(object entity, CancellationToken cancellationToken);
    }
}
