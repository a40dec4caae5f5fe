using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.DrillCampaign;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.VesselDrillAndCampaign;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Marine.DrillCampaignMaintainer;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the VesselDrillAndCampaignAPI web API.
    /// </summary>
    public interface IVesselDrillAndCampaignServiceCoreAPI
    {
        /// <summary>
        /// POST api/v1/VesselDrillAndCampaignAPI/AddEditDrillCampaignDetail
        /// </summary>
        Task<UpdateResponse<DrillCampaignVesselDetail>> AddEditDrillCampaignDetail(DrillCampaignVesselDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselDrillAndCampaignAPI/AddEditDrillCampaignMaintainer
        /// </summary>
        Task<UpdateResponse<DrillCampaignMaintainer>> AddEditDrillCampaignMaintainer(DrillCampaignMaintainer entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselDrillAndCampaignAPI/GetAllVesselTreeNodeSubLevel
        /// </summary>
        Task<List<UserMenuItem>> GetAllVesselTreeNodeSubLevel(UserMenuItem menuItem, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselDrillAndCampaignAPI/GetDCTopLevelVesselNodeTree
        /// </summary>
        Task<List<UserMenuItem>> GetDCTopLevelVesselNodeTree(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselDrillAndCampaignAPI/GetDCVesselReportedHistoryDetail
        /// </summary>
        Task<DrillCampaignHistoryDetail> GetDCVesselReportedHistoryDetail(object drillHistoryId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselDrillAndCampaignAPI/GetDCVesselsByMenuType
        /// </summary>
        Task<PagedResponse<List<DrillCampaignMaintainerVesselDetails>>> GetDCVesselsByMenuType(CorePagedRequest<string> pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselDrillAndCampaignAPI/GetDrillCampaignCategory
        /// </summary>
        Task<List<Lookup>> GetDrillCampaignCategory(GetDrillCampaignCategoryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselDrillAndCampaignAPI/GetDrillCampaignParticipents
        /// </summary>
        Task<List<DrillCampaignCrewDetail>> GetDrillCampaignParticipents(object drillHistoryId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselDrillAndCampaignAPI/GetDrillCampaignVesselDetailList
        /// </summary>
        Task<List<DrillCampaignVesselSearchDetail>> GetDrillCampaignVesselDetailList(DrillCampaignVesselDetailFilter request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselDrillAndCampaignAPI/GetLinkedDrillCampaignDetails
        /// </summary>
        Task<List<LinkedDrillCampaignResponse>> GetLinkedDrillCampaignDetails(LinkedModuleDetailRequest linkedModuleRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselDrillAndCampaignAPI/GetMenuStructureByDcdId
        /// </summary>
        Task<List<UserMenuItem>> GetMenuStructureByDcdId(string dcdId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselDrillAndCampaignAPI/GetVesselTreeNodeSubLevel
        /// </summary>
        Task<List<UserMenuItem>> GetVesselTreeNodeSubLevel(UserMenuItem userMenu, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselDrillAndCampaignAPI/ReportDrillCampaign
        /// </summary>
        Task<UpdateResponse<DrillCampaignHistoryDetail>> ReportDrillCampaign(DrillCampaignHistoryDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselDrillAndCampaignAPI/RescheduleDrill
        /// </summary>
        Task<UpdateResponse<DrillRescheduleRequest>> RescheduleDrill(RescheduleDrillRequest saveRequest, CancellationToken cancellationToken);
    }
}
