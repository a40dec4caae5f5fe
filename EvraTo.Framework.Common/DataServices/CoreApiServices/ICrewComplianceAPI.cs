using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.CrewCompliance;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the CrewComplianceAPI web API.
    /// </summary>
    public interface ICrewComplianceAPI
    {
        /// <summary>
        /// GET api/v1/CrewComplianceAPI/GetCRWTrainingMatrixComplianceDetails
        /// </summary>
        Task<List<CrewTrainingMatrixComplianceDetailsResponse>> GetCRWTrainingMatrixComplianceDetails(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewComplianceAPI/GetCRWTrainingMatrixItemSubstitutionDetails
        /// </summary>
        Task<List<CrewTrainingMatrixItemSubstitutionDetailsResponse>> GetCRWTrainingMatrixItemSubstitutionDetails(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewComplianceAPI/GetCrewTrainingMatrixItemDetails
        /// </summary>
        Task<List<CrewTrainingMatrixItemDetailsResponse>> GetCrewTrainingMatrixItemDetails(CrewTemplateMatrixItemDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewComplianceAPI/GetCrewTrainingMatrixTemplateDetails
        /// </summary>
        Task<List<CrewTrainingMatrixTemplateDetailsResponse>> GetCrewTrainingMatrixTemplateDetails(CrewTrainingMatrixTemplateRequest templateRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewComplianceAPI/SaveCRWTrainingMatrixItemSubstitutionDetails
        /// </summary>
        Task<bool> SaveCRWTrainingMatrixItemSubstitutionDetails(List<CrewTrainingMatrixItemSubstitutionDetailsResponse> request, CancellationToken cancellationToken);
    }
}
