/*
 * Wraps calls of the AccountServiceOMNI web API for accounting companies, legal entities,
 * departments and auxiliary data. Reads use GET with an id in the query string, or POST with a
 * body when the input is a list or a request object. Saves and deletes are POSTs that return an
 * APIResultResponse. Every method hands back the Task of the base call directly, without awaiting
 * it.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.CrewAttendance;
using EvraTo.Framework.Common.Model.Finance;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the AccountServiceOMNI web API at the address in appSettings["AccountServiceOMNI"].
    /// </summary>
    public class AccountServiceOMNI : WebApiService, IAccountServiceOMNI
    {
        public AccountServiceOMNI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["AccountServiceOMNI"], requiresToken: true, token, logger)
        {
        }

        public Task<APIResultResponse> DeleteLegalEntity(object request, CancellationToken cancellationToken)
        {
            // This delete and the save below take the request as object, so its shape is not
            // checked at compile time.
            return this.PostAsJSon<APIResultResponse, object>("api/v1/AccountServiceOMNI/DeleteLegalEntity", request, cancellationToken);
        }

        public Task<List<AccountingCompanyDetails>> GetAccCompanyDetails(List<string> coyIds, CancellationToken cancellationToken)
        {
            // The company ids go in the body as a list rather than in the URL, so many ids can be
            // sent without growing the URL.
            return this.PostAsJSon<List<AccountingCompanyDetails>, List<string>>("api/v1/AccountServiceOMNI/GetAccCompanyDetails", coyIds, cancellationToken);
        }

        public Task<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.AccountingCompanyAuxListResponse>> GetCoyAuxDetails(string coyId, CancellationToken cancellationToken)
        {
            // The company id fills the {0} placeholder as an extra argument. The return type is
            // spelled with full namespaces but is the same List of
            // AccountingCompanyAuxListResponse.
            return this.Get<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.AccountingCompanyAuxListResponse>>("api/v1/AccountServiceOMNI/GetCoyAuxDetails?coyId={0}", cancellationToken, QueryString.Value(coyId));
        }

        public Task<List<CoyDetailsResponse>> GetCoyDetailsByCoyIds(CoyDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CoyDetailsResponse>, CoyDetailsRequest>("api/v1/AccountServiceOMNI/GetCoyDetailsByCoyIds", request, cancellationToken);
        }

        public Task<List<DepartmentDetailsResponse>> GetDepartmentDetailsByDeptId(DepartmentDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<DepartmentDetailsResponse>, DepartmentDetailsRequest>("api/v1/AccountServiceOMNI/GetDepartmentDetailsByDeptId", request, cancellationToken);
        }

        public Task<List<ChargeBearerEnumResponse>> GetEntityChargeBearerTypeEnum(CancellationToken cancellationToken)
        {
            // Takes no input besides the cancellation token and fetches the charge bearer type
            // list.
            return this.Get<List<ChargeBearerEnumResponse>>("api/v1/AccountServiceOMNI/GetEntityChargeBearerTypeEnum", cancellationToken);
        }

        public Task<List<CoyLegalCompanyDetailsResponseV2>> GetLegalEntitiesDetailsByCoyId(object request, CancellationToken cancellationToken)
        {
            // Fetches legal entity details by posting an untyped request, while
            // GetMappedLegalEntitiesByCoyId below gets the mapped entities for one company id by
            // GET.
            return this.PostAsJSon<List<CoyLegalCompanyDetailsResponseV2>, object>("api/v1/AccountServiceOMNI/GetLegalEntitiesDetailsByCoyId", request, cancellationToken);
        }

        public Task<List<CoyLegalCompanyResponseV2>> GetMappedLegalEntitiesByCoyId(string coyId, CancellationToken cancellationToken)
        {
            return this.Get<List<CoyLegalCompanyResponseV2>>("api/v1/AccountServiceOMNI/GetMappedLegalEntitiesByCoyId?coyId={0}", cancellationToken, QueryString.Value(coyId));
        }

        public Task<List<AuxiliaryResponse>> GetVesselAuxGeneral(object vesselAuxReq, CancellationToken cancellationToken)
        {
            // The vessel auxiliary request is also typed as object, and the result is a list of
            // AuxiliaryResponse.
            return this.PostAsJSon<List<AuxiliaryResponse>, object>("api/v1/AccountServiceOMNI/GetVesselAuxGeneral", vesselAuxReq, cancellationToken);
        }

        public Task<APIResultResponse> SaveMappedLegalEntitiesDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<APIResultResponse, object>("api/v1/AccountServiceOMNI/SaveMappedLegalEntitiesDetails", request, cancellationToken);
        }

        public Task<List<AccountCompanyRes>> getAccountCompany(AccountCompanyDetailsRequest request, CancellationToken cancellationToken)
        {
            // The route and the method name start with a lower-case g, and the path must match the
            // server route as written.
            return this.PostAsJSon<List<AccountCompanyRes>, AccountCompanyDetailsRequest>("api/v1/AccountServiceOMNI/getAccountCompany", request, cancellationToken);
        }
    }
}
