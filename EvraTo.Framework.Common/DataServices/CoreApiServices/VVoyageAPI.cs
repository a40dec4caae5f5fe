/*
 * Sends two unrelated requests to the voyage service through the inherited POST helper. One is a
 * nationality lookup whose body may be any object and whose reply is a list of NationalityRes. The
 * other saves a digital noon verification batch and gets back only a bool. Neither method awaits
 * or inspects the result; each returns the base task as it is produced.
 */
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the VVoyageAPI web API at the address in appSettings["VVoyageAPI"].
    /// </summary>
    public class VVoyageAPI : WebApiService, IVVoyageAPI
    {
        public VVoyageAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["VVoyageAPI"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// The request is typed object, so the compiler checks nothing about its shape, and
        /// whatever the caller passes is what the base receives as the body.
        /// </summary>
        public Task<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.NationalityRes>> GetNationality(object nationalityReq, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.NationalityRes>, object>("api/v1/VVoyageAPI/GetNationality", nationalityReq, cancellationToken);
        }

        /// <summary>
        /// The reply is a bare bool, so the caller learns only success or failure and gets no
        /// message or saved record back.
        /// </summary>
        public Task<bool> SaveDigitalNoonVerificationBatchDetail(SaveDigitalNoonVerificationBatchDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, SaveDigitalNoonVerificationBatchDetailRequest>("api/v1/VVoyageAPI/SaveDigitalNoonVerificationBatchDetail", request, cancellationToken);
        }
    }
}
