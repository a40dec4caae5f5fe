using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the DrydockAPI web API at the address in appSettings["DrydockServiceAPI"].
    /// </summary>
    public class DrydockServiceAPI : WebApiService, IDrydockServiceAPI
    {
        public DrydockServiceAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["DrydockServiceAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<object> GetDefectDetailsForDrydock(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/DrydockAPI/GetDefectDetailsForDrydock", request, cancellationToken);
        }

        public Task<object> GetDrydockDetailById(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/DrydockAPI/GetDrydockDetailById", request, cancellationToken);
        }

        public Task<object> GetExpectedOrderDeliveriesForDrydock(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/DrydockAPI/GetExpectedOrderDeliveriesForDrydock", request, cancellationToken);
        }

        public Task<object> GetLatestDrydockOnVessel(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/DrydockAPI/GetLatestDrydockOnVessel", request, cancellationToken);
        }

        public Task<object> GetLinkedDryDockDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/DrydockAPI/GetLinkedDryDockDetails", request, cancellationToken);
        }

        public Task<object> SaveDrydockVarianceDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/DrydockAPI/SaveDrydockVarianceDetail", entity, cancellationToken);
        }
    }
}
