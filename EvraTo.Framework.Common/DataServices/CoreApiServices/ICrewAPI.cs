using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.CrewCompliance;
using EvraTo.Framework.Common.Model.Security;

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
        Task<List<CrewMasterDocumentDetailResponse>> GetCrewMasterDocumentDetail(CrewMasterDocumentDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewAPI/GetCrewPersonalDetails
        /// </summary>
        Task<List<CrewPersonalDetailsResponse>> GetCrewPersonalDetails(CrewPersonalDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewAPI/GetCrewRankCategoryDetails
        /// </summary>
        Task<List<CrewRankCategoryResponse>> GetCrewRankCategoryDetails(CrewRankCategoryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewAPI/GetCrewRanks
        /// </summary>
        Task<List<CrewRanksDetailsResponse>> GetCrewRanks(CrewRanksDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewAPI/GetMasterCrewRanks
        /// </summary>
        Task<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.MasterRankRes>> GetMasterCrewRanks(CrewRanksDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewAPI/GetTempCrewPersonalDetails
        /// </summary>
        Task<List<TempCrewPersonalDetailsResponse>> GetTempCrewPersonalDetails(TempCrewPersonalDetailsRequest crewRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewAPI/GetUnrestrictedCrewDetails
        /// </summary>
        Task<UnrestrictedCrewDetailsResponse> GetUnrestrictedCrewDetails(UnrestrictedCrewDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewAPI/SaveMSTMainEngines
        /// </summary>
        Task<CrewMstmainEnginesResponse> SaveMSTMainEngines(object request, CancellationToken cancellationToken);
    }
}
