/*
 * Wraps one endpoint of the hotel defect manager web API: the constructor hands WebApiService the
 * configured address, a token requirement, the token and the logger, and the single delete call
 * posts its request as JSON and returns the resulting task without awaiting it.
 */
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DialogReferences;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Calls the SSHotelDefectManagerAPI web API at the address in appSettings["SSHotelDefectManagerAPI"].
    /// </summary>
    public class SSHotelDefectManagerAPI : WebApiService, ISSHotelDefectManagerAPI
    {
        /// <summary>
        /// AppSettings yields null when the key is absent, and that null is what the base
        /// constructor then receives; requiresToken is named only for readability and still sits in
        /// its positional slot, so token and logger bind normally.
        /// </summary>
        public SSHotelDefectManagerAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["SSHotelDefectManagerAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<UpdateResponse<bool>> DeleteHDMComponent(DeleteHDMComponentRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, DeleteHDMComponentRequest>("api/v1/SSHotelDefectManagerAPI/DeleteHDMComponent", request, cancellationToken);
        }
    }
}
