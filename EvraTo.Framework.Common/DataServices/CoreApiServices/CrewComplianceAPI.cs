/*
 * A client for crew training-matrix compliance. Each method calls a route under
 * api/v1/CrewComplianceAPI, using the address in the CrewComplianceAPI app setting and the
 * required access token. Two reads take no input and use Get. The other calls post a request
 * object or list as the JSON body. Tasks are returned without awaiting.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.CrewCompliance;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the CrewComplianceAPI web API at the address in appSettings["CrewComplianceAPI"].
    /// </summary>
    public class CrewComplianceAPI : WebApiService, ICrewComplianceAPI
    {
        /// <summary>
        /// A missing CrewComplianceAPI key yields null from AppSettings, which reaches the base
        /// unchanged.
        /// </summary>
        public CrewComplianceAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["CrewComplianceAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<List<CrewTrainingMatrixComplianceDetailsResponse>> GetCRWTrainingMatrixComplianceDetails(CancellationToken cancellationToken)
        {
            // This sends no parameters; the route alone decides what is returned.
            return this.Get<List<CrewTrainingMatrixComplianceDetailsResponse>>("api/v1/CrewComplianceAPI/GetCRWTrainingMatrixComplianceDetails", cancellationToken);
        }

        public Task<List<CrewTrainingMatrixItemSubstitutionDetailsResponse>> GetCRWTrainingMatrixItemSubstitutionDetails(CancellationToken cancellationToken)
        {
            // This returns the same substitution type that
            // SaveCRWTrainingMatrixItemSubstitutionDetails accepts, so fetched items can be edited
            // and posted back.
            return this.Get<List<CrewTrainingMatrixItemSubstitutionDetailsResponse>>("api/v1/CrewComplianceAPI/GetCRWTrainingMatrixItemSubstitutionDetails", cancellationToken);
        }

        public Task<List<CrewTrainingMatrixItemDetailsResponse>> GetCrewTrainingMatrixItemDetails(CrewTemplateMatrixItemDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrewTrainingMatrixItemDetailsResponse>, CrewTemplateMatrixItemDetailsRequest>("api/v1/CrewComplianceAPI/GetCrewTrainingMatrixItemDetails", request, cancellationToken);
        }

        public Task<List<CrewTrainingMatrixTemplateDetailsResponse>> GetCrewTrainingMatrixTemplateDetails(CrewTrainingMatrixTemplateRequest templateRequest, CancellationToken cancellationToken)
        {
            // This posts the same request type as ComplianceAPI.GetTemplatesByIds and returns the
            // same response type, but to this service's route.
            return this.PostAsJSon<List<CrewTrainingMatrixTemplateDetailsResponse>, CrewTrainingMatrixTemplateRequest>("api/v1/CrewComplianceAPI/GetCrewTrainingMatrixTemplateDetails", templateRequest, cancellationToken);
        }

        public Task<bool> SaveCRWTrainingMatrixItemSubstitutionDetails(List<CrewTrainingMatrixItemSubstitutionDetailsResponse> request, CancellationToken cancellationToken)
        {
            // The whole list is the body, and the bool result is taken from the server's reply
            // without checks.
            return this.PostAsJSon<bool, List<CrewTrainingMatrixItemSubstitutionDetailsResponse>>("api/v1/CrewComplianceAPI/SaveCRWTrainingMatrixItemSubstitutionDetails", request, cancellationToken);
        }
    }
}
