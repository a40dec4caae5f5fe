using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.DesignerMaintainer;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Contracts.Custom.MakerMaintainer;
using EvraTo.Contracts.Custom.Marine.COWDocumentManagement;
using EvraTo.Contracts.Custom.Marine.PrimaryCharterDetail;
using EvraTo.Contracts.Custom.MarineDocumentMaintainer;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.Contracts.Custom.UserMangement;
using EvraTo.Contracts.Custom.WorkFlowMaintainer;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Filters;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Maintainer;
using EvraTo.Framework.Common.DataServiceContracts.Custom.MarineDocumentMaintainer;
using EvraTo.Framework.Common.Model.AlertMaintainer;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.EPermitMaintainer;
using EvraTo.Framework.Common.Model.Marine.Enumerations;
using EvraTo.Framework.Common.Model.Marine.Maintainer.PortOrLocationMaintainer;
using EvraTo.Framework.Common.Model.OfficeStakeholdersSetup;
using EvraTo.Framework.Common.Model.Port;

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
        Task<UpdateResponse<bool>> DeleteAppraisalQuestionDetail(string aqlId, CancellationToken cancellationToken);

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
        Task<UpdateResponse<bool>> DeleteQuestion(string qudId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/DeleteUserDefinedList
        /// </summary>
        Task<UpdateResponse<bool>> DeleteUserDefinedList(string qalId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetAnswerLibrary
        /// </summary>
        Task<List<Lookup>> GetAnswerLibrary(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetAnswerTypeByQalId
        /// </summary>
        Task<List<AppraisalAnswerListLibrary>> GetAnswerTypeByQalId(string qalId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/GetAppraisalAnswerListLibraryDetail
        /// </summary>
        Task<List<AppraisalAnswerListLibrary>> GetAppraisalAnswerListLibraryDetail(AppraisalAnswerListLibraryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetAppraisalAnswerListLibraryForEdit
        /// </summary>
        Task<AppraisalAnswerListLibrary> GetAppraisalAnswerListLibraryForEdit(string listId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/GetAppraisalQuestionLibraryDetail
        /// </summary>
        Task<List<AppraisalQuestionLibrary>> GetAppraisalQuestionLibraryDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetAppraisalQuestionLibraryForEdit
        /// </summary>
        Task<AppraisalQuestionLibrary> GetAppraisalQuestionLibraryForEdit(string questionId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/GetCompaniesAtPortByPortId
        /// </summary>
        Task<List<CompanyAtPortDetails>> GetCompaniesAtPortByPortId(object parameter, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetCrewMeetingGuidelines
        /// </summary>
        Task<MarineDocumentMaintainerResponse> GetCrewMeetingGuidelines(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetDocManLinkedAlertDetail
        /// </summary>
        Task<List<DocManLinkedAlertDetailReponse>> GetDocManLinkedAlertDetail(string dmfId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetDocManLinkedGuidanceDocsDetail
        /// </summary>
        Task<List<DocManLinkedGuidanceDocDetailResponse>> GetDocManLinkedGuidanceDocsDetail(string dmfId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetEPermitMaintainerAttributeDetails
        /// </summary>
        Task<EPermitMaintainerDetail> GetEPermitMaintainerAttributeDetails(string epmParentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/GetInspectionMaintainerAttribute
        /// </summary>
        Task<List<InspectionMaintainerAttributeDetail>> GetInspectionMaintainerAttribute(List<InspectionMaintainerAttribute> lookupCodes, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/GetInspectionMaintainerAttributeBySearchParam
        /// </summary>
        Task<List<InspectionMaintainerAttributeDetail>> GetInspectionMaintainerAttributeBySearchParam(InspectionMaintainerAttributeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetInspectionTemplateAttachmentCount
        /// </summary>
        Task<int> GetInspectionTemplateAttachmentCount(string tplId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetInspectionTemplateDetail
        /// </summary>
        Task<InspectionTemplateDetail> GetInspectionTemplateDetail(string templateId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetInspectionTemplateScale
        /// </summary>
        Task<List<InspectionTemplateScaleDetail>> GetInspectionTemplateScale(string inspectionTemplateId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetInspectionTemplateSectionDetail
        /// </summary>
        Task<InspectionTemplateSectionDetail> GetInspectionTemplateSectionDetail(string sectionId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetInspectionTypeMaintainerDetailsById
        /// </summary>
        Task<InspectionTypeMaintainerDetail> GetInspectionTypeMaintainerDetailsById(string vrpId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetInsuranceAuditLogsById
        /// </summary>
        Task<List<VesselInsuranceAuditLogDetail>> GetInsuranceAuditLogsById(string vesselInsuranceId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetInsuranceMaintainerDetails
        /// </summary>
        Task<PurchasingVesselInsurance> GetInsuranceMaintainerDetails(string pviId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetInsuranceMaintainerPreview
        /// </summary>
        Task<List<InsuranceMaintainerPreview>> GetInsuranceMaintainerPreview(string vesId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/GetMappedCompanyDetailByport
        /// </summary>
        Task<List<CompanyPortMapResponse>> GetMappedCompanyDetailByport(CompanyPortMapRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetMappedQuestionToAnswerDetail
        /// </summary>
        Task<List<AppraisalQuestionLibrary>> GetMappedQuestionToAnswerDetail(string answerId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetMappedSupplierMakerCount
        /// </summary>
        Task<int> GetMappedSupplierMakerCount(object companyId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetMarineDocumentCategoryDataById
        /// </summary>
        Task<MarineDocumentMaintainerResponse> GetMarineDocumentCategoryDataById(string documentCategoryTypeId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetOfficeKeyUsers
        /// </summary>
        Task<OfficeStakeholdersSetupResponse> GetOfficeKeyUsers(string cmpId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetOfficeKeyUsersAuditLogsByCmpId
        /// </summary>
        Task<List<OfficeKeyStakeholderAuditLog>> GetOfficeKeyUsersAuditLogsByCmpId(string cmpId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/GetOfficeStakeholdersSetupList
        /// </summary>
        Task<PagedResponse<List<OfficeStakeholdersSetupResponse>>> GetOfficeStakeholdersSetupList(bool? isAssigned, PagedRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/GetPortAgentsByPortId
        /// </summary>
        Task<List<CompanyAtPortDetails>> GetPortAgentsByPortId(object parameter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/GetPortAlertLogs
        /// </summary>
        Task<List<PortAlertLogDetail>> GetPortAlertLogs(AcknowledgeAlertRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/GetPortAlertsByPortId
        /// </summary>
        Task<List<PortAlertDetail>> GetPortAlertsByPortId(PortAlertRequest requests, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/GetPortCallWithPortAlert
        /// </summary>
        Task<List<PortCallwithPortAlert>> GetPortCallWithPortAlert(PortCallWithPortAlertRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetPortHeaderDetailsByPortId
        /// </summary>
        Task<PortHeaderDetails> GetPortHeaderDetailsByPortId(string portId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/GetPortPositionAcknowledgedAlert
        /// </summary>
        Task<List<PortAlertDetail>> GetPortPositionAcknowledgedAlert(AcknowledgeAlertRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/GetPortServicesByPortId
        /// </summary>
        Task<List<PortServiceDetails>> GetPortServicesByPortId(object parameter, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetQuestionById
        /// </summary>
        Task<QuestionLibraryResponse> GetQuestionById(string questionId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/GetQuestionLibrary
        /// </summary>
        Task<PagedResponse<List<QuestionLibraryResponse>>> GetQuestionLibrary(QuestionLibraryRequest entity, PagedRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/GetQuestionLibraryToMapAppraisalForm
        /// </summary>
        Task<List<QuestionLibraryToMapAppraisalForm>> GetQuestionLibraryToMapAppraisalForm(AppraisalQuestionLibraryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetSectionHierarchyPath
        /// </summary>
        Task<List<SectionHierarchyResponse>> GetSectionHierarchyPath(string secId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/GetShipyardCompanies
        /// </summary>
        Task<PagedResponse<List<ShipyardCompanyDetailResponse>>> GetShipyardCompanies(ShipyardCompanyDetailRequest companySearchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/GetTechnicalVesselListPaged
        /// </summary>
        Task<PagedResponse<List<TechnicalVesselListDetail>>> GetTechnicalVesselListPaged(string searchText, string searchText2, bool value, PagedRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetTopLevelVesselModuleNodeTree
        /// </summary>
        Task<List<UserMenuItem>> GetTopLevelVesselModuleNodeTree(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/GetUnitOfMeasure
        /// </summary>
        Task<List<UnitOfMeasureResponse>> GetUnitOfMeasure(UnitOfMeasureRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetUserDefinedListById
        /// </summary>
        Task<UserDefinedListLibraryResponse> GetUserDefinedListById(string listId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/GetUserDefinedListLibrary
        /// </summary>
        Task<List<UserDefinedListLibraryResponse>> GetUserDefinedListLibrary(UserDefinedListLibraryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetUserDefinedListValues
        /// </summary>
        Task<List<UserDefinedListLibraryResponse>> GetUserDefinedListValues(string qalId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetUserDefinedListValuesBySectionId
        /// </summary>
        Task<List<UserDefinedListLibraryResponse>> GetUserDefinedListValuesBySectionId(string ratingId, string sectionId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/GetVesselInsuranceDetailsPaged
        /// </summary>
        Task<PagedResponse<List<VesselInsuranceDetailsResponse>>> GetVesselInsuranceDetailsPaged(PagedRequest request, VesselInsuranceDetailsRequest insuranceDetailRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/GetVesselsForInsurancePaged
        /// </summary>
        Task<PagedResponse<List<VesselDetailsResponse>>> GetVesselsForInsurancePaged(PagedRequest request, VesselDetailsRequest searchDetails, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/MaintainerAPI/GetYardDetail
        /// </summary>
        Task<YardDetail> GetYardDetail(string yardId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/SaveAlertDetails
        /// </summary>
        Task<UpdateResponse<AlertMaintainerResponse>> SaveAlertDetails(AlertMaintainerResponse entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/SaveAppraisalAnswerListLibrary
        /// </summary>
        Task<UpdateResponse<AppraisalAnswerListLibrary>> SaveAppraisalAnswerListLibrary(AppraisalAnswerListLibrary entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/SaveAppraisalQuestionLibrary
        /// </summary>
        Task<UpdateResponse<AppraisalQuestionLibrary>> SaveAppraisalQuestionLibrary(AppraisalQuestionLibrary entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/SaveCOWChecklistMaintainerDetail
        /// </summary>
        Task<UpdateResponse<COWChecklistMaintainerResponse>> SaveCOWChecklistMaintainerDetail(COWChecklistMaintainerResponse entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/SaveCountryDetail
        /// </summary>
        Task<UpdateResponse<CountryDetail>> SaveCountryDetail(CountryDetail entity, bool updateLowLevelProperties, CancellationToken token);

        /// <summary>
        /// POST api/v1/MaintainerAPI/SaveDesignerDetail
        /// </summary>
        Task<UpdateResponse<DesignerDetailResponse>> SaveDesignerDetail(DesignerDetailResponse entity, bool updateLowLevelProperties, CancellationToken token);

        /// <summary>
        /// POST api/v1/MaintainerAPI/SaveEPermitMaintainerDetail
        /// </summary>
        Task<UpdateResponse<EPermitMaintainerDetail>> SaveEPermitMaintainerDetail(EPermitMaintainerDetail entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/SaveInspectionTemplateDetail
        /// </summary>
        Task<UpdateResponse<InspectionTemplateDetail>> SaveInspectionTemplateDetail(InspectionTemplateDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/SaveInspectionTypeMaintainer
        /// </summary>
        Task<UpdateResponse<InspectionTypeMaintainerDetail>> SaveInspectionTypeMaintainer(InspectionTypeMaintainerDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/SaveInsuranceMaintainerDetails
        /// </summary>
        Task<UpdateResponse<PurchasingVesselInsurance>> SaveInsuranceMaintainerDetails(PurchasingVesselInsurance details, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/SaveMakerDetail
        /// </summary>
        Task<UpdateResponse<MakerInformation>> SaveMakerDetail(MakerInformation entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/SaveModelDetail
        /// </summary>
        Task<UpdateResponse<ModelDetailResponse>> SaveModelDetail(ModelDetailResponse entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/SaveOfficeKeyUsers
        /// </summary>
        Task<UpdateResponse<OfficeStakeholdersSetupResponse>> SaveOfficeKeyUsers(OfficeStakeholdersSetupResponse request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/SavePortAlertAcknowledgementLog
        /// </summary>
        Task<UpdateResponse<List<PortAlertAcknowledgementLogRequest>>> SavePortAlertAcknowledgementLog(List<PortAlertAcknowledgementLogRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/SavePrimaryCharterDetails
        /// </summary>
        Task<UpdateResponse<PrimaryCharterDetailsListResponse>> SavePrimaryCharterDetails(PrimaryCharterDetailsListResponse entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/SaveQuestionLibrary
        /// </summary>
        Task<UpdateResponse<QuestionLibraryResponse>> SaveQuestionLibrary(QuestionLibraryResponse entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/SaveUserDefinedList
        /// </summary>
        Task<UpdateResponse<UserDefinedListLibraryResponse>> SaveUserDefinedList(UserDefinedListLibraryResponse entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/SaveWorkFlowDetails
        /// </summary>
        Task<UpdateResponse<WorkFlowDetails>> SaveWorkFlowDetails(WorkFlowDetails entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MaintainerAPI/SaveYardDetail
        /// </summary>
        Task<UpdateResponse<YardDetail>> SaveYardDetail(YardDetail request, CancellationToken cancellationToken);
    }
}
