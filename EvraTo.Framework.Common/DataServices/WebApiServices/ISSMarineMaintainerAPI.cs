using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Marine.EPermitMaintainer;
using EvraTo.Framework.Common.Model.Marine.Maintainer.CIIMaintainer;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Client of the SSMarineMaintainerAPI web API.
    /// </summary>
    public interface ISSMarineMaintainerAPI
    {
        /// <summary>
        /// POST api/v1/SSMarineMaintainerAPI/CalculateAllYearVesselRequiredCII
        /// </summary>
        Task<List<VesselYearlyVesselReferenceCIIResponse>> CalculateAllYearVesselRequiredCII(CalculateAllYearVesselRequiredCIIRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineMaintainerAPI/GetCIIMappedVesselsPaged
        /// </summary>
        Task<PagedResponse<List<MappedCIIVesselsResponse>>> GetCIIMappedVesselsPaged(MappedCIIVesselsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineMaintainerAPI/GetLinkedEPermitMaintainerDetails
        /// </summary>
        Task<List<LinkedEPermitMaintainerDetailResponse>> GetLinkedEPermitMaintainerDetails(LinkedEPermitMaintainerDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineMaintainerAPI/SaveCIIMaintainerFactorsByVesId
        /// </summary>
        Task<UpdateResponse<CorrectionVesselSetupResponse>> SaveCIIMaintainerFactorsByVesId(CorrectionVesselSetupResponse entity, CancellationToken cancellationToken);
    }
}
