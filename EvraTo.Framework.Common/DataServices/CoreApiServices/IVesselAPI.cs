using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Maintainer;
using EvraTo.Framework.Common.Model.Company.NodeJs;
using EvraTo.Framework.Common.Model.Marine.Maintainer.Project;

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
        Task<List<VesManagementDetailResponse>> GetVesManagementDetailByCoyId(VesManagementDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselDetails
        /// </summary>
        Task<List<VesselDetailsResponse>> GetVesselDetails(VesselDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/GetVesselManagementDetails
        /// </summary>
        Task<List<VesWelnerenDetailsResponseV2>> GetVesselManagementDetails(VesselManagementRequestV2 vesselManagementRequestV2, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselAPI/SaveProjectDetails
        /// </summary>
        Task<ProjectDetailsListResponse> SaveProjectDetails(ProjectDetailsListResponse entity, CancellationToken cancellationToken);
    }
}
