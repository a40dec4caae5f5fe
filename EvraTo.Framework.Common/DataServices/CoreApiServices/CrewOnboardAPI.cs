/*
 * Wraps the onboard crewing endpoints: lookups, personal and payroll header details, cash
 * transactions, PIN resets and appraisal form upkeep. Writes go through PostAsJSon and most come
 * back wrapped in UpdateResponse. The parameterless lookups and the single-id reads use Get, with
 * any id passed through QueryString.Value into a {0} placeholder. The instance holds nothing
 * beyond what the base constructor receives, so each method stands on its own.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Models.CrewOnboard;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Login;
using EvraTo.Framework.Common.Model.Marine.AppraisalMaintainer;
using EvraTo.Framework.Common.Model.Marine.OnboardCrewing;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the CrewOnboardAPI web API at the address in appSettings["CrewOnboardAPI"].
    /// </summary>
    public class CrewOnboardAPI : WebApiService, ICrewOnboardAPI
    {
        /// <summary>
        /// The setting key matches the class name; a missing key gives null from AppSettings, which
        /// then goes to the base constructor unchanged.
        /// </summary>
        public CrewOnboardAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["CrewOnboardAPI"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// Approval returns UpdateResponse&lt;string&gt;, so the caller gets a string payload
        /// inside the update wrapper rather than the approved header itself.
        /// </summary>
        public Task<UpdateResponse<string>> ApproveOnboardCashAccountHeader(ApproveCashAccountHeaderRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<string>, ApproveCashAccountHeaderRequest>("api/v1/CrewOnboardAPI/ApproveOnboardCashAccountHeader", request, cancellationToken);
        }

        /// <summary>
        /// afmId is typed object and reaches the server only through QueryString.Value in the query
        /// string.
        /// </summary>
        public Task<AppraisalMaintainerFormDetailsResponse> GetAppraisalMaintainerForm(object afmId, CancellationToken cancellationToken)
        {
            return this.Get<AppraisalMaintainerFormDetailsResponse>("api/v1/CrewOnboardAPI/GetAppraisalMaintainerForm?afmId={0}", cancellationToken, QueryString.Value(afmId));
        }

        /// <summary>
        /// One of three parameterless lookups that share the MarineLookup list type; only the route
        /// differs among them.
        /// </summary>
        public Task<List<MarineLookup>> GetCrewGender(CancellationToken cancellationToken)
        {
            return this.Get<List<MarineLookup>>("api/v1/CrewOnboardAPI/GetCrewGender", cancellationToken);
        }

        public Task<List<MarineLookup>> GetCrewMartialStatus(CancellationToken cancellationToken)
        {
            return this.Get<List<MarineLookup>>("api/v1/CrewOnboardAPI/GetCrewMartialStatus", cancellationToken);
        }

        /// <summary>
        /// Same result type as the gender and marital status lookups, so callers can bind all three
        /// the same way.
        /// </summary>
        public Task<List<MarineLookup>> GetNationalities(CancellationToken cancellationToken)
        {
            return this.Get<List<MarineLookup>>("api/v1/CrewOnboardAPI/GetNationalities", cancellationToken);
        }

        /// <summary>
        /// Although the result is a lookup list, the filter travels as a POST body in
        /// OBCrewDocumentTypeRequest rather than in the query string.
        /// </summary>
        public Task<List<OBCrewDocumentTypeLookup>> GetOBCrewDocumentType(OBCrewDocumentTypeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<OBCrewDocumentTypeLookup>, OBCrewDocumentTypeRequest>("api/v1/CrewOnboardAPI/GetOBCrewDocumentType", request, cancellationToken);
        }

        /// <summary>
        /// crewId is typed object and is passed to QueryString.Value for the {0} placeholder.
        /// </summary>
        public Task<OnboardCrewPersonalDetails> GetOnboardCrewPersonalDetails(object crewId, CancellationToken cancellationToken)
        {
            return this.Get<OnboardCrewPersonalDetails>("api/v1/CrewOnboardAPI/GetOnboardCrewPersonalDetails?crewId={0}", cancellationToken, QueryString.Value(crewId));
        }

        /// <summary>
        /// The header request goes as the body, and the answer is a single OBCrewVesselSummary
        /// rather than a list.
        /// </summary>
        public Task<OBCrewVesselSummary> GetOnboardPayrollHeaderDetails(OnboardHeaderDetailsRequest headerDetailsRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<OBCrewVesselSummary, OnboardHeaderDetailsRequest>("api/v1/CrewOnboardAPI/GetOnboardPayrollHeaderDetails", headerDetailsRequest, cancellationToken);
        }

        /// <summary>
        /// The payment and receipt saves take and return the same OBTransaction type and differ
        /// only in route, so the method chosen alone decides which endpoint a transaction is sent
        /// to.
        /// </summary>
        public Task<UpdateResponse<OBTransaction>> OBSavePaymentTransaction(OBTransaction entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<OBTransaction>, OBTransaction>("api/v1/CrewOnboardAPI/OBSavePaymentTransaction", entity, cancellationToken);
        }

        /// <summary>
        /// Returns the saved transaction inside UpdateResponse, just as the payment save does.
        /// </summary>
        public Task<UpdateResponse<OBTransaction>> OBSaveReceiptTransaction(OBTransaction entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<OBTransaction>, OBTransaction>("api/v1/CrewOnboardAPI/OBSaveReceiptTransaction", entity, cancellationToken);
        }

        /// <summary>
        /// The PIN reset request is the body, and the result is wrapped in UpdateResponse like the
        /// other writes here.
        /// </summary>
        public Task<UpdateResponse<ResetUserPinResponse>> ResetUserPin(ResetUserPinRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<ResetUserPinResponse>, ResetUserPinRequest>("api/v1/CrewOnboardAPI/ResetUserPin", request, cancellationToken);
        }

        public Task<UpdateResponse<AppraisalMaintainerFormDetailsResponse>> UpdateAppraisalFormMaintainer(AppraisalMaintainerFormDetailsResponse entity, CancellationToken cancellationToken)
        {
            // AppraisalMaintainerFormDetailsResponse is both the body type and, inside
            // UpdateResponse, the result type, which is also what GetAppraisalMaintainerForm
            // returns.
            return this.PostAsJSon<UpdateResponse<AppraisalMaintainerFormDetailsResponse>, AppraisalMaintainerFormDetailsResponse>("api/v1/CrewOnboardAPI/UpdateAppraisalFormMaintainer", entity, cancellationToken);
        }
    }
}
