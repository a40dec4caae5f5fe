using System.Threading;
using System.Threading.Tasks;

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
        Task<object> GetCRWTrainingMatrixComplianceDetails(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewComplianceAPI/GetCRWTrainingMatrixItemSubstitutionDetails
        /// </summary>
        Task<object> GetCRWTrainingMatrixItemSubstitutionDetails(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewComplianceAPI/GetCrewTrainingMatrixItemDetails
        /// </summary>
        Task<object> GetCrewTrainingMatrixItemDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewComplianceAPI/GetCrewTrainingMatrixTemplateDetails
        /// </summary>
        Task<object> GetCrewTrainingMatrixTemplateDetails(object templateRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewComplianceAPI/SaveCRWTrainingMatrixItemSubstitutionDetails
        /// </summary>
        Task<bool> SaveCRWTrainingMatrixItemSubstitutionDetails(object request, CancellationToken cancellationToken);
    }
}
