using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the VesselHDMAPI web API.
    /// </summary>
    public interface IVesselHDMServiceCoreAPI
    {
        /// <summary>
        /// POST api/v1/VesselHDMAPI/AddEditHotelDefectWorkOrder
        /// </summary>
        Task<object> AddEditHotelDefectWorkOrder(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/AssignResponsibilityToDefect
        /// </summary>
        Task<object> AssignResponsibilityToDefect(object assignResponsibilityList, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHDMAPI/CanCopyHMMComponentDetails
        /// </summary>
        Task<object> CanCopyHMMComponentDetails(string componentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/CopyHMMComponentDetails
        /// </summary>
        Task<UpdateResponse<bool>> CopyHMMComponentDetails(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/DeleteHotelDefect
        /// </summary>
        Task<UpdateResponse<bool>> DeleteHotelDefect(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/DeleteHotelDefectJob
        /// </summary>
        Task<UpdateResponse<bool>> DeleteHotelDefectJob(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetAutoAssignDepartment
        /// </summary>
        Task<string> GetAutoAssignDepartment(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetCabins
        /// </summary>
        Task<object> GetCabins(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetCompletedHMMWorkOrder
        /// </summary>
        Task<object> GetCompletedHMMWorkOrder(UserMenuItem selectedVessel, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetComponentsBySection
        /// </summary>
        Task<object> GetComponentsBySection(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHDMAPI/GetDeletedHotelJobs
        /// </summary>
        Task<object> GetDeletedHotelJobs(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHDMAuditLogDetail
        /// </summary>
        Task<object> GetHDMAuditLogDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHDMComponent
        /// </summary>
        Task<object> GetHDMComponent(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHDMAPI/GetHDMJobDetails
        /// </summary>
        Task<object> GetHDMJobDetails(object id, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHDMMaintenanceHistory
        /// </summary>
        Task<object> GetHDMMaintenanceHistory(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHDMRelatedJobs
        /// </summary>
        Task<object> GetHDMRelatedJobs(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHDMAPI/GetHDMStandingWorkOrder
        /// </summary>
        Task<object> GetHDMStandingWorkOrder(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHDMAPI/GetHDMStatistics
        /// </summary>
        Task<object> GetHDMStatistics(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHDMAPI/GetHDMVesselResponsibleRanks
        /// </summary>
        Task<object> GetHDMVesselResponsibleRanks(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHDMWorkBasketSearchResponse
        /// </summary>
        Task<object> GetHDMWorkBasketSearchResponse(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHDMWorkHistoryDetails
        /// </summary>
        Task<object> GetHDMWorkHistoryDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHDMWorkOrderDetailForReport
        /// </summary>
        Task<object> GetHDMWorkOrderDetailForReport(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHMMVesselJobDescription
        /// </summary>
        Task<string> GetHMMVesselJobDescription(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHMMWOHeaderDetail
        /// </summary>
        Task<object> GetHMMWOHeaderDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHMMWORequiredSpares
        /// </summary>
        Task<object> GetHMMWORequiredSpares(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHDMAPI/GetHMMWORescheduleDetail
        /// </summary>
        Task<object> GetHMMWORescheduleDetail(object hdrId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHMMWORescheduleHeaderDetail
        /// </summary>
        Task<object> GetHMMWORescheduleHeaderDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHMMWOResponsibilityDetails
        /// </summary>
        Task<object> GetHMMWOResponsibilityDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHMMWorkOrderRescheduleLog
        /// </summary>
        Task<object> GetHMMWorkOrderRescheduleLog(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHierarchyByCabinId
        /// </summary>
        Task<List<Lookup>> GetHierarchyByCabinId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHotelDefectAttribute
        /// </summary>
        Task<object> GetHotelDefectAttribute(object lookupCodes, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHotelDefectHistory
        /// </summary>
        Task<object> GetHotelDefectHistory(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHotelDefectJobDetail
        /// </summary>
        Task<object> GetHotelDefectJobDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHotelDefectJobForEdit
        /// </summary>
        Task<object> GetHotelDefectJobForEdit(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHotelDefectJobPreview
        /// </summary>
        Task<object> GetHotelDefectJobPreview(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHotelDefectRWDDetailById
        /// </summary>
        Task<object> GetHotelDefectRWDDetailById(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHotelDefectRWDForEdit
        /// </summary>
        Task<bool> GetHotelDefectRWDForEdit(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHotelDefectWODetail
        /// </summary>
        Task<object> GetHotelDefectWODetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHotelDefectWOForEdit
        /// </summary>
        Task<object> GetHotelDefectWOForEdit(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHotelDefectWOHeaderDetail
        /// </summary>
        Task<object> GetHotelDefectWOHeaderDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHotelDefectWOHistoryLog
        /// </summary>
        Task<object> GetHotelDefectWOHistoryLog(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHotelDefectWOSideDetail
        /// </summary>
        Task<object> GetHotelDefectWOSideDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHotelWOSpecification
        /// </summary>
        Task<object> GetHotelWOSpecification(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetJobForCopyDescription
        /// </summary>
        Task<object> GetJobForCopyDescription(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetLinkedPMSComponentDetails
        /// </summary>
        Task<object> GetLinkedPMSComponentDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHDMAPI/GetMaintenanceHistoryStats
        /// </summary>
        Task<object> GetMaintenanceHistoryStats(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetMappedComponentDefectType
        /// </summary>
        Task<object> GetMappedComponentDefectType(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetMappedComponentSpareDetail
        /// </summary>
        Task<object> GetMappedComponentSpareDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetMappedComponentSpares
        /// </summary>
        Task<object> GetMappedComponentSpares(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetNewCreatedDefectCount
        /// </summary>
        Task<int> GetNewCreatedDefectCount(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetRWDSpareUsedDetail
        /// </summary>
        Task<object> GetRWDSpareUsedDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHDMAPI/GetRescheduleHMMWOForEdit
        /// </summary>
        Task<object> GetRescheduleHMMWOForEdit(string workOrderId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetRescheduleHMMWOHistory
        /// </summary>
        Task<object> GetRescheduleHMMWOHistory(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetRescheduleHMMWorkOrder
        /// </summary>
        Task<object> GetRescheduleHMMWorkOrder(UserMenuItem selectedVessel, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHDMAPI/GetRescheduleHistoryByHrwId
        /// </summary>
        Task<object> GetRescheduleHistoryByHrwId(string workOrderHistoryId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetRoundHotelWOForReport
        /// </summary>
        Task<object> GetRoundHotelWOForReport(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHDMAPI/GetRoundWOHistoryDetail
        /// </summary>
        Task<object> GetRoundWOHistoryDetail(string workOrderHistoryId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetScheduledHotelWODetail
        /// </summary>
        Task<object> GetScheduledHotelWODetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHDMAPI/GetWorkOrderDocumentsByHdwId
        /// </summary>
        Task<object> GetWorkOrderDocumentsByHdwId(object value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/RejectHotelDefect
        /// </summary>
        Task<UpdateResponse<bool>> RejectHotelDefect(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/ReportHDMWorkOrder
        /// </summary>
        Task<object> ReportHDMWorkOrder(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/ReportHotelDefectWorkOrder
        /// </summary>
        Task<object> ReportHotelDefectWorkOrder(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/ReportRoundHotelWO
        /// </summary>
        Task<object> ReportRoundHotelWO(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/RescheduleHMMWorkOrder
        /// </summary>
        Task<object> RescheduleHMMWorkOrder(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/SaveHDMComponent
        /// </summary>
        Task<object> SaveHDMComponent(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/SaveHDMStandingWorkOrder
        /// </summary>
        Task<UpdateResponse<string>> SaveHDMStandingWorkOrder(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/SaveHMMVesselJobDescription
        /// </summary>
        Task<UpdateResponse<string>> SaveHMMVesselJobDescription(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/SaveHMMWorkOrderRequiredSpares
        /// </summary>
        Task<object> SaveHMMWorkOrderRequiredSpares(object request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/SaveHMMWorkOrderResponsibility
        /// </summary>
        Task<object> SaveHMMWorkOrderResponsibility(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/SaveHotelDefectJob
        /// </summary>
        Task<object> SaveHotelDefectJob(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/SearchHDMComponents
        /// </summary>
        Task<object> SearchHDMComponents(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/UpdateHMMReportedRoundWO
        /// </summary>
        Task<UpdateResponse<bool>> UpdateHMMReportedRoundWO(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/UpdateHotelWOStatus
        /// </summary>
        Task<UpdateResponse<bool>> UpdateHotelWOStatus(object request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/UpdateRescheduleHMMWorkOrder
        /// </summary>
        Task<object> UpdateRescheduleHMMWorkOrder(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/ValidateRescheduleHMMWorkOrder
        /// </summary>
        Task<bool> ValidateRescheduleHMMWorkOrder(object request, CancellationToken cancellationToken);
    }
}
