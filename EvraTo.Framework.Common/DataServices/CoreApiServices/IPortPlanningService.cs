using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;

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
        Task<bool> DeletePortPlanningActivity(object ppaId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PortPlanningAPI/GetCharterDetailsByPosId
        /// </summary>
        Task<object> GetCharterDetailsByPosId(string posId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PortPlanningAPI/GetCountryList
        /// </summary>
        Task<object> GetCountryList(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/GetCrewChangeLineup
        /// </summary>
        Task<object> GetCrewChangeLineup(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/GetCrewListByLnpId
        /// </summary>
        Task<object> GetCrewListByLnpId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/GetDefectsByPosId
        /// </summary>
        Task<object> GetDefectsByPosId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/GetInspectionPortActivities
        /// </summary>
        Task<object> GetInspectionPortActivities(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/GetPortActivities
        /// </summary>
        Task<object> GetPortActivities(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/GetPortActivitiesByVesselId
        /// </summary>
        Task<object> GetPortActivitiesByVesselId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/GetPortAlertHeaderDetails
        /// </summary>
        Task<object> GetPortAlertHeaderDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/GetPortAlertPositionAcknowledgementList
        /// </summary>
        Task<object> GetPortAlertPositionAcknowledgementList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/GetPortCallHeaderDetails
        /// </summary>
        Task<object> GetPortCallHeaderDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PortPlanningAPI/GetPortHeaderDetails
        /// </summary>
        Task<string> GetPortHeaderDetails(string posId, string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/GetPortLineupCrews
        /// </summary>
        Task<object> GetPortLineupCrews(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/GetPortOrders
        /// </summary>
        Task<object> GetPortOrders(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/GetPortOtherHeaderDetails
        /// </summary>
        Task<object> GetPortOtherHeaderDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PortPlanningAPI/GetPortPlanningActivity
        /// </summary>
        Task<object> GetPortPlanningActivity(object ppaId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/GetPortPlanningLandingFormDetails
        /// </summary>
        Task<object> GetPortPlanningLandingFormDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PortPlanningAPI/GetPortPlanningTemplateDetail
        /// </summary>
        Task<object> GetPortPlanningTemplateDetail(string templateId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/GetRenewedVesselCertificates
        /// </summary>
        Task<object> GetRenewedVesselCertificates(object requestFilter, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PortPlanningAPI/GetSearchTemplateCountByUser
        /// </summary>
        Task<int> GetSearchTemplateCountByUser(string userId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/GetUserPreferenceTemplate
        /// </summary>
        Task<object> GetUserPreferenceTemplate(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/PortPlanningOverviewSearch
        /// </summary>
        Task<object> PortPlanningOverviewSearch(object request, PagedRequest pageRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/PostponeActivity
        /// </summary>
        Task<UpdateResponse<bool>> PostponeActivity(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/SaveCertificateStatus
        /// </summary>
        Task<UpdateResponse<bool>> SaveCertificateStatus(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/SaveDefectManagerInPortPlanning
        /// </summary>
        Task<UpdateResponse<bool>> SaveDefectManagerInPortPlanning(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/SaveFuelChangeOverDetail
        /// </summary>
        Task<object> SaveFuelChangeOverDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/SaveItemInPortPlanning
        /// </summary>
        Task<UpdateResponse<bool>> SaveItemInPortPlanning(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/SaveLandingFormDetailsStatus
        /// </summary>
        Task<UpdateResponse<bool>> SaveLandingFormDetailsStatus(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PortPlanningAPI/SavePortActivities
        /// </summary>
        Task<UpdateResponse<bool>> SavePortActivities(object portPlanningList, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/SavePortPlanningActivity
        /// </summary>
        Task<object> SavePortPlanningActivity(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/SaveSearchTemplate
        /// </summary>
        Task<object> SaveSearchTemplate(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/UpdatePortActivityStatus
        /// </summary>
        Task<UpdateResponse<bool>> UpdatePortActivityStatus(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PortPlanningAPI/ValidateTemplateName
        /// </summary>
        Task<bool> ValidateTemplateName(object request, CancellationToken cancellationToken);
    }
}
