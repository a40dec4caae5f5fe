using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the CrewingWestAPI web API at the address in appSettings["CrewingWestDataserviceAPI"].
    /// </summary>
    public class CrewingWestDataserviceAPI : WebApiService, ICrewingWestDataserviceAPI
    {
        public CrewingWestDataserviceAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["CrewingWestDataserviceAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<object> CheckIfRecordLockedInOptimiser(object lockRequest, CancellationToken cancellationToken = default)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewingWestAPI/CheckIfRecordLockedInOptimiser", lockRequest, cancellationToken);
        }
    }
}
