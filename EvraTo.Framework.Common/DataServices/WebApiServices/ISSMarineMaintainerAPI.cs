using System.Threading;
using System.Threading.Tasks;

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
        Task<object> CalculateAllYearVesselRequiredCII(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineMaintainerAPI/GetCIIMappedVesselsPaged
        /// </summary>
        Task<object> GetCIIMappedVesselsPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineMaintainerAPI/GetLinkedEPermitMaintainerDetails
        /// </summary>
        Task<object> GetLinkedEPermitMaintainerDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineMaintainerAPI/SaveCIIMaintainerFactorsByVesId
        /// </summary>
        Task<object> SaveCIIMaintainerFactorsByVesId(object entity, CancellationToken cancellationToken);
    }
}
