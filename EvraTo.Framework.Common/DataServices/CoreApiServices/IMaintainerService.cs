using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the MaintainerAPI web API.
    /// </summary>
    public interface IMaintainerService
    {
        /// <summary>
        /// GET api/v1/MaintainerAPI/DeleteAppraisalAnswerDetail
        /// </summary>
        Task<UpdateResponse<bool>> DeleteAppraisalAnswerDetail(object qalId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/DeleteAppraisalQuestionDetail
        /// </summary>
        Task<UpdateResponse<bool>> DeleteAppraisalQuestionDetail(object aqlId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/DeleteInsuranceHullMachinery
        /// </summary>
        Task<bool> DeleteInsuranceHullMachinery(string hmId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/DeleteInsurancePIClub
        /// </summary>
        Task<bool> DeleteInsurancePIClub(string piClubId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/DeleteQuestion
        /// </summary>
        Task<UpdateResponse<bool>> DeleteQuestion(object qudId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/DeleteUserDefinedList
        /// </summary>
        Task<UpdateResponse<bool>> DeleteUserDefinedList(object qalId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetAnswerLibrary
        /// </summary>
        Task<List<Lookup>> GetAnswerLibrary(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetAnswerTypeByQalId
        /// </summary>
        Task<object> GetAnswerTypeByQalId(object qalId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/GetAppraisalAnswerListLibraryDetail
        /// </summary>
        Task<object> GetAppraisalAnswerListLibraryDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetAppraisalAnswerListLibraryForEdit
        /// </summary>
        Task<object> GetAppraisalAnswerListLibraryForEdit(string listId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/GetAppraisalQuestionLibraryDetail
        /// </summary>
        Task<object> GetAppraisalQuestionLibraryDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetAppraisalQuestionLibraryForEdit
        /// </summary>
        Task<object> GetAppraisalQuestionLibraryForEdit(string questionId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/GetCompaniesAtPortByPortId
        /// </summary>
        Task<object> GetCompaniesAtPortByPortId(object parameter, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetCrewMeetingGuidelines
        /// </summary>
        Task<object> GetCrewMeetingGuidelines(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetDocManLinkedAlertDetail
        /// </summary>
        Task<object> GetDocManLinkedAlertDetail(string dmfId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetDocManLinkedGuidanceDocsDetail
        /// </summary>
        Task<object> GetDocManLinkedGuidanceDocsDetail(string dmfId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetEPermitMaintainerAttributeDetails
        /// </summary>
        Task<object> GetEPermitMaintainerAttributeDetails(string epmParentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/GetInspectionMaintainerAttribute
        /// </summary>
        Task<object> GetInspectionMaintainerAttribute(object lookupCodes, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/GetInspectionMaintainerAttributeBySearchParam
        /// </summary>
        Task<object> GetInspectionMaintainerAttributeBySearchParam(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetInspectionTemplateAttachmentCount
        /// </summary>
        Task<int> GetInspectionTemplateAttachmentCount(string tplId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetInspectionTemplateDetail
        /// </summary>
        Task<object> GetInspectionTemplateDetail(string templateId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetInspectionTemplateScale
        /// </summary>
        Task<object> GetInspectionTemplateScale(string inspectionTemplateId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetInspectionTemplateSectionDetail
        /// </summary>
        Task<object> GetInspectionTemplateSectionDetail(string sectionId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetInspectionTypeMaintainerDetailsById
        /// </summary>
        Task<object> GetInspectionTypeMaintainerDetailsById(string vrpId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetInsuranceAuditLogsById
        /// </summary>
        Task<object> GetInsuranceAuditLogsById(string vesselInsuranceId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetInsuranceMaintainerDetails
        /// </summary>
        Task<object> GetInsuranceMaintainerDetails(string pviId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetInsuranceMaintainerPreview
        /// </summary>
        Task<object> GetInsuranceMaintainerPreview(string vesId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetMappedCompanyDetailByport
        /// </summary>
        Task<object> GetMappedCompanyDetailByport(object value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetMappedQuestionToAnswerDetail
        /// </summary>
        Task<object> GetMappedQuestionToAnswerDetail(string answerId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetMappedSupplierMakerCount
        /// </summary>
        Task<int> GetMappedSupplierMakerCount(object companyId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetMarineDocumentCategoryDataById
        /// </summary>
        Task<object> GetMarineDocumentCategoryDataById(string documentCategoryTypeId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetOfficeKeyUsers
        /// </summary>
        Task<object> GetOfficeKeyUsers(string cmpId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetOfficeKeyUsersAuditLogsByCmpId
        /// </summary>
        Task<object> GetOfficeKeyUsersAuditLogsByCmpId(string cmpId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/GetOfficeStakeholdersSetupList
        /// </summary>
        Task<object> GetOfficeStakeholdersSetupList(bool? isAssigned, PagedRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/GetPortAgentsByPortId
        /// </summary>
        Task<object> GetPortAgentsByPortId(object parameter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/GetPortAlertLogs
        /// </summary>
        Task<object> GetPortAlertLogs(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetPortAlertsByPortId
        /// </summary>
        Task<object> GetPortAlertsByPortId(object requests, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/GetPortCallWithPortAlert
        /// </summary>
        Task<object> GetPortCallWithPortAlert(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetPortHeaderDetailsByPortId
        /// </summary>
        Task<object> GetPortHeaderDetailsByPortId(string portId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/GetPortPositionAcknowledgedAlert
        /// </summary>
        Task<object> GetPortPositionAcknowledgedAlert(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/GetPortServicesByPortId
        /// </summary>
        Task<object> GetPortServicesByPortId(object parameter, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetQuestionById
        /// </summary>
        Task<object> GetQuestionById(string questionId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/GetQuestionLibrary
        /// </summary>
        Task<object> GetQuestionLibrary(object entity, PagedRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/GetQuestionLibraryToMapAppraisalForm
        /// </summary>
        Task<object> GetQuestionLibraryToMapAppraisalForm(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetSectionHierarchyPath
        /// </summary>
        Task<object> GetSectionHierarchyPath(string secId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/GetShipyardCompanies
        /// </summary>
        Task<object> GetShipyardCompanies(object companySearchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/GetTechnicalVesselListPaged
        /// </summary>
        Task<object> GetTechnicalVesselListPaged(string searchText, string searchText2, bool value, PagedRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetTopLevelVesselModuleNodeTree
        /// </summary>
        Task<UpdateResponse<bool>> GetTopLevelVesselModuleNodeTree(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/GetUnitOfMeasure
        /// </summary>
        Task<object> GetUnitOfMeasure(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetUserDefinedListById
        /// </summary>
        Task<object> GetUserDefinedListById(string listId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/GetUserDefinedListLibrary
        /// </summary>
        Task<object> GetUserDefinedListLibrary(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetUserDefinedListValues
        /// </summary>
        Task<object> GetUserDefinedListValues(string qalId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetUserDefinedListValuesBySectionId
        /// </summary>
        Task<object> GetUserDefinedListValuesBySectionId(string ratingId, string sectionId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/GetVesselInsuranceDetailsPaged
        /// </summary>
        Task<object> GetVesselInsuranceDetailsPaged(PagedRequest request, object insuranceDetailRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/GetVesselsForInsurancePaged
        /// </summary>
        Task<object> GetVesselsForInsurancePaged(PagedRequest request, object searchDetails, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetYardDetail
        /// </summary>
        Task<object> GetYardDetail(string yardId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/SaveAlertDetails
        /// </summary>
        Task<object> SaveAlertDetails(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/SaveAppraisalAnswerListLibrary
        /// </summary>
        Task<object> SaveAppraisalAnswerListLibrary(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/SaveAppraisalQuestionLibrary
        /// </summary>
        Task<object> SaveAppraisalQuestionLibrary(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/SaveCOWChecklistMaintainerDetail
        /// </summary>
        Task<object> SaveCOWChecklistMaintainerDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/SaveCountryDetail
        /// </summary>
        Task<object> SaveCountryDetail(object entity, bool updateLowLevelProperties, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/SaveDesignerDetail
        /// </summary>
        Task<object> SaveDesignerDetail(object entity, bool updateLowLevelProperties, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/SaveEPermitMaintainerDetail
        /// </summary>
        Task<object> SaveEPermitMaintainerDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/SaveInspectionTemplateDetail
        /// </summary>
        Task<object> SaveInspectionTemplateDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/SaveInspectionTypeMaintainer
        /// </summary>
        Task<object> SaveInspectionTypeMaintainer(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/SaveInsuranceMaintainerDetails
        /// </summary>
        Task<object> SaveInsuranceMaintainerDetails(object details, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/SaveMakerDetail
        /// </summary>
        Task<object> SaveMakerDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/SaveModelDetail
        /// </summary>
        Task<object> SaveModelDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/SaveOfficeKeyUsers
        /// </summary>
        Task<object> SaveOfficeKeyUsers(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/SavePortAlertAcknowledgementLog
        /// </summary>
        Task<object> SavePortAlertAcknowledgementLog(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/SavePrimaryCharterDetails
        /// </summary>
        Task<object> SavePrimaryCharterDetails(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/SaveQuestionLibrary
        /// </summary>
        Task<object> SaveQuestionLibrary(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/SaveUserDefinedList
        /// </summary>
        Task<object> SaveUserDefinedList(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/SaveWorkFlowDetails
        /// </summary>
        Task<object> SaveWorkFlowDetails(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/SaveYardDetail
        /// </summary>
        Task<object> SaveYardDetail(object request, CancellationToken cancellationToken);
    }
}
