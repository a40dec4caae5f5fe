using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the CrewAPI web API.
    /// </summary>
    public interface ICrewAPI
    {
        /// <summary>
        /// POST api/v1/CrewAPI/GetCrewMasterDocumentDetail
        /// </summary>
        Task<object> GetCrewMasterDocumentDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewAPI/GetCrewPersonalDetails
        /// </summary>
        Task<object> GetCrewPersonalDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewAPI/GetCrewRankCategoryDetails
        /// </summary>
        Task<object> GetCrewRankCategoryDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewAPI/GetCrewRanks
        /// </summary>
        Task<bool> GetCrewRanks(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewAPI/GetMasterCrewRanks
        /// </summary>
        Task<object> GetMasterCrewRanks(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewAPI/GetTempCrewPersonalDetails
        /// </summary>
        Task<object> GetTempCrewPersonalDetails(object crewRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewAPI/GetUnrestrictedCrewDetails
        /// </summary>
        Task<object> GetUnrestrictedCrewDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewAPI/SaveMSTMainEngines
        /// </summary>
        Task<object> SaveMSTMainEngines(object request, CancellationToken cancellationToken);
    }
}
