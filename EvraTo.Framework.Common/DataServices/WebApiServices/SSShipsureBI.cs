using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Calls the SSShipsureBI web API at the address in appSettings["SSShipsureBI"].
    /// </summary>
    public class SSShipsureBI : WebApiService, ISSShipsureBI
    {
        public SSShipsureBI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["SSShipsureBI"], requiresToken: true, token, logger)
        {
        }

        public Task<object> GetBiReportConfigurations(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSShipsureBI/GetBiReportConfigurations", cancellationToken);
        }

        public Task<object> SaveBiReportConfigurations(object bIReportConfigurations, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSShipsureBI/SaveBiReportConfigurations", bIReportConfigurations, cancellationToken);
        }
    }
}
