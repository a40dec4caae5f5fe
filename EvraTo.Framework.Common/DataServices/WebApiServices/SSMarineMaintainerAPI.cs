/*
 * Exposes maintainer endpoints of one web API as typed asynchronous calls, covering CII
 * calculations, CII vessel mappings and linked permit maintainer details. The constructor
 * configures WebApiService with the address from appSettings, a token requirement and the logger.
 * Each method posts its request as JSON through the inherited PostAsJSon helper with the caller's
 * cancellation token and returns that task directly. All four methods use POST, even the ones that
 * only read data.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.EPermitMaintainer;
using EvraTo.Framework.Common.Model.Marine.Maintainer.CIIMaintainer;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Calls the SSMarineMaintainerAPI web API at the address in appSettings["SSMarineMaintainerAPI"].
    /// </summary>
    public class SSMarineMaintainerAPI : WebApiService, ISSMarineMaintainerAPI
    {
        /// <summary>
        /// Built the same way as the other clients, with the address read from appSettings at
        /// construction and a token required.
        /// </summary>
        public SSMarineMaintainerAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["SSMarineMaintainerAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<List<VesselYearlyVesselReferenceCIIResponse>> CalculateAllYearVesselRequiredCII(CalculateAllYearVesselRequiredCIIRequest request, CancellationToken cancellationToken)
        {
            // Sends one request object and gets back a list of yearly reference CII results.
            return this.PostAsJSon<List<VesselYearlyVesselReferenceCIIResponse>, CalculateAllYearVesselRequiredCIIRequest>("api/v1/SSMarineMaintainerAPI/CalculateAllYearVesselRequiredCII", request, cancellationToken);
        }

        public Task<PagedResponse<List<MappedCIIVesselsResponse>>> GetCIIMappedVesselsPaged(MappedCIIVesselsRequest request, CancellationToken cancellationToken)
        {
            // Returns one page wrapped in PagedResponse rather than a full list.
            return this.PostAsJSon<PagedResponse<List<MappedCIIVesselsResponse>>, MappedCIIVesselsRequest>("api/v1/SSMarineMaintainerAPI/GetCIIMappedVesselsPaged", request, cancellationToken);
        }

        public Task<List<LinkedEPermitMaintainerDetailResponse>> GetLinkedEPermitMaintainerDetails(LinkedEPermitMaintainerDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LinkedEPermitMaintainerDetailResponse>, LinkedEPermitMaintainerDetailRequest>("api/v1/SSMarineMaintainerAPI/GetLinkedEPermitMaintainerDetails", request, cancellationToken);
        }

        public Task<UpdateResponse<CorrectionVesselSetupResponse>> SaveCIIMaintainerFactorsByVesId(CorrectionVesselSetupResponse entity, CancellationToken cancellationToken)
        {
            // The same CorrectionVesselSetupResponse type serves both as the body sent and as the
            // payload inside the returned UpdateResponse.
            return this.PostAsJSon<UpdateResponse<CorrectionVesselSetupResponse>, CorrectionVesselSetupResponse>("api/v1/SSMarineMaintainerAPI/SaveCIIMaintainerFactorsByVesId", entity, cancellationToken);
        }
    }
}
