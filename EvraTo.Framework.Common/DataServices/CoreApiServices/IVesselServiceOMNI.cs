using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.GlobalSettings;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the VesselServiceOMNI web API.
    /// </summary>
    public interface IVesselServiceOMNI
    {
        /// <summary>
        /// POST api/v1/VesselServiceOMNI/GetVesselAuxByAuxCodes
        /// </summary>
        Task<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.VesselAuxRes>> GetVesselAuxByAuxCodes(object vesselAuxReq, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselServiceOMNI/GetVesselDetails
        /// </summary>
        Task<List<VesselOwnerResponse>> GetVesselDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselServiceOMNI/GetVesselReponsibility2
        /// </summary>
        Task<List<VesselResponsibilityResponse>> GetVesselReponsibility2(VesselResponsibilityRequest request, CancellationToken cancellationToken);
    }
}
