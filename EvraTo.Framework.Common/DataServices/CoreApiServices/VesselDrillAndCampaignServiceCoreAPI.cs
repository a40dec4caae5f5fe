/*
 * Typed client for the drill and campaign service. Reads by identifier go out as GETs: the path
 * template with its {0} slot and the converted id are handed to the base separately. Reads by
 * filter and all writes are POSTs with the object as the body. Most writes also carry a bool,
 * which string.Format writes into the path here, before the helper is called. Tree calls come in
 * two steps: top-level nodes are fetched with no input, and a UserMenuItem, such as one of those
 * nodes, is posted back to get its sub-level.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.DrillCampaign;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServiceContracts.Custom.VesselDrillAndCampaign;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Marine.DrillCampaignMaintainer;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the VesselDrillAndCampaignAPI web API at the address in appSettings["VesselDrillAndCampaignServiceCoreAPI"].
    /// </summary>
    public class VesselDrillAndCampaignServiceCoreAPI : WebApiService, IVesselDrillAndCampaignServiceCoreAPI
    {
        /// <summary>
        /// The config key carries the class name, but every route below uses the
        /// VesselDrillAndCampaignAPI prefix, so renaming one leaves the other unchanged.
        /// </summary>
        public VesselDrillAndCampaignServiceCoreAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["VesselDrillAndCampaignServiceCoreAPI"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// The entity goes in the body and value goes in the query string; the query is built here
        /// with string.Format, not by the base as in the GET methods.
        /// </summary>
        public Task<UpdateResponse<DrillCampaignVesselDetail>> AddEditDrillCampaignDetail(DrillCampaignVesselDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<DrillCampaignVesselDetail>, DrillCampaignVesselDetail>(string.Format("api/v1/VesselDrillAndCampaignAPI/AddEditDrillCampaignDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<DrillCampaignMaintainer>> AddEditDrillCampaignMaintainer(DrillCampaignMaintainer entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<DrillCampaignMaintainer>, DrillCampaignMaintainer>(string.Format("api/v1/VesselDrillAndCampaignAPI/AddEditDrillCampaignMaintainer?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// Takes and returns the same types as GetVesselTreeNodeSubLevel but calls a different
        /// route, so callers choose between the two by route, not by signature.
        /// </summary>
        public Task<List<UserMenuItem>> GetAllVesselTreeNodeSubLevel(UserMenuItem menuItem, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<UserMenuItem>, UserMenuItem>("api/v1/VesselDrillAndCampaignAPI/GetAllVesselTreeNodeSubLevel", menuItem, cancellationToken);
        }

        /// <summary>
        /// The only call here with no input besides the token; nothing goes into the query or the
        /// body.
        /// </summary>
        public Task<List<UserMenuItem>> GetDCTopLevelVesselNodeTree(CancellationToken cancellationToken)
        {
            return this.Get<List<UserMenuItem>>("api/v1/VesselDrillAndCampaignAPI/GetDCTopLevelVesselNodeTree", cancellationToken);
        }

        /// <summary>
        /// drillHistoryId is typed object, so any value QueryString.Value accepts compiles; the
        /// same parameter name is used by GetDrillCampaignParticipents.
        /// </summary>
        public Task<DrillCampaignHistoryDetail> GetDCVesselReportedHistoryDetail(object drillHistoryId, CancellationToken cancellationToken)
        {
            return this.Get<DrillCampaignHistoryDetail>("api/v1/VesselDrillAndCampaignAPI/GetDCVesselReportedHistoryDetail?drillHistoryId={0}", cancellationToken, QueryString.Value(drillHistoryId));
        }

        /// <summary>
        /// The paging wrapper is sent whole and the reply wraps the list in PagedResponse, so
        /// paging state lives in those objects and not in this client.
        /// </summary>
        public Task<PagedResponse<List<DrillCampaignMaintainerVesselDetails>>> GetDCVesselsByMenuType(CorePagedRequest<string> pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<DrillCampaignMaintainerVesselDetails>>, CorePagedRequest<string>>("api/v1/VesselDrillAndCampaignAPI/GetDCVesselsByMenuType", pagedRequest, cancellationToken);
        }

        public Task<List<Lookup>> GetDrillCampaignCategory(GetDrillCampaignCategoryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, GetDrillCampaignCategoryRequest>("api/v1/VesselDrillAndCampaignAPI/GetDrillCampaignCategory", request, cancellationToken);
        }

        public Task<List<DrillCampaignCrewDetail>> GetDrillCampaignParticipents(object drillHistoryId, CancellationToken cancellationToken)
        {
            return this.Get<List<DrillCampaignCrewDetail>>("api/v1/VesselDrillAndCampaignAPI/GetDrillCampaignParticipents?drillHistoryId={0}", cancellationToken, QueryString.Value(drillHistoryId));
        }

        public Task<List<DrillCampaignVesselSearchDetail>> GetDrillCampaignVesselDetailList(DrillCampaignVesselDetailFilter request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<DrillCampaignVesselSearchDetail>, DrillCampaignVesselDetailFilter>("api/v1/VesselDrillAndCampaignAPI/GetDrillCampaignVesselDetailList", request, cancellationToken);
        }

        public Task<List<LinkedDrillCampaignResponse>> GetLinkedDrillCampaignDetails(LinkedModuleDetailRequest linkedModuleRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LinkedDrillCampaignResponse>, LinkedModuleDetailRequest>("api/v1/VesselDrillAndCampaignAPI/GetLinkedDrillCampaignDetails", linkedModuleRequest, cancellationToken);
        }

        public Task<List<UserMenuItem>> GetMenuStructureByDcdId(string dcdId, CancellationToken cancellationToken)
        {
            return this.Get<List<UserMenuItem>>("api/v1/VesselDrillAndCampaignAPI/GetMenuStructureByDcdId?dcdId={0}", cancellationToken, QueryString.Value(dcdId));
        }

        public Task<List<UserMenuItem>> GetVesselTreeNodeSubLevel(UserMenuItem userMenu, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<UserMenuItem>, UserMenuItem>("api/v1/VesselDrillAndCampaignAPI/GetVesselTreeNodeSubLevel", userMenu, cancellationToken);
        }

        /// <summary>
        /// Like the add/edit calls, the history entity goes in the body with value in the query,
        /// and the reply wraps the same history type.
        /// </summary>
        public Task<UpdateResponse<DrillCampaignHistoryDetail>> ReportDrillCampaign(DrillCampaignHistoryDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<DrillCampaignHistoryDetail>, DrillCampaignHistoryDetail>(string.Format("api/v1/VesselDrillAndCampaignAPI/ReportDrillCampaign?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// Unlike the other writes, this sends no bool query parameter, and the reply wraps
        /// DrillRescheduleRequest, which is a different type from the RescheduleDrillRequest that
        /// is sent.
        /// </summary>
        public Task<UpdateResponse<DrillRescheduleRequest>> RescheduleDrill(RescheduleDrillRequest saveRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<DrillRescheduleRequest>, RescheduleDrillRequest>("api/v1/VesselDrillAndCampaignAPI/RescheduleDrill", saveRequest, cancellationToken);
        }
    }
}
