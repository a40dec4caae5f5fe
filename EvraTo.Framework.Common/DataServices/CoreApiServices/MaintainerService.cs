/*
 * Acts as a client-side proxy for the maintainer endpoints. Each method maps to one route under
 * api/v1/MaintainerAPI and returns the task from Get or PostAsJSon directly, with no awaiting,
 * caching or local checks. Lookups and deletes keyed by one or two ids go through Get: the {n}
 * placeholders stay in the route, and matching QueryString.Value arguments are passed alongside in
 * placeholder order. Searches, saves and paged lists go through PostAsJSon, and when such a call
 * also needs query values the method builds the URL itself with string.Format before posting. The
 * endpoint address, access token and logger come in once through the constructor and are shared by
 * every call.
 */
using System.Collections.Generic;
using System.Configuration;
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
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Maintainer;
using EvraTo.Framework.Common.DataServiceContracts.Custom.MarineDocumentMaintainer;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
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
    /// Calls the MaintainerAPI web API at the address in appSettings["MaintainerService"].
    /// </summary>
    public class MaintainerService : WebApiService, IMaintainerService
    {
        /// <summary>
        /// The address is read from the MaintainerService app setting even though every route here
        /// starts with MaintainerAPI; a missing key yields null, which is passed to the base
        /// unchanged. requiresToken is always true for this service.
        /// </summary>
        public MaintainerService(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["MaintainerService"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// qalId is typed object, so any value can be passed and QueryString.Value decides how it
        /// appears in the query; the delete goes out through Get, and the outcome comes back
        /// wrapped in UpdateResponse&lt;bool&gt;.
        /// </summary>
        public Task<UpdateResponse<bool>> DeleteAppraisalAnswerDetail(object qalId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/MaintainerAPI/DeleteAppraisalAnswerDetail?qalId={0}", cancellationToken, QueryString.Value(qalId));
        }

        /// <summary>
        /// This takes a string id under the key aqlId; only the route text names the key the server
        /// sees, so renaming the C# parameter changes nothing on the wire.
        /// </summary>
        public Task<UpdateResponse<bool>> DeleteAppraisalQuestionDetail(string aqlId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/MaintainerAPI/DeleteAppraisalQuestionDetail?aqlId={0}", cancellationToken, QueryString.Value(aqlId));
        }

        /// <summary>
        /// Returns a plain bool rather than UpdateResponse&lt;bool&gt;, so callers of the two
        /// insurance deletes get no wrapped result; the id goes under the hmId key.
        /// </summary>
        public Task<bool> DeleteInsuranceHullMachinery(string hmId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/MaintainerAPI/DeleteInsuranceHullMachinery?hmId={0}", cancellationToken, QueryString.Value(hmId));
        }

        /// <summary>
        /// Has the same shape as the hull and machinery delete, keyed by piClubId and returning a
        /// plain bool.
        /// </summary>
        public Task<bool> DeleteInsurancePIClub(string piClubId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/MaintainerAPI/DeleteInsurancePIClub?piClubId={0}", cancellationToken, QueryString.Value(piClubId));
        }

        /// <summary>
        /// Deletes one question by the qudId key through Get and returns the wrapped bool, like the
        /// appraisal deletes.
        /// </summary>
        public Task<UpdateResponse<bool>> DeleteQuestion(string qudId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/MaintainerAPI/DeleteQuestion?qudId={0}", cancellationToken, QueryString.Value(qudId));
        }

        /// <summary>
        /// The query key is qalId, the same name the answer-list methods use, even though this
        /// targets a user-defined list.
        /// </summary>
        public Task<UpdateResponse<bool>> DeleteUserDefinedList(string qalId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/MaintainerAPI/DeleteUserDefinedList?qalId={0}", cancellationToken, QueryString.Value(qalId));
        }

        /// <summary>
        /// Takes no lookup argument, so the route carries no query string and only the cancellation
        /// token reaches Get.
        /// </summary>
        public Task<List<Lookup>> GetAnswerLibrary(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/MaintainerAPI/GetAnswerLibrary", cancellationToken);
        }

        /// <summary>
        /// The result is a list even though a single list id is sent.
        /// </summary>
        public Task<List<AppraisalAnswerListLibrary>> GetAnswerTypeByQalId(string qalId, CancellationToken cancellationToken)
        {
            return this.Get<List<AppraisalAnswerListLibrary>>("api/v1/MaintainerAPI/GetAnswerTypeByQalId?qalId={0}", cancellationToken, QueryString.Value(qalId));
        }

        /// <summary>
        /// The filter travels as a JSON body, so no query string is built for this search.
        /// </summary>
        public Task<List<AppraisalAnswerListLibrary>> GetAppraisalAnswerListLibraryDetail(AppraisalAnswerListLibraryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<AppraisalAnswerListLibrary>, AppraisalAnswerListLibraryRequest>("api/v1/MaintainerAPI/GetAppraisalAnswerListLibraryDetail", request, cancellationToken);
        }

        /// <summary>
        /// The key is listId here, whereas GetAnswerTypeByQalId uses qalId for a similar lookup;
        /// each route spells its own key and they are not interchangeable.
        /// </summary>
        public Task<AppraisalAnswerListLibrary> GetAppraisalAnswerListLibraryForEdit(string listId, CancellationToken cancellationToken)
        {
            return this.Get<AppraisalAnswerListLibrary>("api/v1/MaintainerAPI/GetAppraisalAnswerListLibraryForEdit?listId={0}", cancellationToken, QueryString.Value(listId));
        }

        /// <summary>
        /// entity is typed object, so the JSON body takes whatever shape the caller passes; nothing
        /// here checks it.
        /// </summary>
        public Task<List<AppraisalQuestionLibrary>> GetAppraisalQuestionLibraryDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<AppraisalQuestionLibrary>, object>("api/v1/MaintainerAPI/GetAppraisalQuestionLibraryDetail", entity, cancellationToken);
        }

        public Task<AppraisalQuestionLibrary> GetAppraisalQuestionLibraryForEdit(string questionId, CancellationToken cancellationToken)
        {
            return this.Get<AppraisalQuestionLibrary>("api/v1/MaintainerAPI/GetAppraisalQuestionLibraryForEdit?questionId={0}", cancellationToken, QueryString.Value(questionId));
        }

        /// <summary>
        /// parameter is typed object and posted as the body; GetPortAgentsByPortId and
        /// GetPortServicesByPortId take the same loose argument.
        /// </summary>
        public Task<List<CompanyAtPortDetails>> GetCompaniesAtPortByPortId(object parameter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CompanyAtPortDetails>, object>("api/v1/MaintainerAPI/GetCompaniesAtPortByPortId", parameter, cancellationToken);
        }

        /// <summary>
        /// This GET has no parameters; its response type is shared with
        /// GetMarineDocumentCategoryDataById, which adds a category id.
        /// </summary>
        public Task<MarineDocumentMaintainerResponse> GetCrewMeetingGuidelines(CancellationToken cancellationToken)
        {
            return this.Get<MarineDocumentMaintainerResponse>("api/v1/MaintainerAPI/GetCrewMeetingGuidelines", cancellationToken);
        }

        /// <summary>
        /// This and the guidance-document lookup below both use the dmfId key and differ only by
        /// route and result type.
        /// </summary>
        public Task<List<DocManLinkedAlertDetailReponse>> GetDocManLinkedAlertDetail(string dmfId, CancellationToken cancellationToken)
        {
            return this.Get<List<DocManLinkedAlertDetailReponse>>("api/v1/MaintainerAPI/GetDocManLinkedAlertDetail?dmfId={0}", cancellationToken, QueryString.Value(dmfId));
        }

        public Task<List<DocManLinkedGuidanceDocDetailResponse>> GetDocManLinkedGuidanceDocsDetail(string dmfId, CancellationToken cancellationToken)
        {
            return this.Get<List<DocManLinkedGuidanceDocDetailResponse>>("api/v1/MaintainerAPI/GetDocManLinkedGuidanceDocsDetail?dmfId={0}", cancellationToken, QueryString.Value(dmfId));
        }

        /// <summary>
        /// Looks up by a parent id under the epmParentId key; the save counterpart,
        /// SaveEPermitMaintainerDetail, posts the same EPermitMaintainerDetail type back.
        /// </summary>
        public Task<EPermitMaintainerDetail> GetEPermitMaintainerAttributeDetails(string epmParentId, CancellationToken cancellationToken)
        {
            return this.Get<EPermitMaintainerDetail>("api/v1/MaintainerAPI/GetEPermitMaintainerAttributeDetails?epmParentId={0}", cancellationToken, QueryString.Value(epmParentId));
        }

        /// <summary>
        /// The lookup codes go as one JSON array body, so any number of codes fit in a single
        /// request.
        /// </summary>
        public Task<List<InspectionMaintainerAttributeDetail>> GetInspectionMaintainerAttribute(List<InspectionMaintainerAttribute> lookupCodes, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InspectionMaintainerAttributeDetail>, List<InspectionMaintainerAttribute>>("api/v1/MaintainerAPI/GetInspectionMaintainerAttribute", lookupCodes, cancellationToken);
        }

        /// <summary>
        /// This is the search variant of the previous call, with the same result type, but the
        /// criteria arrive as one request object instead of a list of codes.
        /// </summary>
        public Task<List<InspectionMaintainerAttributeDetail>> GetInspectionMaintainerAttributeBySearchParam(InspectionMaintainerAttributeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InspectionMaintainerAttributeDetail>, InspectionMaintainerAttributeRequest>("api/v1/MaintainerAPI/GetInspectionMaintainerAttributeBySearchParam", request, cancellationToken);
        }

        /// <summary>
        /// Get&lt;int&gt; reads the response as a number; the key is tplId, while the other
        /// template lookups use templateId and inspectionTemplateId.
        /// </summary>
        public Task<int> GetInspectionTemplateAttachmentCount(string tplId, CancellationToken cancellationToken)
        {
            return this.Get<int>("api/v1/MaintainerAPI/GetInspectionTemplateAttachmentCount?tplId={0}", cancellationToken, QueryString.Value(tplId));
        }

        public Task<InspectionTemplateDetail> GetInspectionTemplateDetail(string templateId, CancellationToken cancellationToken)
        {
            return this.Get<InspectionTemplateDetail>("api/v1/MaintainerAPI/GetInspectionTemplateDetail?templateId={0}", cancellationToken, QueryString.Value(templateId));
        }

        /// <summary>
        /// The key is inspectionTemplateId here and templateId in GetInspectionTemplateDetail; keys
        /// are not uniform across routes, so copy them exactly when adding a method.
        /// </summary>
        public Task<List<InspectionTemplateScaleDetail>> GetInspectionTemplateScale(string inspectionTemplateId, CancellationToken cancellationToken)
        {
            return this.Get<List<InspectionTemplateScaleDetail>>("api/v1/MaintainerAPI/GetInspectionTemplateScale?inspectionTemplateId={0}", cancellationToken, QueryString.Value(inspectionTemplateId));
        }

        /// <summary>
        /// Sections are fetched by sectionId on their own; GetSectionHierarchyPath takes a section
        /// id under the key secId instead.
        /// </summary>
        public Task<InspectionTemplateSectionDetail> GetInspectionTemplateSectionDetail(string sectionId, CancellationToken cancellationToken)
        {
            return this.Get<InspectionTemplateSectionDetail>("api/v1/MaintainerAPI/GetInspectionTemplateSectionDetail?sectionId={0}", cancellationToken, QueryString.Value(sectionId));
        }

        /// <summary>
        /// The key is vrpId, although the method is named for an inspection type id.
        /// </summary>
        public Task<InspectionTypeMaintainerDetail> GetInspectionTypeMaintainerDetailsById(string vrpId, CancellationToken cancellationToken)
        {
            return this.Get<InspectionTypeMaintainerDetail>("api/v1/MaintainerAPI/GetInspectionTypeMaintainerDetailsById?vrpId={0}", cancellationToken, QueryString.Value(vrpId));
        }

        /// <summary>
        /// Insurance lookups each use a different key: vesselInsuranceId here, pviId for details
        /// and vesId for the preview.
        /// </summary>
        public Task<List<VesselInsuranceAuditLogDetail>> GetInsuranceAuditLogsById(string vesselInsuranceId, CancellationToken cancellationToken)
        {
            return this.Get<List<VesselInsuranceAuditLogDetail>>("api/v1/MaintainerAPI/GetInsuranceAuditLogsById?vesselInsuranceId={0}", cancellationToken, QueryString.Value(vesselInsuranceId));
        }

        public Task<PurchasingVesselInsurance> GetInsuranceMaintainerDetails(string pviId, CancellationToken cancellationToken)
        {
            return this.Get<PurchasingVesselInsurance>("api/v1/MaintainerAPI/GetInsuranceMaintainerDetails?pviId={0}", cancellationToken, QueryString.Value(pviId));
        }

        /// <summary>
        /// Keyed by vessel, this returns a list of previews rather than a single record.
        /// </summary>
        public Task<List<InsuranceMaintainerPreview>> GetInsuranceMaintainerPreview(string vesId, CancellationToken cancellationToken)
        {
            return this.Get<List<InsuranceMaintainerPreview>>("api/v1/MaintainerAPI/GetInsuranceMaintainerPreview?vesId={0}", cancellationToken, QueryString.Value(vesId));
        }

        /// <summary>
        /// The request object is posted as the body; no query values are added.
        /// </summary>
        public Task<List<CompanyPortMapResponse>> GetMappedCompanyDetailByport(CompanyPortMapRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CompanyPortMapResponse>, CompanyPortMapRequest>("api/v1/MaintainerAPI/GetMappedCompanyDetailByport", request, cancellationToken);
        }

        /// <summary>
        /// Goes from one answer id to the questions mapped to it, returned as a list of
        /// AppraisalQuestionLibrary.
        /// </summary>
        public Task<List<AppraisalQuestionLibrary>> GetMappedQuestionToAnswerDetail(string answerId, CancellationToken cancellationToken)
        {
            return this.Get<List<AppraisalQuestionLibrary>>("api/v1/MaintainerAPI/GetMappedQuestionToAnswerDetail?answerId={0}", cancellationToken, QueryString.Value(answerId));
        }

        /// <summary>
        /// companyId is typed object and, like the other loose values, is rendered through
        /// QueryString.Value; Get&lt;int&gt; reads the count.
        /// </summary>
        public Task<int> GetMappedSupplierMakerCount(object companyId, CancellationToken cancellationToken)
        {
            return this.Get<int>("api/v1/MaintainerAPI/GetMappedSupplierMakerCount?companyId={0}", cancellationToken, QueryString.Value(companyId));
        }

        public Task<MarineDocumentMaintainerResponse> GetMarineDocumentCategoryDataById(string documentCategoryTypeId, CancellationToken cancellationToken)
        {
            return this.Get<MarineDocumentMaintainerResponse>("api/v1/MaintainerAPI/GetMarineDocumentCategoryDataById?documentCategoryTypeId={0}", cancellationToken, QueryString.Value(documentCategoryTypeId));
        }

        /// <summary>
        /// Both office key-user lookups use the cmpId key; this one returns a single record and the
        /// next returns the audit log list.
        /// </summary>
        public Task<OfficeStakeholdersSetupResponse> GetOfficeKeyUsers(string cmpId, CancellationToken cancellationToken)
        {
            return this.Get<OfficeStakeholdersSetupResponse>("api/v1/MaintainerAPI/GetOfficeKeyUsers?cmpId={0}", cancellationToken, QueryString.Value(cmpId));
        }

        public Task<List<OfficeKeyStakeholderAuditLog>> GetOfficeKeyUsersAuditLogsByCmpId(string cmpId, CancellationToken cancellationToken)
        {
            return this.Get<List<OfficeKeyStakeholderAuditLog>>("api/v1/MaintainerAPI/GetOfficeKeyUsersAuditLogsByCmpId?cmpId={0}", cancellationToken, QueryString.Value(cmpId));
        }

        /// <summary>
        /// isAssigned is nullable and reaches QueryString.Value as is; the filter rides in the
        /// query while the paging settings go as the body, with string.Format placing
        /// QueryString.Value(isAssigned) after isAssigned=.
        /// </summary>
        public Task<PagedResponse<List<OfficeStakeholdersSetupResponse>>> GetOfficeStakeholdersSetupList(bool? isAssigned, PagedRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<OfficeStakeholdersSetupResponse>>, PagedRequest>(string.Format("api/v1/MaintainerAPI/GetOfficeStakeholdersSetupList?isAssigned={0}", QueryString.Value(isAssigned)), request, cancellationToken);
        }

        /// <summary>
        /// Has the same loose object body as GetCompaniesAtPortByPortId but a different route; the
        /// result type is also CompanyAtPortDetails.
        /// </summary>
        public Task<List<CompanyAtPortDetails>> GetPortAgentsByPortId(object parameter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CompanyAtPortDetails>, object>("api/v1/MaintainerAPI/GetPortAgentsByPortId", parameter, cancellationToken);
        }

        /// <summary>
        /// Takes AcknowledgeAlertRequest, the same request type as
        /// GetPortPositionAcknowledgedAlert, but uses a different route and returns log entries
        /// instead of alerts.
        /// </summary>
        public Task<List<PortAlertLogDetail>> GetPortAlertLogs(AcknowledgeAlertRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PortAlertLogDetail>, AcknowledgeAlertRequest>("api/v1/MaintainerAPI/GetPortAlertLogs", request, cancellationToken);
        }

        /// <summary>
        /// The parameter is named requests but holds one PortAlertRequest, which is posted as the
        /// body.
        /// </summary>
        public Task<List<PortAlertDetail>> GetPortAlertsByPortId(PortAlertRequest requests, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PortAlertDetail>, PortAlertRequest>("api/v1/MaintainerAPI/GetPortAlertsByPortId", requests, cancellationToken);
        }

        public Task<List<PortCallwithPortAlert>> GetPortCallWithPortAlert(PortCallWithPortAlertRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PortCallwithPortAlert>, PortCallWithPortAlertRequest>("api/v1/MaintainerAPI/GetPortCallWithPortAlert", request, cancellationToken);
        }

        /// <summary>
        /// A single port id goes under the portId key and one header object comes back.
        /// </summary>
        public Task<PortHeaderDetails> GetPortHeaderDetailsByPortId(string portId, CancellationToken cancellationToken)
        {
            return this.Get<PortHeaderDetails>("api/v1/MaintainerAPI/GetPortHeaderDetailsByPortId?portId={0}", cancellationToken, QueryString.Value(portId));
        }

        public Task<List<PortAlertDetail>> GetPortPositionAcknowledgedAlert(AcknowledgeAlertRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PortAlertDetail>, AcknowledgeAlertRequest>("api/v1/MaintainerAPI/GetPortPositionAcknowledgedAlert", request, cancellationToken);
        }

        /// <summary>
        /// The loose object body again returns a list, here of PortServiceDetails.
        /// </summary>
        public Task<List<PortServiceDetails>> GetPortServicesByPortId(object parameter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PortServiceDetails>, object>("api/v1/MaintainerAPI/GetPortServicesByPortId", parameter, cancellationToken);
        }

        /// <summary>
        /// Returns one QuestionLibraryResponse, the same type SaveQuestionLibrary posts.
        /// </summary>
        public Task<QuestionLibraryResponse> GetQuestionById(string questionId, CancellationToken cancellationToken)
        {
            return this.Get<QuestionLibraryResponse>("api/v1/MaintainerAPI/GetQuestionById?questionId={0}", cancellationToken, QueryString.Value(questionId));
        }

        /// <summary>
        /// The filter and the paging are wrapped in one anonymous object whose members take the
        /// parameter names entity and request, so renaming either parameter changes the body sent.
        /// </summary>
        public Task<PagedResponse<List<QuestionLibraryResponse>>> GetQuestionLibrary(QuestionLibraryRequest entity, PagedRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<QuestionLibraryResponse>>, object>("api/v1/MaintainerAPI/GetQuestionLibrary", new { entity, request }, cancellationToken);
        }

        /// <summary>
        /// The request is posted as is and yields the questions offered for mapping onto an
        /// appraisal form.
        /// </summary>
        public Task<List<QuestionLibraryToMapAppraisalForm>> GetQuestionLibraryToMapAppraisalForm(AppraisalQuestionLibraryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<QuestionLibraryToMapAppraisalForm>, AppraisalQuestionLibraryRequest>("api/v1/MaintainerAPI/GetQuestionLibraryToMapAppraisalForm", request, cancellationToken);
        }

        /// <summary>
        /// The result is a list of hierarchy entries for one section, sent under the key secId.
        /// </summary>
        public Task<List<SectionHierarchyResponse>> GetSectionHierarchyPath(string secId, CancellationToken cancellationToken)
        {
            return this.Get<List<SectionHierarchyResponse>>("api/v1/MaintainerAPI/GetSectionHierarchyPath?secId={0}", cancellationToken, QueryString.Value(secId));
        }

        /// <summary>
        /// Unlike the other paged lists, no separate PagedRequest is taken; only the search request
        /// is posted, yet the result is still a PagedResponse.
        /// </summary>
        public Task<PagedResponse<List<ShipyardCompanyDetailResponse>>> GetShipyardCompanies(ShipyardCompanyDetailRequest companySearchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<ShipyardCompanyDetailResponse>>, ShipyardCompanyDetailRequest>("api/v1/MaintainerAPI/GetShipyardCompanies", companySearchRequest, cancellationToken);
        }

        /// <summary>
        /// Three query values fill {0}, {1} and {2} in argument order, so for searchText "A",
        /// searchText2 "B" and value true the URL ends with searchText= QueryString.Value("A"),
        /// then searchText2= QueryString.Value("B"), then value= QueryString.Value(true); the
        /// paging goes as the body.
        /// </summary>
        public Task<PagedResponse<List<TechnicalVesselListDetail>>> GetTechnicalVesselListPaged(string searchText, string searchText2, bool value, PagedRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<TechnicalVesselListDetail>>, PagedRequest>(string.Format("api/v1/MaintainerAPI/GetTechnicalVesselListPaged?searchText={0}&searchText2={1}&value={2}", QueryString.Value(searchText), QueryString.Value(searchText2), QueryString.Value(value)), request, cancellationToken);
        }

        /// <summary>
        /// This parameterless GET returns a flat list of UserMenuItem for the vessel module tree.
        /// </summary>
        public Task<List<UserMenuItem>> GetTopLevelVesselModuleNodeTree(CancellationToken cancellationToken)
        {
            return this.Get<List<UserMenuItem>>("api/v1/MaintainerAPI/GetTopLevelVesselModuleNodeTree", cancellationToken);
        }

        /// <summary>
        /// The request object is posted as the body to look up units of measure.
        /// </summary>
        public Task<List<UnitOfMeasureResponse>> GetUnitOfMeasure(UnitOfMeasureRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<UnitOfMeasureResponse>, UnitOfMeasureRequest>("api/v1/MaintainerAPI/GetUnitOfMeasure", request, cancellationToken);
        }

        /// <summary>
        /// Returns one list by the listId key; GetUserDefinedListValues below uses qalId instead.
        /// </summary>
        public Task<UserDefinedListLibraryResponse> GetUserDefinedListById(string listId, CancellationToken cancellationToken)
        {
            return this.Get<UserDefinedListLibraryResponse>("api/v1/MaintainerAPI/GetUserDefinedListById?listId={0}", cancellationToken, QueryString.Value(listId));
        }

        /// <summary>
        /// The search criteria go as the body and a plain list comes back, with no paging wrapper.
        /// </summary>
        public Task<List<UserDefinedListLibraryResponse>> GetUserDefinedListLibrary(UserDefinedListLibraryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<UserDefinedListLibraryResponse>, UserDefinedListLibraryRequest>("api/v1/MaintainerAPI/GetUserDefinedListLibrary", request, cancellationToken);
        }

        public Task<List<UserDefinedListLibraryResponse>> GetUserDefinedListValues(string qalId, CancellationToken cancellationToken)
        {
            return this.Get<List<UserDefinedListLibraryResponse>>("api/v1/MaintainerAPI/GetUserDefinedListValues?qalId={0}", cancellationToken, QueryString.Value(qalId));
        }

        /// <summary>
        /// There are two placeholders: ratingId fills {0} and sectionId fills {1}, so swapping the
        /// arguments would swap the values sent under each key.
        /// </summary>
        public Task<List<UserDefinedListLibraryResponse>> GetUserDefinedListValuesBySectionId(string ratingId, string sectionId, CancellationToken cancellationToken)
        {
            return this.Get<List<UserDefinedListLibraryResponse>>("api/v1/MaintainerAPI/GetUserDefinedListValuesBySectionId?ratingId={0}&sectionId={1}", cancellationToken, QueryString.Value(ratingId), QueryString.Value(sectionId));
        }

        /// <summary>
        /// The anonymous wrapper lists request first; its member names request and
        /// insuranceDetailRequest come from the parameter names and form the body keys.
        /// </summary>
        public Task<PagedResponse<List<VesselInsuranceDetailsResponse>>> GetVesselInsuranceDetailsPaged(PagedRequest request, VesselInsuranceDetailsRequest insuranceDetailRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<VesselInsuranceDetailsResponse>>, object>("api/v1/MaintainerAPI/GetVesselInsuranceDetailsPaged", new { request, insuranceDetailRequest }, cancellationToken);
        }

        /// <summary>
        /// This has the same wrapper pattern as the previous method, with members named request and
        /// searchDetails.
        /// </summary>
        public Task<PagedResponse<List<VesselDetailsResponse>>> GetVesselsForInsurancePaged(PagedRequest request, VesselDetailsRequest searchDetails, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<VesselDetailsResponse>>, object>("api/v1/MaintainerAPI/GetVesselsForInsurancePaged", new { request, searchDetails }, cancellationToken);
        }

        /// <summary>
        /// The yard is fetched by the yardId key; SaveYardDetail posts the same type back.
        /// </summary>
        public Task<YardDetail> GetYardDetail(string yardId, CancellationToken cancellationToken)
        {
            return this.Get<YardDetail>("api/v1/MaintainerAPI/GetYardDetail?yardId={0}", cancellationToken, QueryString.Value(yardId));
        }

        /// <summary>
        /// Posts the whole entity and receives it back inside UpdateResponse, with no query flag.
        /// </summary>
        public Task<UpdateResponse<AlertMaintainerResponse>> SaveAlertDetails(AlertMaintainerResponse entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<AlertMaintainerResponse>, AlertMaintainerResponse>("api/v1/MaintainerAPI/SaveAlertDetails", entity, cancellationToken);
        }

        /// <summary>
        /// The bool travels under the query key value while the entity is the body; most save
        /// methods below repeat this value pattern.
        /// </summary>
        public Task<UpdateResponse<AppraisalAnswerListLibrary>> SaveAppraisalAnswerListLibrary(AppraisalAnswerListLibrary entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<AppraisalAnswerListLibrary>, AppraisalAnswerListLibrary>(string.Format("api/v1/MaintainerAPI/SaveAppraisalAnswerListLibrary?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// Uses the same value-in-query, entity-in-body pattern as the answer list save above.
        /// </summary>
        public Task<UpdateResponse<AppraisalQuestionLibrary>> SaveAppraisalQuestionLibrary(AppraisalQuestionLibrary entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<AppraisalQuestionLibrary>, AppraisalQuestionLibrary>(string.Format("api/v1/MaintainerAPI/SaveAppraisalQuestionLibrary?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// The checklist entity is posted without any query flag.
        /// </summary>
        public Task<UpdateResponse<COWChecklistMaintainerResponse>> SaveCOWChecklistMaintainerDetail(COWChecklistMaintainerResponse entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<COWChecklistMaintainerResponse>, COWChecklistMaintainerResponse>("api/v1/MaintainerAPI/SaveCOWChecklistMaintainerDetail", entity, cancellationToken);
        }

        /// <summary>
        /// The cancellation parameter is named token here and is unrelated to the AccessToken given
        /// to the constructor; the flag goes under the key updateLowLevelProperties rather than
        /// value.
        /// </summary>
        public Task<UpdateResponse<CountryDetail>> SaveCountryDetail(CountryDetail entity, bool updateLowLevelProperties, CancellationToken token)
        {
            return this.PostAsJSon<UpdateResponse<CountryDetail>, CountryDetail>(string.Format("api/v1/MaintainerAPI/SaveCountryDetail?updateLowLevelProperties={0}", QueryString.Value(updateLowLevelProperties)), entity, token);
        }

        /// <summary>
        /// Uses the same updateLowLevelProperties key and token naming as SaveCountryDetail.
        /// </summary>
        public Task<UpdateResponse<DesignerDetailResponse>> SaveDesignerDetail(DesignerDetailResponse entity, bool updateLowLevelProperties, CancellationToken token)
        {
            return this.PostAsJSon<UpdateResponse<DesignerDetailResponse>, DesignerDetailResponse>(string.Format("api/v1/MaintainerAPI/SaveDesignerDetail?updateLowLevelProperties={0}", QueryString.Value(updateLowLevelProperties)), entity, token);
        }

        /// <summary>
        /// Posts without a flag and returns the detail wrapped in UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<EPermitMaintainerDetail>> SaveEPermitMaintainerDetail(EPermitMaintainerDetail entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<EPermitMaintainerDetail>, EPermitMaintainerDetail>("api/v1/MaintainerAPI/SaveEPermitMaintainerDetail", entity, cancellationToken);
        }

        /// <summary>
        /// The value flag is formatted into the query, and the template is posted as the body.
        /// </summary>
        public Task<UpdateResponse<InspectionTemplateDetail>> SaveInspectionTemplateDetail(InspectionTemplateDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<InspectionTemplateDetail>, InspectionTemplateDetail>(string.Format("api/v1/MaintainerAPI/SaveInspectionTemplateDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// Uses the same value query pattern for inspection types.
        /// </summary>
        public Task<UpdateResponse<InspectionTypeMaintainerDetail>> SaveInspectionTypeMaintainer(InspectionTypeMaintainerDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<InspectionTypeMaintainerDetail>, InspectionTypeMaintainerDetail>(string.Format("api/v1/MaintainerAPI/SaveInspectionTypeMaintainer?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// The parameter is named details but is posted as the body just as entity is elsewhere;
        /// the flag goes under value.
        /// </summary>
        public Task<UpdateResponse<PurchasingVesselInsurance>> SaveInsuranceMaintainerDetails(PurchasingVesselInsurance details, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<PurchasingVesselInsurance>, PurchasingVesselInsurance>(string.Format("api/v1/MaintainerAPI/SaveInsuranceMaintainerDetails?value={0}", QueryString.Value(value)), details, cancellationToken);
        }

        /// <summary>
        /// Uses the value query pattern for maker records.
        /// </summary>
        public Task<UpdateResponse<MakerInformation>> SaveMakerDetail(MakerInformation entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<MakerInformation>, MakerInformation>(string.Format("api/v1/MaintainerAPI/SaveMakerDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// The body type is ModelDetailResponse, the same type ItemsAPI's getModelDetail returns in
        /// a list.
        /// </summary>
        public Task<UpdateResponse<ModelDetailResponse>> SaveModelDetail(ModelDetailResponse entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<ModelDetailResponse>, ModelDetailResponse>(string.Format("api/v1/MaintainerAPI/SaveModelDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// request holds the full stakeholders record and is posted without a query flag.
        /// </summary>
        public Task<UpdateResponse<OfficeStakeholdersSetupResponse>> SaveOfficeKeyUsers(OfficeStakeholdersSetupResponse request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<OfficeStakeholdersSetupResponse>, OfficeStakeholdersSetupResponse>("api/v1/MaintainerAPI/SaveOfficeKeyUsers", request, cancellationToken);
        }

        /// <summary>
        /// A list of acknowledgement entries goes in one post, and the wrapped result is typed as
        /// the same list.
        /// </summary>
        public Task<UpdateResponse<List<PortAlertAcknowledgementLogRequest>>> SavePortAlertAcknowledgementLog(List<PortAlertAcknowledgementLogRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<PortAlertAcknowledgementLogRequest>>, List<PortAlertAcknowledgementLogRequest>>("api/v1/MaintainerAPI/SavePortAlertAcknowledgementLog", request, cancellationToken);
        }

        /// <summary>
        /// The charter details are posted as one entity without a query flag.
        /// </summary>
        public Task<UpdateResponse<PrimaryCharterDetailsListResponse>> SavePrimaryCharterDetails(PrimaryCharterDetailsListResponse entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<PrimaryCharterDetailsListResponse>, PrimaryCharterDetailsListResponse>("api/v1/MaintainerAPI/SavePrimaryCharterDetails", entity, cancellationToken);
        }

        /// <summary>
        /// The value flag goes in the query and the question is the body.
        /// </summary>
        public Task<UpdateResponse<QuestionLibraryResponse>> SaveQuestionLibrary(QuestionLibraryResponse entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<QuestionLibraryResponse>, QuestionLibraryResponse>(string.Format("api/v1/MaintainerAPI/SaveQuestionLibrary?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// Follows the value pattern, with the user-defined list as the body.
        /// </summary>
        public Task<UpdateResponse<UserDefinedListLibraryResponse>> SaveUserDefinedList(UserDefinedListLibraryResponse entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<UserDefinedListLibraryResponse>, UserDefinedListLibraryResponse>(string.Format("api/v1/MaintainerAPI/SaveUserDefinedList?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// Follows the value pattern for workflow details.
        /// </summary>
        public Task<UpdateResponse<WorkFlowDetails>> SaveWorkFlowDetails(WorkFlowDetails entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<WorkFlowDetails>, WorkFlowDetails>(string.Format("api/v1/MaintainerAPI/SaveWorkFlowDetails?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// Saves a yard without a query flag and receives the saved YardDetail inside
        /// UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<YardDetail>> SaveYardDetail(YardDetail request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<YardDetail>, YardDetail>("api/v1/MaintainerAPI/SaveYardDetail", request, cancellationToken);
        }
    }
}
