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
    /// Calls the MaintainerAPI web API at the address in appSettings["MaintainerService"].
    /// </summary>
    public class MaintainerService : WebApiService, IMaintainerService
    {
        public MaintainerService(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["MaintainerService"], requiresToken: true, token, logger)
        {
        }

        public Task<UpdateResponse<bool>> DeleteAppraisalAnswerDetail(object qalId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/MaintainerAPI/DeleteAppraisalAnswerDetail?qalId={0}", cancellationToken, QueryString.Value(qalId));
        }

        public Task<UpdateResponse<bool>> DeleteAppraisalQuestionDetail(object aqlId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/MaintainerAPI/DeleteAppraisalQuestionDetail?aqlId={0}", cancellationToken, QueryString.Value(aqlId));
        }

        public Task<bool> DeleteInsuranceHullMachinery(string hmId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/MaintainerAPI/DeleteInsuranceHullMachinery?hmId={0}", cancellationToken, QueryString.Value(hmId));
        }

        public Task<bool> DeleteInsurancePIClub(string piClubId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/MaintainerAPI/DeleteInsurancePIClub?piClubId={0}", cancellationToken, QueryString.Value(piClubId));
        }

        public Task<UpdateResponse<bool>> DeleteQuestion(object qudId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/MaintainerAPI/DeleteQuestion?qudId={0}", cancellationToken, QueryString.Value(qudId));
        }

        public Task<UpdateResponse<bool>> DeleteUserDefinedList(object qalId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/MaintainerAPI/DeleteUserDefinedList?qalId={0}", cancellationToken, QueryString.Value(qalId));
        }

        public Task<List<Lookup>> GetAnswerLibrary(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/MaintainerAPI/GetAnswerLibrary", cancellationToken);
        }

        public Task<object> GetAnswerTypeByQalId(object qalId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/MaintainerAPI/GetAnswerTypeByQalId?qalId={0}", cancellationToken, QueryString.Value(qalId));
        }

        public Task<object> GetAppraisalAnswerListLibraryDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/MaintainerAPI/GetAppraisalAnswerListLibraryDetail", request, cancellationToken);
        }

        public Task<object> GetAppraisalAnswerListLibraryForEdit(string listId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/MaintainerAPI/GetAppraisalAnswerListLibraryForEdit?listId={0}", cancellationToken, QueryString.Value(listId));
        }

        public Task<object> GetAppraisalQuestionLibraryDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/MaintainerAPI/GetAppraisalQuestionLibraryDetail", entity, cancellationToken);
        }

        public Task<object> GetAppraisalQuestionLibraryForEdit(string questionId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/MaintainerAPI/GetAppraisalQuestionLibraryForEdit?questionId={0}", cancellationToken, QueryString.Value(questionId));
        }

        public Task<object> GetCompaniesAtPortByPortId(object parameter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/MaintainerAPI/GetCompaniesAtPortByPortId", parameter, cancellationToken);
        }

        public Task<object> GetCrewMeetingGuidelines(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/MaintainerAPI/GetCrewMeetingGuidelines", cancellationToken);
        }

        public Task<object> GetDocManLinkedAlertDetail(string dmfId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/MaintainerAPI/GetDocManLinkedAlertDetail?dmfId={0}", cancellationToken, QueryString.Value(dmfId));
        }

        public Task<object> GetDocManLinkedGuidanceDocsDetail(string dmfId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/MaintainerAPI/GetDocManLinkedGuidanceDocsDetail?dmfId={0}", cancellationToken, QueryString.Value(dmfId));
        }

        public Task<object> GetEPermitMaintainerAttributeDetails(string epmParentId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/MaintainerAPI/GetEPermitMaintainerAttributeDetails?epmParentId={0}", cancellationToken, QueryString.Value(epmParentId));
        }

        public Task<object> GetInspectionMaintainerAttribute(object lookupCodes, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/MaintainerAPI/GetInspectionMaintainerAttribute", lookupCodes, cancellationToken);
        }

        public Task<object> GetInspectionMaintainerAttributeBySearchParam(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/MaintainerAPI/GetInspectionMaintainerAttributeBySearchParam", request, cancellationToken);
        }

        public Task<int> GetInspectionTemplateAttachmentCount(string tplId, CancellationToken cancellationToken)
        {
            return this.Get<int>("api/v1/MaintainerAPI/GetInspectionTemplateAttachmentCount?tplId={0}", cancellationToken, QueryString.Value(tplId));
        }

        public Task<object> GetInspectionTemplateDetail(string templateId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/MaintainerAPI/GetInspectionTemplateDetail?templateId={0}", cancellationToken, QueryString.Value(templateId));
        }

        public Task<object> GetInspectionTemplateScale(string inspectionTemplateId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/MaintainerAPI/GetInspectionTemplateScale?inspectionTemplateId={0}", cancellationToken, QueryString.Value(inspectionTemplateId));
        }

        public Task<object> GetInspectionTemplateSectionDetail(string sectionId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/MaintainerAPI/GetInspectionTemplateSectionDetail?sectionId={0}", cancellationToken, QueryString.Value(sectionId));
        }

        public Task<object> GetInspectionTypeMaintainerDetailsById(string vrpId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/MaintainerAPI/GetInspectionTypeMaintainerDetailsById?vrpId={0}", cancellationToken, QueryString.Value(vrpId));
        }

        public Task<object> GetInsuranceAuditLogsById(string vesselInsuranceId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/MaintainerAPI/GetInsuranceAuditLogsById?vesselInsuranceId={0}", cancellationToken, QueryString.Value(vesselInsuranceId));
        }

        public Task<object> GetInsuranceMaintainerDetails(string pviId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/MaintainerAPI/GetInsuranceMaintainerDetails?pviId={0}", cancellationToken, QueryString.Value(pviId));
        }

        public Task<object> GetInsuranceMaintainerPreview(string vesId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/MaintainerAPI/GetInsuranceMaintainerPreview?vesId={0}", cancellationToken, QueryString.Value(vesId));
        }

        public Task<object> GetMappedCompanyDetailByport(object value, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/MaintainerAPI/GetMappedCompanyDetailByport?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<object> GetMappedQuestionToAnswerDetail(string answerId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/MaintainerAPI/GetMappedQuestionToAnswerDetail?answerId={0}", cancellationToken, QueryString.Value(answerId));
        }

        public Task<int> GetMappedSupplierMakerCount(object companyId, CancellationToken cancellationToken)
        {
            return this.Get<int>("api/v1/MaintainerAPI/GetMappedSupplierMakerCount?companyId={0}", cancellationToken, QueryString.Value(companyId));
        }

        public Task<object> GetMarineDocumentCategoryDataById(string documentCategoryTypeId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/MaintainerAPI/GetMarineDocumentCategoryDataById?documentCategoryTypeId={0}", cancellationToken, QueryString.Value(documentCategoryTypeId));
        }

        public Task<object> GetOfficeKeyUsers(string cmpId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/MaintainerAPI/GetOfficeKeyUsers?cmpId={0}", cancellationToken, QueryString.Value(cmpId));
        }

        public Task<object> GetOfficeKeyUsersAuditLogsByCmpId(string cmpId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/MaintainerAPI/GetOfficeKeyUsersAuditLogsByCmpId?cmpId={0}", cancellationToken, QueryString.Value(cmpId));
        }

        public Task<object> GetOfficeStakeholdersSetupList(bool? isAssigned, PagedRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, PagedRequest>(string.Format("api/v1/MaintainerAPI/GetOfficeStakeholdersSetupList?isAssigned={0}", QueryString.Value(isAssigned)), request, cancellationToken);
        }

        public Task<object> GetPortAgentsByPortId(object parameter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/MaintainerAPI/GetPortAgentsByPortId", parameter, cancellationToken);
        }

        public Task<object> GetPortAlertLogs(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/MaintainerAPI/GetPortAlertLogs", request, cancellationToken);
        }

        public Task<object> GetPortAlertsByPortId(object requests, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/MaintainerAPI/GetPortAlertsByPortId?requests={0}", cancellationToken, QueryString.Value(requests));
        }

        public Task<object> GetPortCallWithPortAlert(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/MaintainerAPI/GetPortCallWithPortAlert", request, cancellationToken);
        }

        public Task<object> GetPortHeaderDetailsByPortId(string portId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/MaintainerAPI/GetPortHeaderDetailsByPortId?portId={0}", cancellationToken, QueryString.Value(portId));
        }

        public Task<object> GetPortPositionAcknowledgedAlert(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/MaintainerAPI/GetPortPositionAcknowledgedAlert", request, cancellationToken);
        }

        public Task<object> GetPortServicesByPortId(object parameter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/MaintainerAPI/GetPortServicesByPortId", parameter, cancellationToken);
        }

        public Task<object> GetQuestionById(string questionId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/MaintainerAPI/GetQuestionById?questionId={0}", cancellationToken, QueryString.Value(questionId));
        }

        public Task<object> GetQuestionLibrary(object entity, PagedRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/MaintainerAPI/GetQuestionLibrary", new { entity, request }, cancellationToken);
        }

        public Task<object> GetQuestionLibraryToMapAppraisalForm(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/MaintainerAPI/GetQuestionLibraryToMapAppraisalForm", request, cancellationToken);
        }

        public Task<object> GetSectionHierarchyPath(string secId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/MaintainerAPI/GetSectionHierarchyPath?secId={0}", cancellationToken, QueryString.Value(secId));
        }

        public Task<object> GetShipyardCompanies(object companySearchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/MaintainerAPI/GetShipyardCompanies", companySearchRequest, cancellationToken);
        }

        public Task<object> GetTechnicalVesselListPaged(string searchText, string searchText2, bool value, PagedRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, PagedRequest>(string.Format("api/v1/MaintainerAPI/GetTechnicalVesselListPaged?searchText={0}&searchText2={1}&value={2}", QueryString.Value(searchText), QueryString.Value(searchText2), QueryString.Value(value)), request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> GetTopLevelVesselModuleNodeTree(CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/MaintainerAPI/GetTopLevelVesselModuleNodeTree", cancellationToken);
        }

        public Task<object> GetUnitOfMeasure(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/MaintainerAPI/GetUnitOfMeasure", request, cancellationToken);
        }

        public Task<object> GetUserDefinedListById(string listId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/MaintainerAPI/GetUserDefinedListById?listId={0}", cancellationToken, QueryString.Value(listId));
        }

        public Task<object> GetUserDefinedListLibrary(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/MaintainerAPI/GetUserDefinedListLibrary", request, cancellationToken);
        }

        public Task<object> GetUserDefinedListValues(string qalId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/MaintainerAPI/GetUserDefinedListValues?qalId={0}", cancellationToken, QueryString.Value(qalId));
        }

        public Task<object> GetUserDefinedListValuesBySectionId(string ratingId, string sectionId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/MaintainerAPI/GetUserDefinedListValuesBySectionId?ratingId={0}&sectionId={1}", cancellationToken, QueryString.Value(ratingId), QueryString.Value(sectionId));
        }

        public Task<object> GetVesselInsuranceDetailsPaged(PagedRequest request, object insuranceDetailRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/MaintainerAPI/GetVesselInsuranceDetailsPaged", new { request, insuranceDetailRequest }, cancellationToken);
        }

        public Task<object> GetVesselsForInsurancePaged(PagedRequest request, object searchDetails, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/MaintainerAPI/GetVesselsForInsurancePaged", new { request, searchDetails }, cancellationToken);
        }

        public Task<object> GetYardDetail(string yardId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/MaintainerAPI/GetYardDetail?yardId={0}", cancellationToken, QueryString.Value(yardId));
        }

        public Task<object> SaveAlertDetails(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/MaintainerAPI/SaveAlertDetails", entity, cancellationToken);
        }

        public Task<object> SaveAppraisalAnswerListLibrary(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/MaintainerAPI/SaveAppraisalAnswerListLibrary?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveAppraisalQuestionLibrary(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/MaintainerAPI/SaveAppraisalQuestionLibrary?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveCOWChecklistMaintainerDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/MaintainerAPI/SaveCOWChecklistMaintainerDetail", entity, cancellationToken);
        }

        public Task<object> SaveCountryDetail(object entity, bool updateLowLevelProperties, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/MaintainerAPI/SaveCountryDetail?updateLowLevelProperties={0}", QueryString.Value(updateLowLevelProperties)), entity, cancellationToken);
        }

        public Task<object> SaveDesignerDetail(object entity, bool updateLowLevelProperties, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/MaintainerAPI/SaveDesignerDetail?updateLowLevelProperties={0}", QueryString.Value(updateLowLevelProperties)), entity, cancellationToken);
        }

        public Task<object> SaveEPermitMaintainerDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/MaintainerAPI/SaveEPermitMaintainerDetail", entity, cancellationToken);
        }

        public Task<object> SaveInspectionTemplateDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/MaintainerAPI/SaveInspectionTemplateDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveInspectionTypeMaintainer(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/MaintainerAPI/SaveInspectionTypeMaintainer?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveInsuranceMaintainerDetails(object details, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/MaintainerAPI/SaveInsuranceMaintainerDetails?value={0}", QueryString.Value(value)), details, cancellationToken);
        }

        public Task<object> SaveMakerDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/MaintainerAPI/SaveMakerDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveModelDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/MaintainerAPI/SaveModelDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveOfficeKeyUsers(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/MaintainerAPI/SaveOfficeKeyUsers", request, cancellationToken);
        }

        public Task<object> SavePortAlertAcknowledgementLog(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/MaintainerAPI/SavePortAlertAcknowledgementLog", request, cancellationToken);
        }

        public Task<object> SavePrimaryCharterDetails(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/MaintainerAPI/SavePrimaryCharterDetails", entity, cancellationToken);
        }

        public Task<object> SaveQuestionLibrary(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/MaintainerAPI/SaveQuestionLibrary?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveUserDefinedList(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/MaintainerAPI/SaveUserDefinedList?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveWorkFlowDetails(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/MaintainerAPI/SaveWorkFlowDetails?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<object> SaveYardDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/MaintainerAPI/SaveYardDetail", request, cancellationToken);
        }
    }
}
