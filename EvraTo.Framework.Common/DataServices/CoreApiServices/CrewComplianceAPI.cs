using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the CrewComplianceAPI web API at the address in appSettings["CrewComplianceAPI"].
    /// </summary>
    public class CrewComplianceAPI : WebApiService, ICrewComplianceAPI
    {
        public CrewComplianceAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["CrewComplianceAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<object> GetCRWTrainingMatrixComplianceDetails(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewComplianceAPI/GetCRWTrainingMatrixComplianceDetails", cancellationToken);
        }

        public Task<object> GetCRWTrainingMatrixItemSubstitutionDetails(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewComplianceAPI/GetCRWTrainingMatrixItemSubstitutionDetails", cancellationToken);
        }

        public Task<object> GetCrewTrainingMatrixItemDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewComplianceAPI/GetCrewTrainingMatrixItemDetails", request, cancellationToken);
        }

        public Task<object> GetCrewTrainingMatrixTemplateDetails(object templateRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewComplianceAPI/GetCrewTrainingMatrixTemplateDetails", templateRequest, cancellationToken);
        }

        public Task<bool> SaveCRWTrainingMatrixItemSubstitutionDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/CrewComplianceAPI/SaveCRWTrainingMatrixItemSubstitutionDetails", request, cancellationToken);
        }
    }
}
