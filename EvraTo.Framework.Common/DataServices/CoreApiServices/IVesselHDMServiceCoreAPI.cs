using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Common.Login;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Vessel;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Custom.HotelDefectManager;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Marine.HDM;
using EvraTo.Framework.Common.Model.VesselHDM;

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
        Task<UpdateResponse<HotelDefectWorkOrder>> AddEditHotelDefectWorkOrder(HotelDefectWorkOrder entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/AssignResponsibilityToDefect
        /// </summary>
        Task<UpdateResponse<bool>> AssignResponsibilityToDefect(List<AssignHDMResponsibility> assignResponsibilityList, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHDMAPI/CanCopyHMMComponentDetails
        /// </summary>
        Task<CopyComponentResponse> CanCopyHMMComponentDetails(string componentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/CopyHMMComponentDetails
        /// </summary>
        Task<UpdateResponse<bool>> CopyHMMComponentDetails(CopyComponentRequest entity, CancellationToken cancellationToken);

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
        Task<string> GetAutoAssignDepartment(HotelDefectAutoAssignDepartmentRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHDMAPI/GetAutoAssignDepartments
        /// </summary>
        Task<List<AutoAssignDepartment>> GetAutoAssignDepartments(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/SaveAutoAssignDepartments
        /// </summary>
        Task<UpdateResponse<bool>> SaveAutoAssignDepartments(List<AutoAssignDepartment> autoAssignDepartments, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetCabins
        /// </summary>
        Task<List<HDMComponentDetailResponse>> GetCabins(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetCompletedHMMWorkOrder
        /// </summary>
        Task<List<CompletedHMMWODetailForApproval>> GetCompletedHMMWorkOrder(UserMenuItem selectedVessel, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetComponentsBySection
        /// </summary>
        Task<List<HDMComponentDetailResponse>> GetComponentsBySection(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHDMAPI/GetDeletedHotelJobs
        /// </summary>
        Task<List<RetrieveJobDetail>> GetDeletedHotelJobs(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHDMAuditLogDetail
        /// </summary>
        Task<List<HotelDefectAuditLogDetail>> GetHDMAuditLogDetail(HDMAuditLogDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHDMComponent
        /// </summary>
        Task<HDMComponentDetails> GetHDMComponent(GetHDMComponentRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHDMAPI/GetHDMJobDetails
        /// </summary>
        Task<HDMWorkOrder> GetHDMJobDetails(string id, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHDMMaintenanceHistory
        /// </summary>
        Task<PagedResponse<List<HotelDefectMaintenanceHistoryResponse>>> GetHDMMaintenanceHistory(CorePagedRequest<HotelDefectMaintenanceHistoryRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHDMRelatedJobs
        /// </summary>
        Task<List<HDMRelatedJobDetail>> GetHDMRelatedJobs(RelatedJobsDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHDMAPI/GetHDMStandingWorkOrder
        /// </summary>
        Task<List<TriggerStandingWorkOrder>> GetHDMStandingWorkOrder(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHDMAPI/GetHDMStatistics
        /// </summary>
        Task<List<HotelDefectWorkOrderStatistic>> GetHDMStatistics(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHDMAPI/GetHDMVesselResponsibleRanks
        /// </summary>
        Task<List<ResponsibleRankDetail>> GetHDMVesselResponsibleRanks(object identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHDMWorkBasketSearchResponse
        /// </summary>
        Task<PagedResponse<List<HotelDefectWorkBasketResponse>>> GetHDMWorkBasketSearchResponse(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHDMWorkHistoryDetails
        /// </summary>
        Task<HDMReportWorkOrder> GetHDMWorkHistoryDetails(GetHDMWorkHistoryDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHDMWorkOrderDetailForReport
        /// </summary>
        Task<HDMReportWorkOrder> GetHDMWorkOrderDetailForReport(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHMMVesselJobDescription
        /// </summary>
        Task<string> GetHMMVesselJobDescription(GetHMMVesselJobDescriptionRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHMMWOHeaderDetail
        /// </summary>
        Task<HotelDefectWOHeaderDetail> GetHMMWOHeaderDetail(GetHMMWOHeaderDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHMMWORequiredSpares
        /// </summary>
        Task<List<HDMWorkOrderMappedSpares>> GetHMMWORequiredSpares(HMMWORequiredSparesRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHDMAPI/GetHMMWORescheduleDetail
        /// </summary>
        Task<RescheduleHMMWorkOrder> GetHMMWORescheduleDetail(string hdrId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHMMWORescheduleHeaderDetail
        /// </summary>
        Task<HotelDefectWORescheduleHeaderDetail> GetHMMWORescheduleHeaderDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHMMWOResponsibilityDetails
        /// </summary>
        Task<HMMWorkOrderResponsibilityDetail> GetHMMWOResponsibilityDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHMMWorkOrderRescheduleLog
        /// </summary>
        Task<List<RescheduleHMMWorkOrder>> GetHMMWorkOrderRescheduleLog(HMMWorkOrderRescheduleLogRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHierarchyByCabinId
        /// </summary>
        Task<List<Lookup>> GetHierarchyByCabinId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHotelDefectAttribute
        /// </summary>
        Task<List<HotelDefectAttributeDetail>> GetHotelDefectAttribute(List<HotelDefectAttribute> lookupCodes, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHotelDefectHistory
        /// </summary>
        Task<List<HotelDefectWorkBasketResponse>> GetHotelDefectHistory(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHotelDefectJobDetail
        /// </summary>
        Task<PagedResponse<List<HotelDefectJobResponse>>> GetHotelDefectJobDetail(CorePagedRequest<HotelDefectJobRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHotelDefectJobForEdit
        /// </summary>
        Task<HotelDefectJobDetail> GetHotelDefectJobForEdit(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHotelDefectJobPreview
        /// </summary>
        Task<HotelDefectJobPreview> GetHotelDefectJobPreview(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHotelDefectRWDDetailById
        /// </summary>
        Task<HotelDefectReportWorkOrder> GetHotelDefectRWDDetailById(HotelDefectRWDDetailByIdRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHotelDefectRWDForEdit
        /// </summary>
        Task<HotelDefectReportWorkOrder> GetHotelDefectRWDForEdit(GetHotelDefectRWDForEditRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHotelDefectWODetail
        /// </summary>
        Task<HotelDefectReportWorkOrder> GetHotelDefectWODetail(GetHotelDefectWODetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHotelDefectWOForEdit
        /// </summary>
        Task<HotelDefectWorkOrder> GetHotelDefectWOForEdit(GetHotelDefectWOForEditRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHotelDefectWOHeaderDetail
        /// </summary>
        Task<HDMWorkOrderHeaderDetail> GetHotelDefectWOHeaderDetail(GetHotelDefectWOHeaderDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHotelDefectWOHistoryLog
        /// </summary>
        Task<List<HotelDefectWOMaintenanceHistoryDetail>> GetHotelDefectWOHistoryLog(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHotelDefectWOSideDetail
        /// </summary>
        Task<HotelDefectWorkOrderDetail> GetHotelDefectWOSideDetail(GetHotelDefectWOSideDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetHotelWOSpecification
        /// </summary>
        Task<HDMReportWorkOrder> GetHotelWOSpecification(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetJobForCopyDescription
        /// </summary>
        Task<PagedResponse<List<HotelDefectJobDescriptionResponse>>> GetJobForCopyDescription(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetLinkedPMSComponentDetails
        /// </summary>
        Task<List<HierarchyExplorerMappingDetail>> GetLinkedPMSComponentDetails(HierarchyExplorerSearchRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHDMAPI/GetMaintenanceHistoryStats
        /// </summary>
        Task<List<HotelDefectWorkOrderStatistic>> GetMaintenanceHistoryStats(string identifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetMappedComponentDefectType
        /// </summary>
        Task<List<MapDefectTypeToComponent>> GetMappedComponentDefectType(GetMappedComponentDefectTypeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetMappedComponentSpareDetail
        /// </summary>
        Task<List<HotelDefectComponentSpares>> GetMappedComponentSpareDetail(HotelDefectComponentSparesRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetMappedComponentSpares
        /// </summary>
        Task<List<HotelDefectComponentSpares>> GetMappedComponentSpares(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetNewCreatedDefectCount
        /// </summary>
        Task<int> GetNewCreatedDefectCount(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetRWDSpareUsedDetail
        /// </summary>
        Task<List<HotelDefectComponentSpares>> GetRWDSpareUsedDetail(HotelDefectComponentSparesRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHDMAPI/GetRescheduleHMMWOForEdit
        /// </summary>
        Task<RescheduleHMMWorkOrder> GetRescheduleHMMWOForEdit(string workOrderId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetRescheduleHMMWOHistory
        /// </summary>
        Task<List<HMMWorkOrderResceduleDetail>> GetRescheduleHMMWOHistory(RescheduleHMMWOHistoryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetRescheduleHMMWorkOrder
        /// </summary>
        Task<List<RescheduleHMMWODetailForApproval>> GetRescheduleHMMWorkOrder(UserMenuItem selectedVessel, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHDMAPI/GetRescheduleHistoryByHrwId
        /// </summary>
        Task<List<RescheduleHMMWorkOrder>> GetRescheduleHistoryByHrwId(string workOrderHistoryId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetRoundHotelWOForReport
        /// </summary>
        Task<RoundReportHotelWorkOrder> GetRoundHotelWOForReport(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VesselHDMAPI/GetRoundWOHistoryDetail
        /// </summary>
        Task<HDMReportWorkOrder> GetRoundWOHistoryDetail(string workOrderHistoryId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetScheduledHotelWODetail
        /// </summary>
        Task<ReportedScheduledHotelWODetail> GetScheduledHotelWODetail(GetScheduledHotelWODetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/GetWorkOrderDocumentsByHdwId
        /// </summary>
        Task<List<HMMWorkOrderHistoryDocument>> GetWorkOrderDocumentsByHdwId(GetWorkOrderDocumentsByHdwIdRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/RejectHotelDefect
        /// </summary>
        Task<UpdateResponse<bool>> RejectHotelDefect(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/ReportHDMWorkOrder
        /// </summary>
        Task<UpdateResponse<HDMReportWorkOrder>> ReportHDMWorkOrder(HDMReportWorkOrder entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/ReportHotelDefectWorkOrder
        /// </summary>
        Task<UpdateResponse<HotelDefectReportWorkOrder>> ReportHotelDefectWorkOrder(HotelDefectReportWorkOrder entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/ReportRoundHotelWO
        /// </summary>
        Task<UpdateResponse<RoundReportHotelWorkOrder>> ReportRoundHotelWO(RoundReportHotelWorkOrder entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/RescheduleHMMWorkOrder
        /// </summary>
        Task<UpdateResponse<RescheduleHMMWorkOrder>> RescheduleHMMWorkOrder(RescheduleHMMWorkOrder entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/SaveHDMComponent
        /// </summary>
        Task<UpdateResponse<HDMComponentDetails>> SaveHDMComponent(HDMComponentDetails entity, bool value, CancellationToken cancellationToken);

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
        Task<UpdateResponse<List<HDMWorkOrderMappedSpares>>> SaveHMMWorkOrderRequiredSpares(HMMWorkOrderRequiredSpareRequest request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/SaveHMMWorkOrderResponsibility
        /// </summary>
        Task<UpdateResponse<HMMWorkOrderResponsibilityDetail>> SaveHMMWorkOrderResponsibility(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/SaveHotelDefectJob
        /// </summary>
        Task<UpdateResponse<HotelDefectJobDetail>> SaveHotelDefectJob(HotelDefectJobDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/SearchHDMComponents
        /// </summary>
        Task<PagedResponse<List<HDMComponentSearchResponse>>> SearchHDMComponents(CorePagedRequest<HDMSearchComponentsRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/UpdateHMMReportedRoundWO
        /// </summary>
        Task<UpdateResponse<bool>> UpdateHMMReportedRoundWO(UpdateHMMReportedRoundWORequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/UpdateHotelWOStatus
        /// </summary>
        Task<UpdateResponse<bool>> UpdateHotelWOStatus(HotelWOStatusUpdateRequest request, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/UpdateRescheduleHMMWorkOrder
        /// </summary>
        Task<UpdateResponse<RescheduleHMMWorkOrder>> UpdateRescheduleHMMWorkOrder(RescheduleHMMWorkOrder entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselHDMAPI/ValidateRescheduleHMMWorkOrder
        /// </summary>
        Task<bool> ValidateRescheduleHMMWorkOrder(ValidateRescheduleHMMWorkOrderRequest request, CancellationToken cancellationToken);
    }
}
