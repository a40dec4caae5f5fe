using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.DataServices.WebApiServices;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the VesselDrillAndCampaignAPI web API at the address in appSettings["VesselDrillAndCampaignServiceCoreAPI"].
    /// </summary>
    public class VesselDrillAndCampaignServiceCoreAPI : WebApiService, IVesselDrillAndCampaignServiceCoreAPI
    {
        public VesselDrillAndCampaignServiceCoreAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["VesselDrillAndCampaignServiceCoreAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<object> AddEditDrillCampaignDetail(object entity, bool @true, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselDrillAndCampaignAPI/AddEditDrillCampaignDetail?true={0}", QueryString.Value(@true)), entity, cancellationToken);
        }

        public Task<object> AddEditDrillCampaignMaintainer(object entity, bool @true, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselDrillAndCampaignAPI/AddEditDrillCampaignMaintainer?true={0}", QueryString.Value(@true)), entity, cancellationToken);
        }

        public Task<global::System.Collections.Generic.List<global::EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem>> GetAllVesselTreeNodeSubLevel(global::EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem menuItem, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<global::System.Collections.Generic.List<global::EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem>, global::EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem>("api/v1/VesselDrillAndCampaignAPI/GetAllVesselTreeNodeSubLevel", menuItem, cancellationToken);
        }

        public Task<global::System.Collections.Generic.List<global::EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem>> GetDCTopLevelVesselNodeTree(CancellationToken cancellationToken)
        {
            return this.Get<global::System.Collections.Generic.List<global::EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem>>("api/v1/VesselDrillAndCampaignAPI/GetDCTopLevelVesselNodeTree", cancellationToken);
        }

        public Task<object> GetDCVesselReportedHistoryDetail(object drillHistoryId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselDrillAndCampaignAPI/GetDCVesselReportedHistoryDetail?drillHistoryId={0}", cancellationToken, QueryString.Value(drillHistoryId));
        }

        public Task<object> GetDCVesselsByMenuType(object pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselDrillAndCampaignAPI/GetDCVesselsByMenuType", pagedRequest, cancellationToken);
        }

        public Task<global::System.Collections.Generic.List<global::EvraTo.DataServices.Shared.Contracts.Common.Lookup>> GetDrillCampaignCategory(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<global::System.Collections.Generic.List<global::EvraTo.DataServices.Shared.Contracts.Common.Lookup>, object>("api/v1/VesselDrillAndCampaignAPI/GetDrillCampaignCategory", request, cancellationToken);
        }

        public Task<object> GetDrillCampaignParticipents(object drillHistoryId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselDrillAndCampaignAPI/GetDrillCampaignParticipents?drillHistoryId={0}", cancellationToken, QueryString.Value(drillHistoryId));
        }

        public Task<object> GetDrillCampaignVesselDetailList(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselDrillAndCampaignAPI/GetDrillCampaignVesselDetailList", request, cancellationToken);
        }

        public Task<object> GetLinkedDrillCampaignDetails(object linkedModuleRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselDrillAndCampaignAPI/GetLinkedDrillCampaignDetails", linkedModuleRequest, cancellationToken);
        }

        public Task<global::System.Collections.Generic.List<global::EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem>> GetMenuStructureByDcdId(string dcdId, CancellationToken cancellationToken)
        {
            return this.Get<global::System.Collections.Generic.List<global::EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem>>("api/v1/VesselDrillAndCampaignAPI/GetMenuStructureByDcdId?dcdId={0}", cancellationToken, QueryString.Value(dcdId));
        }

        public Task<global::System.Collections.Generic.List<global::EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem>> GetVesselTreeNodeSubLevel(global::EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenu, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<global::System.Collections.Generic.List<global::EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem>, global::EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem>("api/v1/VesselDrillAndCampaignAPI/GetVesselTreeNodeSubLevel", userMenu, cancellationToken);
        }

        public Task<object> ReportDrillCampaign(object entity, bool @true, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselDrillAndCampaignAPI/ReportDrillCampaign?true={0}", QueryString.Value(@true)), entity, cancellationToken);
        }

        public Task<object> RescheduleDrill(object saveRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselDrillAndCampaignAPI/RescheduleDrill", saveRequest, cancellationToken);
        }
    }
}
