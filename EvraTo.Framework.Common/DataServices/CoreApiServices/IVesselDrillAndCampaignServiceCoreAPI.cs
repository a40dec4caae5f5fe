using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;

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
        Task<object> AddEditDrillCampaignDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselDrillAndCampaignAPI/AddEditDrillCampaignMaintainer
        /// </summary>
        Task<object> AddEditDrillCampaignMaintainer(object entity, bool value, CancellationToken cancellationToken);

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
        Task<object> GetDCVesselReportedHistoryDetail(object drillHistoryId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselDrillAndCampaignAPI/GetDCVesselsByMenuType
        /// </summary>
        Task<object> GetDCVesselsByMenuType(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselDrillAndCampaignAPI/GetDrillCampaignCategory
        /// </summary>
        Task<List<Lookup>> GetDrillCampaignCategory(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselDrillAndCampaignAPI/GetDrillCampaignParticipents
        /// </summary>
        Task<object> GetDrillCampaignParticipents(object drillHistoryId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselDrillAndCampaignAPI/GetDrillCampaignVesselDetailList
        /// </summary>
        Task<object> GetDrillCampaignVesselDetailList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselDrillAndCampaignAPI/GetLinkedDrillCampaignDetails
        /// </summary>
        Task<object> GetLinkedDrillCampaignDetails(object linkedModuleRequest, CancellationToken cancellationToken);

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
        Task<object> ReportDrillCampaign(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselDrillAndCampaignAPI/RescheduleDrill
        /// </summary>
        Task<object> RescheduleDrill(object saveRequest, CancellationToken cancellationToken);
    }
}
