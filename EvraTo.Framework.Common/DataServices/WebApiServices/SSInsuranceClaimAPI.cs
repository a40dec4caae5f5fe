/*
 * Client for the insurance claim damage report: one call fetches a report and one saves it, both
 * as JSON POSTs through this.PostAsJSon. The fetch returns InsuranceClaimDamageDetailsResponse and
 * the save takes that same type, so a fetched report can be edited and sent straight back. The
 * constructor only forwards the configured address, the token requirement, the token and the
 * logger to WebApiService.
 */
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.InsuranceClaim;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Calls the SSInsuranceClaimAPI web API at the address in appSettings["SSInsuranceClaimAPI"].
    /// </summary>
    public class SSInsuranceClaimAPI : WebApiService, ISSInsuranceClaimAPI
    {
        /// <summary>
        /// The address is looked up from appSettings each time an instance is built; a missing key
        /// passes null to the base constructor.
        /// </summary>
        public SSInsuranceClaimAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["SSInsuranceClaimAPI"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// Returns the bare report model with no UpdateResponse wrapper, so there is no success
        /// flag on the client type, only the deserialised report.
        /// </summary>
        public Task<InsuranceClaimDamageDetailsResponse> GetInsuranceClaimDamageReport(InsuranceClaimDamageReportRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<InsuranceClaimDamageDetailsResponse, InsuranceClaimDamageReportRequest>("api/v1/SSInsuranceClaimAPI/GetInsuranceClaimDamageReport", request, cancellationToken);
        }

        /// <summary>
        /// The input is the fetch's own response type, and the result wraps that type in
        /// UpdateResponse, so the saved report comes back in the same shape it was sent.
        /// </summary>
        public Task<UpdateResponse<InsuranceClaimDamageDetailsResponse>> SaveInsuranceClaimDamageReport(InsuranceClaimDamageDetailsResponse entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<InsuranceClaimDamageDetailsResponse>, InsuranceClaimDamageDetailsResponse>("api/v1/SSInsuranceClaimAPI/SaveInsuranceClaimDamageReport", entity, cancellationToken);
        }
    }
}
