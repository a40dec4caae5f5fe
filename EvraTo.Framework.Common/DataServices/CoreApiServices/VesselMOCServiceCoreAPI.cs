using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the VesselMOCAPI web API at the address in appSettings["VesselMOCServiceCoreAPI"].
    /// </summary>
    public class VesselMOCServiceCoreAPI : WebApiService, IVesselMOCServiceCoreAPI
    {
        public VesselMOCServiceCoreAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["VesselMOCServiceCoreAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<object> AddEditMOCDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselMOCAPI/AddEditMOCDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> ApproveMOC(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselMOCAPI/ApproveMOC?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> GetLinkedDefectWorkOrdersForMOC(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselMOCAPI/GetLinkedDefectWorkOrdersForMOC", request, cancellationToken);
        }

        public Task<object> GetLinkedOrdersForMOC(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselMOCAPI/GetLinkedOrdersForMOC", request, cancellationToken);
        }

        public Task<object> GetLinkedPermits(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselMOCAPI/GetLinkedPermits", request, cancellationToken);
        }

        public Task<object> GetMOCAttributeLookup(object lookupCodes, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselMOCAPI/GetMOCAttributeLookup?lookupCodes={0}", cancellationToken, QueryString.Value(lookupCodes));
        }

        public Task<object> GetMOCTaskBreakDownDetail(string mtdId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselMOCAPI/GetMOCTaskBreakDownDetail?mtdId={0}", cancellationToken, QueryString.Value(mtdId));
        }

        public Task<object> GetMocTaskPermits(string mtdId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselMOCAPI/GetMocTaskPermits?mtdId={0}", cancellationToken, QueryString.Value(mtdId));
        }

        public Task<object> ImplementChangeRequest(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselMOCAPI/ImplementChangeRequest?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveMocDocument(object items, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselMOCAPI/SaveMocDocument?value={0}", QueryString.Value(value)), items, cancellationToken);
        }

        public Task<object> UpdateRescheduleWorkOrderMocOnRwd(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselMOCAPI/UpdateRescheduleWorkOrderMocOnRwd", request, cancellationToken);
        }
    }
}
