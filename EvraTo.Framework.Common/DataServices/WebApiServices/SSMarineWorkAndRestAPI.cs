using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Calls the SSMarineWorkAndRestAPI web API at the address in appSettings["SSMarineWorkAndRestAPI"].
    /// </summary>
    public class SSMarineWorkAndRestAPI : WebApiService, ISSMarineWorkAndRestAPI
    {
        public SSMarineWorkAndRestAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["SSMarineWorkAndRestAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<object> GetDrillHoursBetweenDateRange(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineWorkAndRestAPI/GetDrillHoursBetweenDateRange", request, cancellationToken);
        }

        public Task<object> GetDrillsBetweenDates(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineWorkAndRestAPI/GetDrillsBetweenDates", request, cancellationToken);
        }

        public Task<object> GetIllnessReports(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineWorkAndRestAPI/GetIllnessReports", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveImportDrill(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/SSMarineWorkAndRestAPI/SaveImportDrill", request, cancellationToken);
        }

        public Task<object> SaveMedicalLeave(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSMarineWorkAndRestAPI/SaveMedicalLeave", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveRemovedDrillHoursWithReason(object requests, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/SSMarineWorkAndRestAPI/SaveRemovedDrillHoursWithReason?requests={0}", cancellationToken, QueryString.Value(requests));
        }
    }
}
