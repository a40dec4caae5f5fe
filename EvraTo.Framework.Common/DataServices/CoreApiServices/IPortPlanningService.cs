using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.Contracts.Custom.PreArrivalPlanning;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the PortPlanningAPI web API.
    /// </summary>
    public interface IPortPlanningService
    {
        /// <summary>
        /// GET api/v1/PortPlanningAPI/DeleteActivity
        /// </summary>
        Task<UpdateResponse<bool>> DeleteActivity(string ppaIdToDelete, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PortPlanningAPI/DeletePortPlanningActivity
        /// </summary>
        Task<bool> DeletePortPlanningActivity(string ppaId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PortPlanningAPI/GetCharterDetailsByPosId
        /// </summary>
        Task<PortCharterDetail> GetCharterDetailsByPosId(string posId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PortPlanningAPI/GetCountryList
        /// </summary>
        Task<List<CountryList>> GetCountryList(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/GetCrewChangeLineup
        /// </summary>
        Task<List<PortCrewChangeLineupDetail>> GetCrewChangeLineup(PortCrewLineupRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/GetCrewListByLnpId
        /// </summary>
        Task<List<CompletedCrewLineupDetail>> GetCrewListByLnpId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/GetDefectsByPosId
        /// </summary>
        Task<List<PortDefectManagerDetails>> GetDefectsByPosId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/GetInspectionPortActivities
        /// </summary>
        Task<List<PortPlanningActivityDetail>> GetInspectionPortActivities(PortPlanningActivityRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/GetPortActivities
        /// </summary>
        Task<List<PortPlanningActivityDetail>> GetPortActivities(PortPlanningActivityRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/GetPortActivitiesByVesselId
        /// </summary>
        Task<List<PortPlanningReport>> GetPortActivitiesByVesselId(PortPlanningReportRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/GetPortAlertHeaderDetails
        /// </summary>
        Task<PortAlertHeaderDetails> GetPortAlertHeaderDetails(PortPlanningActivityRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/GetPortAlertPositionAcknowledgementList
        /// </summary>
        Task<List<EvraTo.Contracts.Custom.PortPlanning.PortAlertPositionAcknowledgementDetail>> GetPortAlertPositionAcknowledgementList(PortPlanningActivityRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/GetPortCallHeaderDetails
        /// </summary>
        Task<PortCallHeaderDetails> GetPortCallHeaderDetails(PortCallHeaderRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PortPlanningAPI/GetPortHeaderDetails
        /// </summary>
        Task<PortPlanningHeaderDetail> GetPortHeaderDetails(string posId, string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/GetPortLineupCrews
        /// </summary>
        Task<List<PortCrewLineupDetail>> GetPortLineupCrews(PortCrewLineupRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/GetPortOrders
        /// </summary>
        Task<List<PortOrderDetail>> GetPortOrders(PortOrderRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/GetPortOtherHeaderDetails
        /// </summary>
        Task<PortOtherHeaderDetails> GetPortOtherHeaderDetails(PortPlanningActivityRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PortPlanningAPI/GetPortPlanningActivity
        /// </summary>
        Task<PortPlanningActivityDetail> GetPortPlanningActivity(string ppaId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/GetPortPlanningLandingFormDetails
        /// </summary>
        Task<List<PortLandingFormDetails>> GetPortPlanningLandingFormDetails(PortPlanningActivityRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PortPlanningAPI/GetPortPlanningTemplateDetail
        /// </summary>
        Task<PortPlanningSearchParameters> GetPortPlanningTemplateDetail(string templateId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/GetRenewedVesselCertificates
        /// </summary>
        Task<List<CertificatePreview>> GetRenewedVesselCertificates(CertificatePreviewFilter requestFilter, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PortPlanningAPI/GetSearchTemplateCountByUser
        /// </summary>
        Task<int> GetSearchTemplateCountByUser(string userId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/GetUserPreferenceTemplate
        /// </summary>
        Task<List<UserPreferenceCategoryDetailReposne>> GetUserPreferenceTemplate(UserPreferenceCategoryDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/PortPlanningOverviewSearch
        /// </summary>
        Task<PagedResponse<List<PortPlanningOverviewResponse>>> PortPlanningOverviewSearch(PortPlanningOverviewRequest request, PagedRequest pageRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/PostponeActivity
        /// </summary>
        Task<UpdateResponse<bool>> PostponeActivity(PortPlanningPosponeActivityRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/SaveCertificateStatus
        /// </summary>
        Task<UpdateResponse<bool>> SaveCertificateStatus(PortActivityStatusRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/SaveDefectManagerInPortPlanning
        /// </summary>
        Task<UpdateResponse<bool>> SaveDefectManagerInPortPlanning(PortActivityStatusRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/SaveFuelChangeOverDetail
        /// </summary>
        Task<UpdateResponse<FuelChangeOverDetail>> SaveFuelChangeOverDetail(FuelChangeOverDetail entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/SaveItemInPortPlanning
        /// </summary>
        Task<UpdateResponse<bool>> SaveItemInPortPlanning(PortCallRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/SaveLandingFormDetailsStatus
        /// </summary>
        Task<UpdateResponse<bool>> SaveLandingFormDetailsStatus(PortActivityStatusRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/SavePortActivities
        /// </summary>
        Task<UpdateResponse<bool>> SavePortActivities(List<PortPlanningActivityDetail> portPlanningList, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/SavePortPlanningActivity
        /// </summary>
        Task<UpdateResponse<PortPlanningActivityDetail>> SavePortPlanningActivity(PortPlanningActivityDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/SaveSearchTemplate
        /// </summary>
        Task<UpdateResponse<PortPlanningSearchTemplate>> SaveSearchTemplate(PortPlanningSearchTemplate entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/UpdatePortActivityStatus
        /// </summary>
        Task<UpdateResponse<bool>> UpdatePortActivityStatus(PortActivityStatusRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/ValidateTemplateName
        /// </summary>
        Task<bool> ValidateTemplateName(object request, CancellationToken cancellationToken);
    }
}
