using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the VesselHDMAPI web API at the address in appSettings["VesselHDMService"].
    /// </summary>
    public class VesselHDMServiceCoreAPI : WebApiService, IVesselHDMServiceCoreAPI
    {
        public VesselHDMServiceCoreAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["VesselHDMService"], requiresToken: true, token, logger)
        {
        }

        public Task<object> AddEditHotelDefectWorkOrder(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselHDMAPI/AddEditHotelDefectWorkOrder?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> AssignResponsibilityToDefect(object assignResponsibilityList, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselHDMAPI/AssignResponsibilityToDefect?value={0}", QueryString.Value(value)), assignResponsibilityList, cancellationToken);
        }

        public Task<object> CanCopyHMMComponentDetails(string componentId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHDMAPI/CanCopyHMMComponentDetails?componentId={0}", cancellationToken, QueryString.Value(componentId));
        }

        public Task<UpdateResponse<bool>> CopyHMMComponentDetails(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselHDMAPI/CopyHMMComponentDetails", entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> DeleteHotelDefect(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>(string.Format("api/v1/VesselHDMAPI/DeleteHotelDefect?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> DeleteHotelDefectJob(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselHDMAPI/DeleteHotelDefectJob", request, cancellationToken);
        }

        public Task<string> GetAutoAssignDepartment(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/VesselHDMAPI/GetAutoAssignDepartment", request, cancellationToken);
        }

        public Task<object> GetCabins(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHDMAPI/GetCabins", request, cancellationToken);
        }

        public Task<object> GetCompletedHMMWorkOrder(UserMenuItem selectedVessel, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, UserMenuItem>("api/v1/VesselHDMAPI/GetCompletedHMMWorkOrder", selectedVessel, cancellationToken);
        }

        public Task<object> GetComponentsBySection(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHDMAPI/GetComponentsBySection", request, cancellationToken);
        }

        public Task<object> GetDeletedHotelJobs(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHDMAPI/GetDeletedHotelJobs?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetHDMAuditLogDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHDMAPI/GetHDMAuditLogDetail", request, cancellationToken);
        }

        public Task<object> GetHDMComponent(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHDMAPI/GetHDMComponent", request, cancellationToken);
        }

        public Task<object> GetHDMJobDetails(object id, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHDMAPI/GetHDMJobDetails?id={0}", cancellationToken, QueryString.Value(id));
        }

        public Task<object> GetHDMMaintenanceHistory(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHDMAPI/GetHDMMaintenanceHistory", request, cancellationToken);
        }

        public Task<object> GetHDMRelatedJobs(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHDMAPI/GetHDMRelatedJobs", request, cancellationToken);
        }

        public Task<object> GetHDMStandingWorkOrder(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHDMAPI/GetHDMStandingWorkOrder?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetHDMStatistics(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHDMAPI/GetHDMStatistics?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetHDMVesselResponsibleRanks(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHDMAPI/GetHDMVesselResponsibleRanks?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<object> GetHDMWorkBasketSearchResponse(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHDMAPI/GetHDMWorkBasketSearchResponse", request, cancellationToken);
        }

        public Task<object> GetHDMWorkHistoryDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHDMAPI/GetHDMWorkHistoryDetails", request, cancellationToken);
        }

        public Task<object> GetHDMWorkOrderDetailForReport(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHDMAPI/GetHDMWorkOrderDetailForReport", request, cancellationToken);
        }

        public Task<string> GetHMMVesselJobDescription(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/VesselHDMAPI/GetHMMVesselJobDescription", request, cancellationToken);
        }

        public Task<object> GetHMMWOHeaderDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHDMAPI/GetHMMWOHeaderDetail", request, cancellationToken);
        }

        public Task<object> GetHMMWORequiredSpares(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHDMAPI/GetHMMWORequiredSpares", request, cancellationToken);
        }

        public Task<object> GetHMMWORescheduleDetail(object hdrId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHDMAPI/GetHMMWORescheduleDetail?hdrId={0}", cancellationToken, QueryString.Value(hdrId));
        }

        public Task<object> GetHMMWORescheduleHeaderDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHDMAPI/GetHMMWORescheduleHeaderDetail", request, cancellationToken);
        }

        public Task<object> GetHMMWOResponsibilityDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHDMAPI/GetHMMWOResponsibilityDetails", request, cancellationToken);
        }

        public Task<object> GetHMMWorkOrderRescheduleLog(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHDMAPI/GetHMMWorkOrderRescheduleLog", request, cancellationToken);
        }

        public Task<List<Lookup>> GetHierarchyByCabinId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, object>("api/v1/VesselHDMAPI/GetHierarchyByCabinId", request, cancellationToken);
        }

        public Task<object> GetHotelDefectAttribute(object lookupCodes, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHDMAPI/GetHotelDefectAttribute", lookupCodes, cancellationToken);
        }

        public Task<object> GetHotelDefectHistory(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHDMAPI/GetHotelDefectHistory", request, cancellationToken);
        }

        public Task<object> GetHotelDefectJobDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHDMAPI/GetHotelDefectJobDetail", request, cancellationToken);
        }

        public Task<object> GetHotelDefectJobForEdit(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHDMAPI/GetHotelDefectJobForEdit", request, cancellationToken);
        }

        public Task<object> GetHotelDefectJobPreview(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHDMAPI/GetHotelDefectJobPreview", request, cancellationToken);
        }

        public Task<object> GetHotelDefectRWDDetailById(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHDMAPI/GetHotelDefectRWDDetailById", request, cancellationToken);
        }

        public Task<bool> GetHotelDefectRWDForEdit(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselHDMAPI/GetHotelDefectRWDForEdit", request, cancellationToken);
        }

        public Task<object> GetHotelDefectWODetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHDMAPI/GetHotelDefectWODetail", request, cancellationToken);
        }

        public Task<object> GetHotelDefectWOForEdit(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHDMAPI/GetHotelDefectWOForEdit", request, cancellationToken);
        }

        public Task<object> GetHotelDefectWOHeaderDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHDMAPI/GetHotelDefectWOHeaderDetail", request, cancellationToken);
        }

        public Task<object> GetHotelDefectWOHistoryLog(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHDMAPI/GetHotelDefectWOHistoryLog", request, cancellationToken);
        }

        public Task<object> GetHotelDefectWOSideDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHDMAPI/GetHotelDefectWOSideDetail", request, cancellationToken);
        }

        public Task<object> GetHotelWOSpecification(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHDMAPI/GetHotelWOSpecification", request, cancellationToken);
        }

        public Task<object> GetJobForCopyDescription(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHDMAPI/GetJobForCopyDescription", request, cancellationToken);
        }

        public Task<object> GetLinkedPMSComponentDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHDMAPI/GetLinkedPMSComponentDetails", request, cancellationToken);
        }

        public Task<object> GetMaintenanceHistoryStats(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHDMAPI/GetMaintenanceHistoryStats?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<object> GetMappedComponentDefectType(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHDMAPI/GetMappedComponentDefectType", request, cancellationToken);
        }

        public Task<object> GetMappedComponentSpareDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHDMAPI/GetMappedComponentSpareDetail", request, cancellationToken);
        }

        public Task<object> GetMappedComponentSpares(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHDMAPI/GetMappedComponentSpares", request, cancellationToken);
        }

        public Task<int> GetNewCreatedDefectCount(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<int, object>("api/v1/VesselHDMAPI/GetNewCreatedDefectCount", request, cancellationToken);
        }

        public Task<object> GetRWDSpareUsedDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHDMAPI/GetRWDSpareUsedDetail", request, cancellationToken);
        }

        public Task<object> GetRescheduleHMMWOForEdit(string workOrderId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHDMAPI/GetRescheduleHMMWOForEdit?workOrderId={0}", cancellationToken, QueryString.Value(workOrderId));
        }

        public Task<object> GetRescheduleHMMWOHistory(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHDMAPI/GetRescheduleHMMWOHistory", request, cancellationToken);
        }

        public Task<object> GetRescheduleHMMWorkOrder(UserMenuItem selectedVessel, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, UserMenuItem>("api/v1/VesselHDMAPI/GetRescheduleHMMWorkOrder", selectedVessel, cancellationToken);
        }

        public Task<object> GetRescheduleHistoryByHrwId(string workOrderHistoryId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHDMAPI/GetRescheduleHistoryByHrwId?workOrderHistoryId={0}", cancellationToken, QueryString.Value(workOrderHistoryId));
        }

        public Task<object> GetRoundHotelWOForReport(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHDMAPI/GetRoundHotelWOForReport", request, cancellationToken);
        }

        public Task<object> GetRoundWOHistoryDetail(string workOrderHistoryId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHDMAPI/GetRoundWOHistoryDetail?workOrderHistoryId={0}", cancellationToken, QueryString.Value(workOrderHistoryId));
        }

        public Task<object> GetScheduledHotelWODetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHDMAPI/GetScheduledHotelWODetail", request, cancellationToken);
        }

        public Task<object> GetWorkOrderDocumentsByHdwId(object value, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/VesselHDMAPI/GetWorkOrderDocumentsByHdwId?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<UpdateResponse<bool>> RejectHotelDefect(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>(string.Format("api/v1/VesselHDMAPI/RejectHotelDefect?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> ReportHDMWorkOrder(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselHDMAPI/ReportHDMWorkOrder?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> ReportHotelDefectWorkOrder(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselHDMAPI/ReportHotelDefectWorkOrder?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> ReportRoundHotelWO(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselHDMAPI/ReportRoundHotelWO?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> RescheduleHMMWorkOrder(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselHDMAPI/RescheduleHMMWorkOrder?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveHDMComponent(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselHDMAPI/SaveHDMComponent?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<string>> SaveHDMStandingWorkOrder(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<string>, object>("api/v1/VesselHDMAPI/SaveHDMStandingWorkOrder", request, cancellationToken);
        }

        public Task<UpdateResponse<string>> SaveHMMVesselJobDescription(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<string>, object>("api/v1/VesselHDMAPI/SaveHMMVesselJobDescription", request, cancellationToken);
        }

        public Task<object> SaveHMMWorkOrderRequiredSpares(object request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselHDMAPI/SaveHMMWorkOrderRequiredSpares?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        public Task<object> SaveHMMWorkOrderResponsibility(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselHDMAPI/SaveHMMWorkOrderResponsibility?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveHotelDefectJob(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselHDMAPI/SaveHotelDefectJob?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SearchHDMComponents(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VesselHDMAPI/SearchHDMComponents", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> UpdateHMMReportedRoundWO(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselHDMAPI/UpdateHMMReportedRoundWO", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> UpdateHotelWOStatus(object request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>(string.Format("api/v1/VesselHDMAPI/UpdateHotelWOStatus?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        public Task<object> UpdateRescheduleHMMWorkOrder(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/VesselHDMAPI/UpdateRescheduleHMMWorkOrder?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<bool> ValidateRescheduleHMMWorkOrder(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/VesselHDMAPI/ValidateRescheduleHMMWorkOrder", request, cancellationToken);
        }
    }
}
