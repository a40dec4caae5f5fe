/*
 * Wraps three POST routes of one vessel web API behind IVesselServiceOMNI. Each method passes its
 * request and cancellation token to the inherited PostAsJSon, using a route relative to the
 * configured base address, and returns that call's task unchanged.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.GlobalSettings;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the VesselServiceOMNI web API at the address in appSettings["VesselServiceOMNI"].
    /// </summary>
    public class VesselServiceOMNI : WebApiService, IVesselServiceOMNI
    {
        /// <summary>
        /// The base address is read from the appSettings key VesselServiceOMNI when the client is
        /// built, and requiresToken is true, so the base is given the supplied token and told it is
        /// required.
        /// </summary>
        public VesselServiceOMNI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["VesselServiceOMNI"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// The request is typed as object, so any shape compiles and only the server decides what
        /// it accepts on this route.
        /// </summary>
        public Task<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.VesselAuxRes>> GetVesselAuxByAuxCodes(object vesselAuxReq, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.VesselAuxRes>, object>("api/v1/VesselServiceOMNI/GetVesselAuxByAuxCodes", vesselAuxReq, cancellationToken);
        }

        public Task<List<VesselOwnerResponse>> GetVesselDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesselOwnerResponse>, object>("api/v1/VesselServiceOMNI/GetVesselDetails", request, cancellationToken);
        }

        public Task<List<VesselResponsibilityResponse>> GetVesselReponsibility2(VesselResponsibilityRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesselResponsibilityResponse>, VesselResponsibilityRequest>("api/v1/VesselServiceOMNI/GetVesselReponsibility2", request, cancellationToken);
        }
    }
}
