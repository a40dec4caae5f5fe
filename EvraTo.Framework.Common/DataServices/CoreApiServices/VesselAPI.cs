/*
 * Gives typed access to four endpoints of the vessel service. Each is a single POST through the
 * inherited helper, with the request object as the body and a typed result. Three of them read
 * lists of vessel or management details. The fourth saves project details and uses the same
 * ProjectDetailsListResponse type for what it sends and what it receives. The constructor binds
 * the base to the address under the VesselAPI config key and requires a token.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Common;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Maintainer;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Company.NodeJs;
using EvraTo.Framework.Common.Model.Marine.Maintainer.Project;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the VesselAPI web API at the address in appSettings["VesselAPI"].
    /// </summary>
    public class VesselAPI : WebApiService, IVesselAPI
    {
        /// <summary>
        /// The address comes from the VesselAPI key at construction, and every call made through
        /// this instance carries the token passed here.
        /// </summary>
        public VesselAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["VesselAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<List<VesManagementDetailResponse>> GetVesManagementDetailByCoyId(VesManagementDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesManagementDetailResponse>, VesManagementDetailRequest>("api/v1/VesselAPI/GetVesManagementDetailByCoyId", request, cancellationToken);
        }

        public Task<List<VesselDetailsResponse>> GetVesselDetails(VesselDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesselDetailsResponse>, VesselDetailsRequest>("api/v1/VesselAPI/GetVesselDetails", request, cancellationToken);
        }

        /// <summary>
        /// The reply element type is VesWelnerenDetailsResponseV2 rather than a name matching the
        /// request, so code reading the result must use that type.
        /// </summary>
        public Task<List<VesWelnerenDetailsResponseV2>> GetVesselManagementDetails(VesselManagementRequestV2 vesselManagementRequestV2, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesWelnerenDetailsResponseV2>, VesselManagementRequestV2>("api/v1/VesselAPI/GetVesselManagementDetails", vesselManagementRequestV2, cancellationToken);
        }

        /// <summary>
        /// Request and response share one type, so a field added to ProjectDetailsListResponse
        /// changes both the outgoing body and the parsed reply.
        /// </summary>
        public Task<ProjectDetailsListResponse> SaveProjectDetails(ProjectDetailsListResponse entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<ProjectDetailsListResponse, ProjectDetailsListResponse>("api/v1/VesselAPI/SaveProjectDetails", entity, cancellationToken);
        }
    }
}
