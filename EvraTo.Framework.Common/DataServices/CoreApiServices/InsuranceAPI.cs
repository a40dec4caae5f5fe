/*
 * Typed client for one insurance endpoint. The constructor binds it to the address under the
 * appSettings key InsuranceAPI with a required token, and GetInsuranceAuxByCoy posts an untyped
 * request to api/v1/InsuranceAPI/GetInsuranceAuxByCoy, returning a list of InsuranceCodeRes.
 */
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the InsuranceAPI web API at the address in appSettings["InsuranceAPI"].
    /// </summary>
    public class InsuranceAPI : WebApiService, IInsuranceAPI
    {
        public InsuranceAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["InsuranceAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.InsuranceCodeRes>> GetInsuranceAuxByCoy(object insuranceCodeReq, CancellationToken cancellationToken)
        {
            // Because the request is typed object, its shape is not checked at compile time, and
            // the task is returned without awaiting.
            return this.PostAsJSon<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.InsuranceCodeRes>, object>("api/v1/InsuranceAPI/GetInsuranceAuxByCoy", insuranceCodeReq, cancellationToken);
        }
    }
}
