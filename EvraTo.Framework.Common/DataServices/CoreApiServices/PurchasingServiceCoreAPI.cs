/*
 * Forwards purchasing operations to a remote web API: each public method maps one interface member
 * onto one route under api/v1/PurchasingAPI, relative to the base address read from
 * appSettings["PurchasingDataserviceAPI"] in the constructor. Methods that call the inherited
 * PostAsJSon send their single input as the request body. Methods that call the inherited Get pass
 * a route template whose {0}, {1} and later slots are matched, in order, with QueryString.Value of
 * each argument. The class has no fields of its own. All methods but ProcessIHMExtractExcelExport
 * return the helper's task unawaited, so results, failures and cancellation come from
 * WebApiService.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Common.Queries;
using EvraTo.Contracts.Custom.Belvito;
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.ContractBase;
using EvraTo.Contracts.Custom.EntityCatalogue;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Contracts.Custom.Requisition;
using EvraTo.Contracts.Custom.Shared;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.CompanyProcurementDetailTypes;
using EvraTo.Contracts.Web.CustomEntities.PurchasingControlSchema.CustomEntity;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts.GeneralLedger;
using EvraTo.DataServices.Shared.Contracts.CargoOps;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Imo;
using EvraTo.DataServices.Shared.Contracts.ProcurementTOM;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.DataServicesAPI;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.DataServices.Shared.Helpers.Purchasing;
using EvraTo.DataServices.Shared.ManagedEnumerations.Agent.CheckIn;
using EvraTo.DataServices.Shared.Models;
using EvraTo.DataServices.Shared.QueryParameters;
using EvraTo.DataServices.Shared.Requests.Purchasing;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Purchasing;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Authentication;
using EvraTo.Framework.Common.Model.Catalogue;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Enums;
using EvraTo.Framework.Common.Model.Marine.DefectManager;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the PurchasingAPI web API at the address in appSettings["PurchasingDataserviceAPI"].
    /// </summary>
    public class PurchasingServiceCoreAPI : WebApiService, IPurchasingServiceCoreAPI
    {
        /// <summary>
        /// requiresToken is true and the token and logger are handed to the base class. The address
        /// is read from the PurchasingDataserviceAPI app setting once per instance; a missing key
        /// yields null from AppSettings, which is passed on as is.
        /// </summary>
        public PurchasingServiceCoreAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["PurchasingDataserviceAPI"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// Sends the PurchaseOrderTextDetail itself as the JSON body. The bool comes straight from
        /// the server's reply with no local check.
        /// </summary>
        public Task<bool> AddEditPOTextDetails(PurchaseOrderTextDetail entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, PurchaseOrderTextDetail>("api/v1/PurchasingAPI/AddEditPOTextDetails", entity, cancellationToken);
        }

        /// <summary>
        /// The reply carries a CreateRequisitionRequest inside UpdateResponse, so the caller reads
        /// the requisition back from the response rather than from the request it posted.
        /// </summary>
        public Task<UpdateResponse<CreateRequisitionRequest>> AddEditRequisitionDetail(AddEditRequisitionDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<CreateRequisitionRequest>, AddEditRequisitionDetailRequest>("api/v1/PurchasingAPI/AddEditRequisitionDetail", request, cancellationToken);
        }

        /// <summary>
        /// There is no async or await here: the helper's task is returned as is. An exception
        /// thrown by the helper before it produces a task therefore reaches the caller at the call
        /// itself, not when the task is awaited.
        /// </summary>
        public Task<UpdateResponse<bool>> AuthoriseRequisition(AuthoriseRequisitionRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, AuthoriseRequisitionRequest>("api/v1/PurchasingAPI/AuthoriseRequisition", request, cancellationToken);
        }

        /// <summary>
        /// Same shape as AuthoriseRequisition, a request body in and UpdateResponse&lt;bool&gt;
        /// out; only the route and the request type differ.
        /// </summary>
        public Task<UpdateResponse<bool>> CancelPLOrder(CancelPLOrderRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, CancelPLOrderRequest>("api/v1/PurchasingAPI/CancelPLOrder", request, cancellationToken);
        }

        /// <summary>
        /// The reply is read as OrderAccrualDetail, a different type from the ChangeAccrualRequest
        /// that is sent, so the caller gets the server's accrual data back rather than an echo of
        /// its input.
        /// </summary>
        public Task<OrderAccrualDetail> ChangeAccruals(ChangeAccrualRequest accrualDetails, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<OrderAccrualDetail, ChangeAccrualRequest>("api/v1/PurchasingAPI/ChangeAccruals", accrualDetails, cancellationToken);
        }

        /// <summary>
        /// Entity counterpart of ChangeAccruals. It returns only a bool, so no accrual detail comes
        /// back for the caller to refresh from.
        /// </summary>
        public Task<bool> ChangeEntityAccruals(ChangeEntityAccrualRequest entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, ChangeEntityAccrualRequest>("api/v1/PurchasingAPI/ChangeEntityAccruals", entity, cancellationToken);
        }

        /// <summary>
        /// The check runs on the server on every call. Nothing is cached here, so two calls with
        /// the same name make two requests.
        /// </summary>
        public Task<bool> CheckCatalogueNameExists(CheckCatalogueNameExistsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, CheckCatalogueNameExistsRequest>("api/v1/PurchasingAPI/CheckCatalogueNameExists", request, cancellationToken);
        }

        /// <summary>
        /// Posts a CompanyAssociate directly rather than a dedicated request type. The same type is
        /// listed by GetAssociatedCompanies and returned inside UpsertCompanyAssociate's reply.
        /// </summary>
        public Task<bool> CheckCmpGroupAssociateExists(CompanyAssociate companyAssociateRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, CompanyAssociate>("api/v1/PurchasingAPI/CheckCmpGroupAssociateExists", companyAssociateRequest, cancellationToken);
        }

        /// <summary>
        /// Entity-catalogue counterpart of CheckCatalogueNameExists, with its own request type and
        /// route.
        /// </summary>
        public Task<bool> CheckEntityCatalogueNameExists(CheckEntityCatalogueNameExistsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, CheckEntityCatalogueNameExistsRequest>("api/v1/PurchasingAPI/CheckEntityCatalogueNameExists", request, cancellationToken);
        }

        /// <summary>
        /// Posts the EntityInventory part as the body; SaveEntitySparePartDetail returns this same
        /// type wrapped in UpdateResponse.
        /// </summary>
        public Task<bool> CheckEntityInventoryPartExist(EntityInventory part, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, EntityInventory>("api/v1/PurchasingAPI/CheckEntityInventoryPartExist", part, cancellationToken);
        }

        /// <summary>
        /// The order is named by a PurchaseOrderIdentifier sent in the body, not by query values,
        /// so every field of that object goes to the server.
        /// </summary>
        public Task<bool> CheckMarketPlaceForOrder(PurchaseOrderIdentifier purchaseOrderIdentifier, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, PurchaseOrderIdentifier>("api/v1/PurchasingAPI/CheckMarketPlaceForOrder", purchaseOrderIdentifier, cancellationToken);
        }

        /// <summary>
        /// Returns a PendingOrderAuthorisationDetail object rather than a bool, so the caller gets
        /// details of the pending state from the reply.
        /// </summary>
        public Task<PendingOrderAuthorisationDetail> CheckOrderAuthorisationPending(CheckOrderAuthorisationPendingRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PendingOrderAuthorisationDetail, CheckOrderAuthorisationPendingRequest>("api/v1/PurchasingAPI/CheckOrderAuthorisationPending", request, cancellationToken);
        }

        /// <summary>
        /// Yields the server's single bool for the order described in the request; no list of
        /// individual certificates comes back.
        /// </summary>
        public Task<bool> CheckOrderCertificatesReceived(CheckOrderCertificatesReceivedRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, CheckOrderCertificatesReceivedRequest>("api/v1/PurchasingAPI/CheckOrderCertificatesReceived", request, cancellationToken);
        }

        /// <summary>
        /// Posts the request and returns the server's bool. CheckServiceOrderLinesExist below
        /// performs the same kind of call with a separate request type and route.
        /// </summary>
        public Task<bool> CheckOrderLinesExist(CheckOrderLinesExistRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, CheckOrderLinesExistRequest>("api/v1/PurchasingAPI/CheckOrderLinesExist", request, cancellationToken);
        }

        /// <summary>
        /// The request is typed object, so the compiler accepts any instance. Nothing here checks
        /// that its shape matches what the endpoint expects.
        /// </summary>
        public Task<bool> CheckPartExistsInEntComponent(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/PurchasingAPI/CheckPartExistsInEntComponent", request, cancellationToken);
        }

        /// <summary>
        /// Uses Get, so companyId travels in the query: QueryString.Value(companyId) fills the {0}
        /// slot. Because the parameter is object, any value QueryString.Value accepts compiles.
        /// </summary>
        public Task<bool> CheckPortRequiredForSupplier(object companyId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/PurchasingAPI/CheckPortRequiredForSupplier?companyId={0}", cancellationToken, QueryString.Value(companyId));
        }

        /// <summary>
        /// As with the other Check methods, the bool is the server's answer, with no local fallback
        /// or caching.
        /// </summary>
        public Task<bool> CheckProcurementB2BUserExists(CheckProcurementB2BUserExistsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, CheckProcurementB2BUserExistsRequest>("api/v1/PurchasingAPI/CheckProcurementB2BUserExists", request, cancellationToken);
        }

        /// <summary>
        /// Service-order counterpart of CheckOrderLinesExist.
        /// </summary>
        public Task<bool> CheckServiceOrderLinesExist(CheckServiceOrderLinesExistRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, CheckServiceOrderLinesExistRequest>("api/v1/PurchasingAPI/CheckServiceOrderLinesExist", request, cancellationToken);
        }

        /// <summary>
        /// Takes an AttachCatalogueSupplier as the body instead of a dedicated request type.
        /// </summary>
        public Task<bool> CheckSupplierExistsForCatalogue(AttachCatalogueSupplier checkSupplierExistsForCatalogRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, AttachCatalogueSupplier>("api/v1/PurchasingAPI/CheckSupplierExistsForCatalogue", checkSupplierExistsForCatalogRequest, cancellationToken);
        }

        /// <summary>
        /// Entity-catalogue counterpart of CheckSupplierExistsForCatalogue, taking
        /// EntAttachCatalogueSupplier as the body.
        /// </summary>
        public Task<bool> CheckSupplierExistsForEntCatalog(EntAttachCatalogueSupplier checkSupplierRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, EntAttachCatalogueSupplier>("api/v1/PurchasingAPI/CheckSupplierExistsForEntCatalog", checkSupplierRequest, cancellationToken);
        }

        /// <summary>
        /// The result is UpdateResponse&lt;EntityCloseOrderDetail&gt;; the non-entity CloseOrder
        /// below returns CloseOrderDetail in the same wrapper.
        /// </summary>
        public Task<UpdateResponse<EntityCloseOrderDetail>> CloseEntityOrder(CloseEntityOrderRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<EntityCloseOrderDetail>, CloseEntityOrderRequest>("api/v1/PurchasingAPI/CloseEntityOrder", request, cancellationToken);
        }

        /// <summary>
        /// Non-entity counterpart of CloseEntityOrder, with its own request type and detail type.
        /// </summary>
        public Task<UpdateResponse<CloseOrderDetail>> CloseOrder(CloseOrderRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<CloseOrderDetail>, CloseOrderRequest>("api/v1/PurchasingAPI/CloseOrder", request, cancellationToken);
        }

        /// <summary>
        /// Returns EntityInvoiceResponse. UpdateEntInvUnmatchedInvoice posts the same
        /// EntityInvoiceRequest type and returns the same response type through a different route.
        /// </summary>
        public Task<EntityInvoiceResponse> CreateEntityInvoice(EntityInvoiceRequest entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<EntityInvoiceResponse, EntityInvoiceRequest>("api/v1/PurchasingAPI/CreateEntityInvoice", entity, cancellationToken);
        }

        /// <summary>
        /// The reply's CreateEntityRequisitionDetail arrives inside UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<CreateEntityRequisitionDetail>> CreateEntityRequisition(CreateEntityRequisitionRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<CreateEntityRequisitionDetail>, CreateEntityRequisitionRequest>("api/v1/PurchasingAPI/CreateEntityRequisition", request, cancellationToken);
        }

        /// <summary>
        /// The route segment is a literal that repeats the method name's spelling. It must match
        /// the server's route character for character, because it is not derived from the method
        /// name.
        /// </summary>
        public Task<UpdateResponse<CreateEntityServiceRequisitionDetail>> CreateEntitySericeRequisition(CreateEntitySericeRequisitionRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<CreateEntityServiceRequisitionDetail>, CreateEntitySericeRequisitionRequest>("api/v1/PurchasingAPI/CreateEntitySericeRequisition", request, cancellationToken);
        }

        /// <summary>
        /// Deletion is requested through Get: QueryString.Value(cceId) fills the {0} slot of the
        /// query and no body is sent.
        /// </summary>
        public Task<bool> DeleteCompanyCertificate(string cceId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/PurchasingAPI/DeleteCompanyCertificate?cceId={0}", cancellationToken, QueryString.Value(cceId));
        }

        /// <summary>
        /// Same Get-with-id pattern as DeleteCompanyCertificate, keyed by cgaId.
        /// </summary>
        public Task<bool> DeleteCompanyGroupAssociate(string cgaId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/PurchasingAPI/DeleteCompanyGroupAssociate?cgaId={0}", cancellationToken, QueryString.Value(cgaId));
        }

        /// <summary>
        /// Unlike the deletes that return a bare bool, this reply is wrapped in
        /// UpdateResponse&lt;bool&gt;.
        /// </summary>
        public Task<UpdateResponse<bool>> DeleteCompanyRelation(string identifier, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/PurchasingAPI/DeleteCompanyRelation?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        /// <summary>
        /// incId is typed object, so any value QueryString.Value can format is accepted at compile
        /// time.
        /// </summary>
        public Task<UpdateResponse<bool>> DeleteComparatorExceptionInvoice(object incId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/PurchasingAPI/DeleteComparatorExceptionInvoice?incId={0}", cancellationToken, QueryString.Value(incId));
        }

        /// <summary>
        /// companyContactId is object; its text in the query is whatever QueryString.Value produces
        /// for the value passed at run time.
        /// </summary>
        public Task<bool> DeleteContactByContactId(object companyContactId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/PurchasingAPI/DeleteContactByContactId?companyContactId={0}", cancellationToken, QueryString.Value(companyContactId));
        }

        /// <summary>
        /// Get-based delete keyed by deaId in the {0} query slot.
        /// </summary>
        public Task<bool> DeleteDeliveryAddress(string deaId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/PurchasingAPI/DeleteDeliveryAddress?deaId={0}", cancellationToken, QueryString.Value(deaId));
        }

        /// <summary>
        /// This delete posts a request body instead of using Get, so its key values travel as JSON
        /// rather than in the query string.
        /// </summary>
        public Task<UpdateResponse<bool>> DeleteEntityOrderTrackingDetail(DeleteEntityOrderTrackingDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, DeleteEntityOrderTrackingDetailRequest>("api/v1/PurchasingAPI/DeleteEntityOrderTrackingDetail", request, cancellationToken);
        }

        /// <summary>
        /// Entity counterpart of DeleteTechnicalDocument; it takes a string id where that method
        /// takes object.
        /// </summary>
        public Task<bool> DeleteEntityTechnicalDocument(string technicalDocumentId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/PurchasingAPI/DeleteEntityTechnicalDocument?technicalDocumentId={0}", cancellationToken, QueryString.Value(technicalDocumentId));
        }

        /// <summary>
        /// docId is object and goes through QueryString.Value into the query.
        /// </summary>
        public Task<bool> DeleteTechnicalDocument(object docId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/PurchasingAPI/DeleteTechnicalDocument?docId={0}", cancellationToken, QueryString.Value(docId));
        }

        /// <summary>
        /// Returns UpdateResponse&lt;TechnicalDocument&gt;, so the reply can carry a document and
        /// not only a flag. SaveTechnicalDocumentDetails uses the same return type.
        /// </summary>
        public Task<UpdateResponse<TechnicalDocument>> DeleteTechnicalDocumentDetails(string documentIdentifier, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<TechnicalDocument>>("api/v1/PurchasingAPI/DeleteTechnicalDocumentDetails?documentIdentifier={0}", cancellationToken, QueryString.Value(documentIdentifier));
        }

        /// <summary>
        /// The request is typed object, so no compile-time check ties it to the endpoint's expected
        /// shape.
        /// </summary>
        public Task<UpdateResponse<bool>> DisputeEntityComparatorInvoice(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/PurchasingAPI/DisputeEntityComparatorInvoice", request, cancellationToken);
        }

        /// <summary>
        /// Paged search: the filter travels inside CorePagedRequest, and the reply is a
        /// PagedResponse wrapping a list.
        /// </summary>
        public Task<PagedResponse<List<EntPurchSearchOrderRes>>> EntPurchGetSearchOrderPaged(CorePagedRequest<EntPurchSearchOrderReq> coreRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<EntPurchSearchOrderRes>>, CorePagedRequest<EntPurchSearchOrderReq>>("api/v1/PurchasingAPI/EntPurchGetSearchOrderPaged", coreRequest, cancellationToken);
        }

        /// <summary>
        /// Posts AvailableCatalogRequest and yields the server's list of AvailableCatalogResponse
        /// with no local filtering.
        /// </summary>
        public Task<List<AvailableCatalogResponse>> GetApplicableCatalogIds(AvailableCatalogRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<AvailableCatalogResponse>, AvailableCatalogRequest>("api/v1/PurchasingAPI/GetApplicableCatalogIds", request, cancellationToken);
        }

        /// <summary>
        /// QueryString.Value(companyId) fills {0}. The CompanyAssociate elements are the same type
        /// that CheckCmpGroupAssociateExists posts.
        /// </summary>
        public Task<List<CompanyAssociate>> GetAssociatedCompanies(string companyId, CancellationToken cancellationToken)
        {
            return this.Get<List<CompanyAssociate>>("api/v1/PurchasingAPI/GetAssociatedCompanies?companyId={0}", cancellationToken, QueryString.Value(companyId));
        }

        /// <summary>
        /// The reply is paged, but the input is a plain request type rather than a CorePagedRequest
        /// wrapper.
        /// </summary>
        public Task<PagedResponse<List<CompanySearchResponse>>> GetAttachableRelatedSuppliers(AttachedSupplierSearchRequest attachCompanySearchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<CompanySearchResponse>>, AttachedSupplierSearchRequest>("api/v1/PurchasingAPI/GetAttachableRelatedSuppliers", attachCompanySearchRequest, cancellationToken);
        }

        /// <summary>
        /// The log filters go in GetAuditLogsRequest; GetOrderlineAuditLogs takes an untyped object
        /// instead.
        /// </summary>
        public Task<List<AuditLogDetail>> GetAuditLogs(GetAuditLogsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<AuditLogDetail>, GetAuditLogsRequest>("api/v1/PurchasingAPI/GetAuditLogs", request, cancellationToken);
        }

        /// <summary>
        /// By-company variant. GetAuthorisePendingOrderByUserId returns the same OrderPreview list,
        /// keyed by a user id in the query.
        /// </summary>
        public Task<List<OrderPreview>> GetAuthorisePendingOrderByCoy(GetAuthorisePendingOrderByCoyRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<OrderPreview>, GetAuthorisePendingOrderByCoyRequest>("api/v1/PurchasingAPI/GetAuthorisePendingOrderByCoy", request, cancellationToken);
        }

        /// <summary>
        /// QueryString.Value(usrId) fills {0}; no body is sent.
        /// </summary>
        public Task<List<OrderPreview>> GetAuthorisePendingOrderByUserId(string usrId, CancellationToken cancellationToken)
        {
            return this.Get<List<OrderPreview>>("api/v1/PurchasingAPI/GetAuthorisePendingOrderByUserId?usrId={0}", cancellationToken, QueryString.Value(usrId));
        }

        /// <summary>
        /// Returns Lookup items, the type that many of these endpoints share for their list
        /// results.
        /// </summary>
        public Task<List<Lookup>> GetAuxiliaryDetailByEinId(GetAuxiliaryDetailByEinIdRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, GetAuxiliaryDetailByEinIdRequest>("api/v1/PurchasingAPI/GetAuxiliaryDetailByEinId", request, cancellationToken);
        }

        /// <summary>
        /// The value is sent under the query key portId, whatever the method name says; only the
        /// template decides the key.
        /// </summary>
        public Task<List<CompanyPorts>> GetAvailablePortsForCountry(string portId, CancellationToken cancellationToken)
        {
            return this.Get<List<CompanyPorts>>("api/v1/PurchasingAPI/GetAvailablePortsForCountry?portId={0}", cancellationToken, QueryString.Value(portId));
        }

        /// <summary>
        /// Available side of the TOM category-to-role mapping; GetMappedTOMCategoryForRole takes
        /// the same roleId for the mapped side.
        /// </summary>
        public Task<List<PtomcategoryDetailMain>> GetAvailableTOMCategoryForRole(string roleId, CancellationToken cancellationToken)
        {
            return this.Get<List<PtomcategoryDetailMain>>("api/v1/PurchasingAPI/GetAvailableTOMCategoryForRole?roleId={0}", cancellationToken, QueryString.Value(roleId));
        }

        /// <summary>
        /// Available-side counterpart of GetMappedTOMRoleForCategory, keyed by categoryId.
        /// </summary>
        public Task<List<PTOMRoleDetail>> GetAvailableTOMRoleForCategory(string categoryId, CancellationToken cancellationToken)
        {
            return this.Get<List<PTOMRoleDetail>>("api/v1/PurchasingAPI/GetAvailableTOMRoleForCategory?categoryId={0}", cancellationToken, QueryString.Value(categoryId));
        }

        /// <summary>
        /// Returns a page of users; GetMappedUserForTOMRole returns the same page type for the
        /// mapped side.
        /// </summary>
        public Task<PagedResponse<List<UserDetails>>> GetAvailableUserForTOMRole(CorePagedRequest<GetAvailableUserForTOMRoleRequest> getUnmappedCrewToRoleRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<UserDetails>>, CorePagedRequest<GetAvailableUserForTOMRoleRequest>>("api/v1/PurchasingAPI/GetAvailableUserForTOMRole", getUnmappedCrewToRoleRequest, cancellationToken);
        }

        /// <summary>
        /// The server's answer is a plain List&lt;string&gt; of ids, with no wrapping type.
        /// </summary>
        public Task<List<string>> GetCatIdsFromComponentIds(GetCatIdsFromComponentIdsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<string>, GetCatIdsFromComponentIdsRequest>("api/v1/PurchasingAPI/GetCatIdsFromComponentIds", request, cancellationToken);
        }

        /// <summary>
        /// QueryString.Value(catalogItemId) fills the {0} slot.
        /// </summary>
        public Task<CatalogueItemDetails> GetCatalogItemDetail(string catalogItemId, CancellationToken cancellationToken)
        {
            return this.Get<CatalogueItemDetails>("api/v1/PurchasingAPI/GetCatalogItemDetail?catalogItemId={0}", cancellationToken, QueryString.Value(catalogItemId));
        }

        /// <summary>
        /// Posts CatalogSupplierRequest and returns the server's list of CatalogSupplierResponse
        /// unchanged.
        /// </summary>
        public Task<List<CatalogSupplierResponse>> GetCatalogSuppliersOfferForOrder(CatalogSupplierRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CatalogSupplierResponse>, CatalogSupplierRequest>("api/v1/PurchasingAPI/GetCatalogSuppliersOfferForOrder", request, cancellationToken);
        }

        /// <summary>
        /// Get keyed by companyId. It returns the same CatalogueHeaderDetail type as
        /// GetCatalogueDetailById, but as a list.
        /// </summary>
        public Task<List<CatalogueHeaderDetail>> GetCatalogsByCompanyId(string companyId, CancellationToken cancellationToken)
        {
            return this.Get<List<CatalogueHeaderDetail>>("api/v1/PurchasingAPI/GetCatalogsByCompanyId?companyId={0}", cancellationToken, QueryString.Value(companyId));
        }

        /// <summary>
        /// Single-item counterpart of GetCatalogsByCompanyId; the id travels in the request body
        /// rather than the query.
        /// </summary>
        public Task<CatalogueHeaderDetail> GetCatalogueDetailById(GetCatalogueDetailByIdRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<CatalogueHeaderDetail, GetCatalogueDetailByIdRequest>("api/v1/PurchasingAPI/GetCatalogueDetailById", request, cancellationToken);
        }

        /// <summary>
        /// Page request and filter are posted together in CorePagedRequest; the reply wraps one
        /// page in PagedResponse.
        /// </summary>
        public Task<PagedResponse<List<CatalogueDetailsResponse>>> GetCatalogueDetailsPaged(CorePagedRequest<CatalogueDetailsRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<CatalogueDetailsResponse>>, CorePagedRequest<CatalogueDetailsRequest>>("api/v1/PurchasingAPI/GetCatalogueDetailsPaged", request, cancellationToken);
        }

        /// <summary>
        /// Non-entity counterpart of GetEntityCatalogueMappedSuppliers. This one posts a request
        /// body, while the entity one uses Get with echId.
        /// </summary>
        public Task<List<CatalogSupplierDetails>> GetCatalogueMappedSuppliers(GetCatalogueMappedSuppliersRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CatalogSupplierDetails>, GetCatalogueMappedSuppliersRequest>("api/v1/PurchasingAPI/GetCatalogueMappedSuppliers", request, cancellationToken);
        }

        /// <summary>
        /// QueryString.Value(categoryId) fills {0}; it returns a single CategoryDetail.
        /// </summary>
        public Task<CategoryDetail> GetCategoryDetailById(string categoryId, CancellationToken cancellationToken)
        {
            return this.Get<CategoryDetail>("api/v1/PurchasingAPI/GetCategoryDetailById?categoryId={0}", cancellationToken, QueryString.Value(categoryId));
        }

        /// <summary>
        /// Takes the same CategoryListFilter as GetTOMCategoryList but returns CategoryDetail items
        /// instead of PtomcategoryDetailMain.
        /// </summary>
        public Task<List<CategoryDetail>> GetCategoryList(CategoryListFilter categoryFilter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CategoryDetail>, CategoryListFilter>("api/v1/PurchasingAPI/GetCategoryList", categoryFilter, cancellationToken);
        }

        /// <summary>
        /// categoryId goes in the query; the reply lists TOMRoleDetails, a type distinct from
        /// PTOMRoleDetail used by the other role methods.
        /// </summary>
        public Task<List<TOMRoleDetails>> GetCategoryRoles(string categoryId, CancellationToken cancellationToken)
        {
            return this.Get<List<TOMRoleDetails>>("api/v1/PurchasingAPI/GetCategoryRoles?categoryId={0}", cancellationToken, QueryString.Value(categoryId));
        }

        /// <summary>
        /// Returns one Lookup rather than a list.
        /// </summary>
        public Task<Lookup> GetCmpPrimaryCategory(string companyId, CancellationToken cancellationToken)
        {
            return this.Get<Lookup>("api/v1/PurchasingAPI/GetCmpPrimaryCategory?companyId={0}", cancellationToken, QueryString.Value(companyId));
        }

        /// <summary>
        /// The result is typed IEnumerable&lt;Lookup&gt; rather than List, so callers may only
        /// enumerate the items unless they copy them first.
        /// </summary>
        public Task<IEnumerable<Lookup>> GetCommoditiesByCompanyId(GetCommoditiesByCompanyIdRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<IEnumerable<Lookup>, GetCommoditiesByCompanyIdRequest>("api/v1/PurchasingAPI/GetCommoditiesByCompanyId", request, cancellationToken);
        }

        /// <summary>
        /// QueryString.Value(companyId) fills {0}.
        /// </summary>
        public Task<List<CompanyAuditLog>> GetCompanyAuditLogs(string companyId, CancellationToken cancellationToken)
        {
            return this.Get<List<CompanyAuditLog>>("api/v1/PurchasingAPI/GetCompanyAuditLogs?companyId={0}", cancellationToken, QueryString.Value(companyId));
        }

        /// <summary>
        /// The query key is the generic name value, so the template and this argument must stay
        /// paired exactly as written.
        /// </summary>
        public Task<CompanyCertificateDocumentDetail> GetCompanyCertificateForEdit(string value, CancellationToken cancellationToken)
        {
            return this.Get<CompanyCertificateDocumentDetail>("api/v1/PurchasingAPI/GetCompanyCertificateForEdit?value={0}", cancellationToken, QueryString.Value(value));
        }

        /// <summary>
        /// List counterpart of GetCompanyCertificateForEdit, keyed by companyId.
        /// </summary>
        public Task<List<CompanyCertificateDocumentDetail>> GetCompanyCertificateList(string companyId, CancellationToken cancellationToken)
        {
            return this.Get<List<CompanyCertificateDocumentDetail>>("api/v1/PurchasingAPI/GetCompanyCertificateList?companyId={0}", cancellationToken, QueryString.Value(companyId));
        }

        /// <summary>
        /// Returns CompanyMain; SaveCompanyDetails returns the same type inside UpdateResponse.
        /// </summary>
        public Task<CompanyMain> GetCompanyDetailsById(string companyId, CancellationToken cancellationToken)
        {
            return this.Get<CompanyMain>("api/v1/PurchasingAPI/GetCompanyDetailsById?companyId={0}", cancellationToken, QueryString.Value(companyId));
        }

        /// <summary>
        /// Returns a list of discounts; SaveCompanyDiscount returns the same element type inside
        /// UpdateResponse.
        /// </summary>
        public Task<List<CompanyEarlyPaymentDiscountDetail>> GetCompanyDiscountByCmpId(string companyId, CancellationToken cancellationToken)
        {
            return this.Get<List<CompanyEarlyPaymentDiscountDetail>>("api/v1/PurchasingAPI/GetCompanyDiscountByCmpId?companyId={0}", cancellationToken, QueryString.Value(companyId));
        }

        /// <summary>
        /// Posts GetCompanyHFMAuxDetailsRequest and returns a single CompanyHFMAuxDetails.
        /// </summary>
        public Task<CompanyHFMAuxDetails> GetCompanyHFMAuxDetails(GetCompanyHFMAuxDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<CompanyHFMAuxDetails, GetCompanyHFMAuxDetailsRequest>("api/v1/PurchasingAPI/GetCompanyHFMAuxDetails", request, cancellationToken);
        }

        /// <summary>
        /// The query key and the parameter are invoiceSupplierId, although the method name says
        /// company id; the value is sent under that key as written.
        /// </summary>
        public Task<CompanyPaymentTerms> GetCompanyPaymentTermsByCompanyId(string invoiceSupplierId, CancellationToken cancellationToken)
        {
            return this.Get<CompanyPaymentTerms>("api/v1/PurchasingAPI/GetCompanyPaymentTermsByCompanyId?invoiceSupplierId={0}", cancellationToken, QueryString.Value(invoiceSupplierId));
        }

        /// <summary>
        /// Same CompanyPorts element type as GetAvailablePortsForCountry, keyed here by companyId.
        /// </summary>
        public Task<List<CompanyPorts>> GetCompanyPorts(string companyId, CancellationToken cancellationToken)
        {
            return this.Get<List<CompanyPorts>>("api/v1/PurchasingAPI/GetCompanyPorts?companyId={0}", cancellationToken, QueryString.Value(companyId));
        }

        /// <summary>
        /// Get keyed by companyId. SaveCompanyProcurementDetail sends data back untyped, as object.
        /// </summary>
        public Task<CompanyProcurementDetail> GetCompanyProcurementDetail(string companyId, CancellationToken cancellationToken)
        {
            return this.Get<CompanyProcurementDetail>("api/v1/PurchasingAPI/GetCompanyProcurementDetail?companyId={0}", cancellationToken, QueryString.Value(companyId));
        }

        /// <summary>
        /// Statistics come back as a CompanyProcurementStatisticsResponse built by the server;
        /// nothing is computed locally.
        /// </summary>
        public Task<CompanyProcurementStatisticsResponse> GetCompanyProcurementStatsById(CompanyProcurementStatisticsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<CompanyProcurementStatisticsResponse, CompanyProcurementStatisticsRequest>("api/v1/PurchasingAPI/GetCompanyProcurementStatsById", request, cancellationToken);
        }

        /// <summary>
        /// Returns one Lookup for the component's account code, taken from the reply.
        /// </summary>
        public Task<Lookup> GetComponentAccountCode(GetComponentAccountCodeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<Lookup, GetComponentAccountCodeRequest>("api/v1/PurchasingAPI/GetComponentAccountCode", request, cancellationToken);
        }

        /// <summary>
        /// Paged component search. ProcurementServiceAPI.GetComponentsForOrderLookup sends a
        /// related search type through a different API and a different body shape.
        /// </summary>
        public Task<PagedResponse<List<ComponentSearchResponse>>> GetComponentsForOrder(CorePagedRequest<ComponentSearchRequest> corePagedrequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<ComponentSearchResponse>>, CorePagedRequest<ComponentSearchRequest>>("api/v1/PurchasingAPI/GetComponentsForOrder", corePagedrequest, cancellationToken);
        }

        /// <summary>
        /// Paged catalogue lookup; each page holds Lookup items.
        /// </summary>
        public Task<PagedResponse<List<Lookup>>> GetConsumablesCatalogue(CorePagedRequest<GetConsumablesCatalogueRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<Lookup>>, CorePagedRequest<GetConsumablesCatalogueRequest>>("api/v1/PurchasingAPI/GetConsumablesCatalogue", request, cancellationToken);
        }

        /// <summary>
        /// QueryString.Value(ccoId) fills {0}.
        /// </summary>
        public Task<CompanyContact> GetContactByContactId(string ccoId, CancellationToken cancellationToken)
        {
            return this.Get<CompanyContact>("api/v1/PurchasingAPI/GetContactByContactId?ccoId={0}", cancellationToken, QueryString.Value(ccoId));
        }

        /// <summary>
        /// List counterpart of GetContactByContactId, keyed by companyId.
        /// </summary>
        public Task<List<CompanyContact>> GetContactListByCompanyId(string companyId, CancellationToken cancellationToken)
        {
            return this.Get<List<CompanyContact>>("api/v1/PurchasingAPI/GetContactListByCompanyId?companyId={0}", cancellationToken, QueryString.Value(companyId));
        }

        /// <summary>
        /// Takes no parameters: the route has no template slots and no arguments follow the token.
        /// </summary>
        public Task<List<Lookup>> GetContractSupplierTypes(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/PurchasingAPI/GetContractSupplierTypes", cancellationToken);
        }

        /// <summary>
        /// Returns IEnumerable&lt;Lookup&gt;, like GetCommoditiesByCompanyId.
        /// </summary>
        public Task<IEnumerable<Lookup>> GetContractsByCompanyId(GetContractsByCompanyIdRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<IEnumerable<Lookup>, GetContractsByCompanyIdRequest>("api/v1/PurchasingAPI/GetContractsByCompanyId", request, cancellationToken);
        }

        /// <summary>
        /// Parameterless Get; the offices come back as CompanySearchResponse items.
        /// </summary>
        public Task<List<CompanySearchResponse>> GetCreditDaysResponsibleOffices(CancellationToken cancellationToken)
        {
            return this.Get<List<CompanySearchResponse>>("api/v1/PurchasingAPI/GetCreditDaysResponsibleOffices", cancellationToken);
        }

        /// <summary>
        /// Parameterless Get; GetCurrenciesByCompanyId narrows the same CompanyCurrency list by
        /// company.
        /// </summary>
        public Task<List<CompanyCurrency>> GetCurrencies(CancellationToken cancellationToken)
        {
            return this.Get<List<CompanyCurrency>>("api/v1/PurchasingAPI/GetCurrencies", cancellationToken);
        }

        /// <summary>
        /// QueryString.Value(companyId) fills {0}.
        /// </summary>
        public Task<List<CompanyCurrency>> GetCurrenciesByCompanyId(string companyId, CancellationToken cancellationToken)
        {
            return this.Get<List<CompanyCurrency>>("api/v1/PurchasingAPI/GetCurrenciesByCompanyId?companyId={0}", cancellationToken, QueryString.Value(companyId));
        }

        /// <summary>
        /// Returns one OrderDeliveryDetails; GetOrderDeliveryHistory returns a list of the same
        /// type.
        /// </summary>
        public Task<OrderDeliveryDetails> GetCurrentOrderDeliveryDetail(GetCurrentOrderDeliveryDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<OrderDeliveryDetails, GetCurrentOrderDeliveryDetailRequest>("api/v1/PurchasingAPI/GetCurrentOrderDeliveryDetail", request, cancellationToken);
        }

        /// <summary>
        /// The defect filter travels inside CorePagedRequest; the reply is one PagedResponse page.
        /// </summary>
        public Task<PagedResponse<List<DefectiveOrderDetailsResponse>>> GetDefectiveOrdersByCoyPaged(CorePagedRequest<DefectiveOrderDetailsRequest> corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<DefectiveOrderDetailsResponse>>, CorePagedRequest<DefectiveOrderDetailsRequest>>("api/v1/PurchasingAPI/GetDefectiveOrdersByCoyPaged", corePagedRequest, cancellationToken);
        }

        /// <summary>
        /// This single-address lookup posts a request body rather than using Get;
        /// DeleteDeliveryAddress uses Get with the same kind of id.
        /// </summary>
        public Task<CompanyDeliveryAddress> GetDeliveryAddressByDeaId(GetDeliveryAddressByDeaIdRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<CompanyDeliveryAddress, GetDeliveryAddressByDeaIdRequest>("api/v1/PurchasingAPI/GetDeliveryAddressByDeaId", request, cancellationToken);
        }

        /// <summary>
        /// Returns a list of the CompanyDeliveryAddress type that GetDeliveryAddressByDeaId returns
        /// singly.
        /// </summary>
        public Task<List<CompanyDeliveryAddress>> GetDeliveryAddressesByCompanyId(GetDeliveryAddressesByCompanyIdRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CompanyDeliveryAddress>, GetDeliveryAddressesByCompanyIdRequest>("api/v1/PurchasingAPI/GetDeliveryAddressesByCompanyId", request, cancellationToken);
        }

        /// <summary>
        /// The fully qualified type names in the signature and call select the PagedResponse from
        /// EvraTo.DataServices.Shared and the item type from Contracts.Custom.EntityCatalogue.
        /// </summary>
        public Task<EvraTo.DataServices.Shared.PagedResponse<List<EvraTo.Contracts.Custom.EntityCatalogue.EntCatalogueItemDetails>>> GetEntCatalogueDetailsPaged(CorePagedRequest<EntCatalogueItemRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<EvraTo.DataServices.Shared.PagedResponse<List<EvraTo.Contracts.Custom.EntityCatalogue.EntCatalogueItemDetails>>, CorePagedRequest<EntCatalogueItemRequest>>("api/v1/PurchasingAPI/GetEntCatalogueDetailsPaged", request, cancellationToken);
        }

        /// <summary>
        /// Posts EntCategoryRequest and returns EntCategoryDetails items.
        /// </summary>
        public Task<List<EntCategoryDetails>> GetEntCategoryDetails(EntCategoryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EntCategoryDetails>, EntCategoryRequest>("api/v1/PurchasingAPI/GetEntCategoryDetails", request, cancellationToken);
        }

        /// <summary>
        /// Returns Lookup items for the recovery auxiliary details.
        /// </summary>
        public Task<List<Lookup>> GetEntCompRecoveryAuxDetailByErdId(GetEntCompRecoveryAuxDetailByErdIdRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, GetEntCompRecoveryAuxDetailByErdIdRequest>("api/v1/PurchasingAPI/GetEntCompRecoveryAuxDetailByErdId", request, cancellationToken);
        }

        /// <summary>
        /// Get keyed by invoiceId. GetEntityUnmatchedDetailForEdit takes the same argument and
        /// returns the same type through another route.
        /// </summary>
        public Task<EditEntityComparatorInvoiceDetail> GetEntInvComparatorDetail(string invoiceId, CancellationToken cancellationToken)
        {
            return this.Get<EditEntityComparatorInvoiceDetail>("api/v1/PurchasingAPI/GetEntInvComparatorDetail?invoiceId={0}", cancellationToken, QueryString.Value(invoiceId));
        }

        /// <summary>
        /// The request type is EntProjectSalesOrderRequest even though the reply holds
        /// purchase-order rows; only the route decides which endpoint answers.
        /// </summary>
        public Task<PagedResponse<List<EntProjectPurchaseOrderResponse>>> GetEntPurchaseOrderByProject(CorePagedRequest<EntProjectSalesOrderRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<EntProjectPurchaseOrderResponse>>, CorePagedRequest<EntProjectSalesOrderRequest>>("api/v1/PurchasingAPI/GetEntPurchaseOrderByProject", request, cancellationToken);
        }

        /// <summary>
        /// The entity is typed object, and it is posted as the body of a paged request with no
        /// CorePagedRequest wrapper enforced at compile time.
        /// </summary>
        public Task<PagedResponse<List<EntSparePartResponse>>> GetEntSparePartsPaged(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<EntSparePartResponse>>, object>("api/v1/PurchasingAPI/GetEntSparePartsPaged", entity, cancellationToken);
        }

        /// <summary>
        /// Posts GetEntSupDetailsForQuoteAuthRequest and returns one
        /// EntSupDetailsForQuoteAuthorization.
        /// </summary>
        public Task<EntSupDetailsForQuoteAuthorization> GetEntSupDetailsForQuoteAuth(GetEntSupDetailsForQuoteAuthRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<EntSupDetailsForQuoteAuthorization, GetEntSupDetailsForQuoteAuthRequest>("api/v1/PurchasingAPI/GetEntSupDetailsForQuoteAuth", request, cancellationToken);
        }

        /// <summary>
        /// Same Lookup list shape as GetEntityAuxiliaryDetailByIedId; only the id kind in the
        /// request and the route differ.
        /// </summary>
        public Task<List<Lookup>> GetEntityAuxiliaryDetailByEolId(GetEntityAuxiliaryDetailByEolIdRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, GetEntityAuxiliaryDetailByEolIdRequest>("api/v1/PurchasingAPI/GetEntityAuxiliaryDetailByEolId", request, cancellationToken);
        }

        /// <summary>
        /// Sibling of GetEntityAuxiliaryDetailByEolId.
        /// </summary>
        public Task<List<Lookup>> GetEntityAuxiliaryDetailByIedId(GetEntityAuxiliaryDetailByIedIdRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, GetEntityAuxiliaryDetailByIedIdRequest>("api/v1/PurchasingAPI/GetEntityAuxiliaryDetailByIedId", request, cancellationToken);
        }

        /// <summary>
        /// QueryString.Value(echId) fills {0}; the non-entity counterpart posts a body instead.
        /// </summary>
        public Task<List<EntCatalogueSupplierDetails>> GetEntityCatalogueMappedSuppliers(string echId, CancellationToken cancellationToken)
        {
            return this.Get<List<EntCatalogueSupplierDetails>>("api/v1/PurchasingAPI/GetEntityCatalogueMappedSuppliers?echId={0}", cancellationToken, QueryString.Value(echId));
        }

        /// <summary>
        /// Returns the hierarchy as a flat List&lt;EntityCategoryHierarchyResponse&gt;.
        /// </summary>
        public Task<List<EntityCategoryHierarchyResponse>> GetEntityCategoryHierarchyByEppId(GetEntityCategoryHierarchyByEppIdRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EntityCategoryHierarchyResponse>, GetEntityCategoryHierarchyByEppIdRequest>("api/v1/PurchasingAPI/GetEntityCategoryHierarchyByEppId", request, cancellationToken);
        }

        /// <summary>
        /// Returns the tree as a flat List&lt;EntityComponentTreeResponse&gt;.
        /// </summary>
        public Task<List<EntityComponentTreeResponse>> GetEntityComponentTree(EntityComponentTreeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EntityComponentTreeResponse>, EntityComponentTreeRequest>("api/v1/PurchasingAPI/GetEntityComponentTree", request, cancellationToken);
        }

        /// <summary>
        /// Entity counterpart of GetOrderDetailsToCreateInvoice, returning
        /// CreateEntityInvoiceOrderDetails.
        /// </summary>
        public Task<CreateEntityInvoiceOrderDetails> GetEntityOrderDetailsToCreateInvoice(GetEntityOrderDetailsToCreateInvoiceRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<CreateEntityInvoiceOrderDetails, GetEntityOrderDetailsToCreateInvoiceRequest>("api/v1/PurchasingAPI/GetEntityOrderDetailsToCreateInvoice", request, cancellationToken);
        }

        /// <summary>
        /// Returns EntityOrderHeaderDetail. GetEntityOrderNotes returns the same type, and
        /// SaveEntityOrderHeaderDetail returns it inside UpdateResponse.
        /// </summary>
        public Task<EntityOrderHeaderDetail> GetEntityOrderHeaderDetail(GetEntityOrderHeaderDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<EntityOrderHeaderDetail, GetEntityOrderHeaderDetailRequest>("api/v1/PurchasingAPI/GetEntityOrderHeaderDetail", request, cancellationToken);
        }

        /// <summary>
        /// Returns Lookup items for the note types.
        /// </summary>
        public Task<List<Lookup>> GetEntityOrderNoteTypes(GetEntityOrderNoteTypesRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, GetEntityOrderNoteTypesRequest>("api/v1/PurchasingAPI/GetEntityOrderNoteTypes", request, cancellationToken);
        }

        /// <summary>
        /// The notes come back in an EntityOrderHeaderDetail, the same type as the header call,
        /// rather than as a list.
        /// </summary>
        public Task<EntityOrderHeaderDetail> GetEntityOrderNotes(GetEntityOrderNotesRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<EntityOrderHeaderDetail, GetEntityOrderNotesRequest>("api/v1/PurchasingAPI/GetEntityOrderNotes", request, cancellationToken);
        }

        /// <summary>
        /// Returns EntityPOInvoiceOrderLineDetail items, the same type as GetInvoiceDetailsByEicId
        /// and GetOrderLineDetailsForPOInvoice.
        /// </summary>
        public Task<List<EntityPOInvoiceOrderLineDetail>> GetEntityPOInvoiceDetailLines(GetEntityPOInvoiceDetailLinesRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EntityPOInvoiceOrderLineDetail>, GetEntityPOInvoiceDetailLinesRequest>("api/v1/PurchasingAPI/GetEntityPOInvoiceDetailLines", request, cancellationToken);
        }

        /// <summary>
        /// Parameterless Get; GetEntityPurchaseOrderStatuses follows the same pattern with its own
        /// route and type.
        /// </summary>
        public Task<List<EntityPurchaseOrderStageDetail>> GetEntityPurchaseOrderStages(CancellationToken cancellationToken)
        {
            return this.Get<List<EntityPurchaseOrderStageDetail>>("api/v1/PurchasingAPI/GetEntityPurchaseOrderStages", cancellationToken);
        }

        /// <summary>
        /// Parameterless Get for the status list.
        /// </summary>
        public Task<List<EntityPurchaseOrderStatusDetail>> GetEntityPurchaseOrderStatuses(CancellationToken cancellationToken)
        {
            return this.Get<List<EntityPurchaseOrderStatusDetail>>("api/v1/PurchasingAPI/GetEntityPurchaseOrderStatuses", cancellationToken);
        }

        /// <summary>
        /// The reply's items are EntityPartSearchResponse, the same as a part search, even though
        /// the route names services.
        /// </summary>
        public Task<PagedResponse<List<EntityPartSearchResponse>>> GetEntityServicesByCoyPaged(CorePagedRequest<GetEntityServicesByCoyRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<EntityPartSearchResponse>>, CorePagedRequest<GetEntityServicesByCoyRequest>>("api/v1/PurchasingAPI/GetEntityServicesByCoyPaged", request, cancellationToken);
        }

        /// <summary>
        /// QueryString.Value(selectedPartId) fills {0}.
        /// </summary>
        public Task<EntitySparePartDetail> GetEntitySparePartDetail(string selectedPartId, CancellationToken cancellationToken)
        {
            return this.Get<EntitySparePartDetail>("api/v1/PurchasingAPI/GetEntitySparePartDetail?selectedPartId={0}", cancellationToken, QueryString.Value(selectedPartId));
        }

        /// <summary>
        /// Shares its argument and return type with GetEntInvComparatorDetail; only the route
        /// differs.
        /// </summary>
        public Task<EditEntityComparatorInvoiceDetail> GetEntityUnmatchedDetailForEdit(string invoiceId, CancellationToken cancellationToken)
        {
            return this.Get<EditEntityComparatorInvoiceDetail>("api/v1/PurchasingAPI/GetEntityUnmatchedDetailForEdit?invoiceId={0}", cancellationToken, QueryString.Value(invoiceId));
        }

        /// <summary>
        /// The paged request is typed object, so any page or filter shape compiles, and correctness
        /// rests on the caller.
        /// </summary>
        public Task<PagedResponse<List<ExceptionInvoiceResponse>>> GetExceptionInvoiceDetailPaged(object corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<ExceptionInvoiceResponse>>, object>("api/v1/PurchasingAPI/GetExceptionInvoiceDetailPaged", corePagedRequest, cancellationToken);
        }

        /// <summary>
        /// Returns a plain int count read from the reply.
        /// </summary>
        public Task<int> GetExpectedOrderCount(GetExpectedOrderCountRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<int, GetExpectedOrderCountRequest>("api/v1/PurchasingAPI/GetExpectedOrderCount", request, cancellationToken);
        }

        /// <summary>
        /// QueryString.Value(vesselId) fills {0}; GetExpectedOrdersByPosition returns the same
        /// ExpectedOrderDetail items keyed by posId.
        /// </summary>
        public Task<List<ExpectedOrderDetail>> GetExpectedOrders(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<ExpectedOrderDetail>>("api/v1/PurchasingAPI/GetExpectedOrders?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        /// <summary>
        /// Position-keyed sibling of GetExpectedOrders.
        /// </summary>
        public Task<List<ExpectedOrderDetail>> GetExpectedOrdersByPosition(string posId, CancellationToken cancellationToken)
        {
            return this.Get<List<ExpectedOrderDetail>>("api/v1/PurchasingAPI/GetExpectedOrdersByPosition?posId={0}", cancellationToken, QueryString.Value(posId));
        }

        /// <summary>
        /// The nine arguments fill the template slots by position: includeDate goes to {0}, the
        /// flags to {1}–{4}, then date to {5}, filename {6}, coy_id {7} and orderno {8}. Reordering
        /// the arguments shifts values under the wrong keys; for example, swapping filename and
        /// coy_id would send the file name as coy_id. The DateTime also goes through
        /// QueryString.Value, so its text form is whatever that helper produces.
        /// </summary>
        public Task<List<FilesExportedImportedResponse>> GetFilesExportedImported(bool includeDate, bool includeRFQSent, bool includeFreightSent, bool includeQuotesReceived, bool includeFreightReceived, DateTime date, string filename, string coy_id, string orderno, CancellationToken cancellationToken)
        {
            return this.Get<List<FilesExportedImportedResponse>>("api/v1/PurchasingAPI/GetFilesExportedImported?includeDate={0}&includeRFQSent={1}&includeFreightSent={2}&includeQuotesReceived={3}&includeFreightReceived={4}&date={5}&filename={6}&coy_id={7}&orderno={8}", cancellationToken, QueryString.Value(includeDate), QueryString.Value(includeRFQSent), QueryString.Value(includeFreightSent), QueryString.Value(includeQuotesReceived), QueryString.Value(includeFreightReceived), QueryString.Value(date), QueryString.Value(filename), QueryString.Value(coy_id), QueryString.Value(orderno));
        }

        /// <summary>
        /// Returns FreightOrderCargoEntityDetails items built by the server for the order in the
        /// request.
        /// </summary>
        public Task<List<FreightOrderCargoEntityDetails>> GetFreightOrderCargoInfoDetails(GetFreightOrderCargoDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<FreightOrderCargoEntityDetails>, GetFreightOrderCargoDetailsRequest>("api/v1/PurchasingAPI/GetFreightOrderCargoInfoDetails", request, cancellationToken);
        }

        /// <summary>
        /// Posts GoodReceiptDetailRequest and returns one GoodReceiptHeaderDetail.
        /// </summary>
        public Task<GoodReceiptHeaderDetail> GetGoodReceipt(GoodReceiptDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<GoodReceiptHeaderDetail, GoodReceiptDetailRequest>("api/v1/PurchasingAPI/GetGoodReceipt", request, cancellationToken);
        }

        /// <summary>
        /// Attachments come back as TechnicalDocument items, the same type
        /// GetTechnicalDocumentsByPurchOrder returns.
        /// </summary>
        public Task<List<TechnicalDocument>> GetGoodReceiptAttachments(GetGoodReceiptAttachmentsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<TechnicalDocument>, GetGoodReceiptAttachmentsRequest>("api/v1/PurchasingAPI/GetGoodReceiptAttachments", request, cancellationToken);
        }

        /// <summary>
        /// Parameterless Get returning Lookup items.
        /// </summary>
        public Task<List<Lookup>> GetIHMProviders(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/PurchasingAPI/GetIHMProviders", cancellationToken);
        }

        /// <summary>
        /// QueryString.Value(eicId) fills {0}.
        /// </summary>
        public Task<List<EntityPOInvoiceOrderLineDetail>> GetInvoiceDetailsByEicId(string eicId, CancellationToken cancellationToken)
        {
            return this.Get<List<EntityPOInvoiceOrderLineDetail>>("api/v1/PurchasingAPI/GetInvoiceDetailsByEicId?eicId={0}", cancellationToken, QueryString.Value(eicId));
        }

        /// <summary>
        /// The request is object-typed even though the reply is a typed page of
        /// EntityComparatorInvoiceSearchResponse.
        /// </summary>
        public Task<PagedResponse<List<EntityComparatorInvoiceSearchResponse>>> GetLandingEntityComparatorInvoiceList(object coreRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<EntityComparatorInvoiceSearchResponse>>, object>("api/v1/PurchasingAPI/GetLandingEntityComparatorInvoiceList", coreRequest, cancellationToken);
        }

        /// <summary>
        /// One of six parameterless Get methods that differ only by route, each returning a
        /// LastFileResponse.
        /// </summary>
        public Task<LastFileResponse> GetLastFreightFileExported(CancellationToken cancellationToken)
        {
            return this.Get<LastFileResponse>("api/v1/PurchasingAPI/GetLastFreightFileExported", cancellationToken);
        }

        /// <summary>
        /// Import-side pair of GetLastFreightFileExported.
        /// </summary>
        public Task<LastFileResponse> GetLastFreightFileImported(CancellationToken cancellationToken)
        {
            return this.Get<LastFileResponse>("api/v1/PurchasingAPI/GetLastFreightFileImported", cancellationToken);
        }

        /// <summary>
        /// Same LastFileResponse pattern, using the MTML export route.
        /// </summary>
        public Task<LastFileResponse> GetLastMTMLFileExported(CancellationToken cancellationToken)
        {
            return this.Get<LastFileResponse>("api/v1/PurchasingAPI/GetLastMTMLFileExported", cancellationToken);
        }

        /// <summary>
        /// MTML import counterpart.
        /// </summary>
        public Task<LastFileResponse> GetLastMTMLFileImported(CancellationToken cancellationToken)
        {
            return this.Get<LastFileResponse>("api/v1/PurchasingAPI/GetLastMTMLFileImported", cancellationToken);
        }

        /// <summary>
        /// Same LastFileResponse pattern, using the ShipServ export route.
        /// </summary>
        public Task<LastFileResponse> GetLastShipServFileExported(CancellationToken cancellationToken)
        {
            return this.Get<LastFileResponse>("api/v1/PurchasingAPI/GetLastShipServFileExported", cancellationToken);
        }

        /// <summary>
        /// ShipServ import counterpart.
        /// </summary>
        public Task<LastFileResponse> GetLastShipServFileImported(CancellationToken cancellationToken)
        {
            return this.Get<LastFileResponse>("api/v1/PurchasingAPI/GetLastShipServFileImported", cancellationToken);
        }

        /// <summary>
        /// Posts GetLinkedDefectsByOrderIdRequest and returns LinkedDefectDetailsResponse items.
        /// </summary>
        public Task<List<LinkedDefectDetailsResponse>> GetLinkedDefectsByOrderId(GetLinkedDefectsByOrderIdRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LinkedDefectDetailsResponse>, GetLinkedDefectsByOrderIdRequest>("api/v1/PurchasingAPI/GetLinkedDefectsByOrderId", request, cancellationToken);
        }

        /// <summary>
        /// Shares LinkedModuleDetailRequest with GetLinkedOrders, but returns order-line rows
        /// instead of order rows.
        /// </summary>
        public Task<List<LinkedOrderDetailResponse>> GetLinkedOrderLinesDetail(LinkedModuleDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LinkedOrderDetailResponse>, LinkedModuleDetailRequest>("api/v1/PurchasingAPI/GetLinkedOrderLinesDetail", request, cancellationToken);
        }

        /// <summary>
        /// Same request type as GetLinkedOrderLinesDetail, returning LinkedOrderRequisitionDetail
        /// items.
        /// </summary>
        public Task<List<LinkedOrderRequisitionDetail>> GetLinkedOrders(LinkedModuleDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LinkedOrderRequisitionDetail>, LinkedModuleDetailRequest>("api/v1/PurchasingAPI/GetLinkedOrders", request, cancellationToken);
        }

        /// <summary>
        /// QueryString.Value(makerId) fills {0}.
        /// </summary>
        public Task<PpmMakerDetails> GetMakerDetailById(string makerId, CancellationToken cancellationToken)
        {
            return this.Get<PpmMakerDetails>("api/v1/PurchasingAPI/GetMakerDetailById?makerId={0}", cancellationToken, QueryString.Value(makerId));
        }

        /// <summary>
        /// Posts GetMappedCatalogueDetailRequest and returns one MappedCatalogueItemDetail.
        /// </summary>
        public Task<MappedCatalogueItemDetail> GetMappedCatalogueDetail(GetMappedCatalogueDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<MappedCatalogueItemDetail, GetMappedCatalogueDetailRequest>("api/v1/PurchasingAPI/GetMappedCatalogueDetail", request, cancellationToken);
        }

        /// <summary>
        /// Get keyed by vesselInventoryId. GetServiceDateForComponent returns the same
        /// SearchJobMapComponentResponse type from a posted request.
        /// </summary>
        public Task<List<SearchJobMapComponentResponse>> GetMappedComponentForService(string vesselInventoryId, CancellationToken cancellationToken)
        {
            return this.Get<List<SearchJobMapComponentResponse>>("api/v1/PurchasingAPI/GetMappedComponentForService?vesselInventoryId={0}", cancellationToken, QueryString.Value(vesselInventoryId));
        }

        /// <summary>
        /// Returns PTOMMappedVesselComponent items for the system areas selected by the request.
        /// </summary>
        public Task<List<PTOMMappedVesselComponent>> GetMappedSystemAreaList(GetMappedSystemAreaListRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PTOMMappedVesselComponent>, GetMappedSystemAreaListRequest>("api/v1/PurchasingAPI/GetMappedSystemAreaList", request, cancellationToken);
        }

        /// <summary>
        /// Mapped side of GetAvailableTOMCategoryForRole; it takes the same roleId key and returns
        /// the same element type.
        /// </summary>
        public Task<List<PtomcategoryDetailMain>> GetMappedTOMCategoryForRole(string roleId, CancellationToken cancellationToken)
        {
            return this.Get<List<PtomcategoryDetailMain>>("api/v1/PurchasingAPI/GetMappedTOMCategoryForRole?roleId={0}", cancellationToken, QueryString.Value(roleId));
        }

        /// <summary>
        /// Mapped side of GetAvailableTOMRoleForCategory.
        /// </summary>
        public Task<List<PTOMRoleDetail>> GetMappedTOMRoleForCategory(string categoryId, CancellationToken cancellationToken)
        {
            return this.Get<List<PTOMRoleDetail>>("api/v1/PurchasingAPI/GetMappedTOMRoleForCategory?categoryId={0}", cancellationToken, QueryString.Value(categoryId));
        }

        /// <summary>
        /// Mapped side of GetAvailableUserForTOMRole, returning the same page type.
        /// </summary>
        public Task<PagedResponse<List<UserDetails>>> GetMappedUserForTOMRole(CorePagedRequest<GetMappedUserForTOMRoleRequest> corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<UserDetails>>, CorePagedRequest<GetMappedUserForTOMRoleRequest>>("api/v1/PurchasingAPI/GetMappedUserForTOMRole", corePagedRequest, cancellationToken);
        }

        /// <summary>
        /// morId is object; GetOrderMemoDetailById takes the same argument but returns
        /// OrderMemoDetail instead of OrderNoteDetails.
        /// </summary>
        public Task<OrderNoteDetails> GetMemoDetailById(object morId, CancellationToken cancellationToken)
        {
            return this.Get<OrderNoteDetails>("api/v1/PurchasingAPI/GetMemoDetailById?morId={0}", cancellationToken, QueryString.Value(morId));
        }

        /// <summary>
        /// The bool passes through QueryString.Value into the {0} slot, so its text form depends on
        /// that helper.
        /// </summary>
        public Task<List<OrderNoteTypeDetails>> GetMemoNoteTypeList(bool isReplied, CancellationToken cancellationToken)
        {
            return this.Get<List<OrderNoteTypeDetails>>("api/v1/PurchasingAPI/GetMemoNoteTypeList?isReplied={0}", cancellationToken, QueryString.Value(isReplied));
        }

        /// <summary>
        /// Posts GetMemoRecipientDetailsRequest and returns one MemoRecipientDetail.
        /// </summary>
        public Task<MemoRecipientDetail> GetMemoRecipientDetails(GetMemoRecipientDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<MemoRecipientDetail, GetMemoRecipientDetailsRequest>("api/v1/PurchasingAPI/GetMemoRecipientDetails", request, cancellationToken);
        }

        /// <summary>
        /// The fully qualified return type selects the CompanyDetails in
        /// EvraTo.DataServices.Shared.Contracts.Purchasing.
        /// </summary>
        public Task<EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails> GetOfficeDetailByOrder(GetOfficeDetailByOrderRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails, GetOfficeDetailByOrderRequest>("api/v1/PurchasingAPI/GetOfficeDetailByOrder", request, cancellationToken);
        }

        /// <summary>
        /// Returns a plain string read from the reply, with no wrapping type.
        /// </summary>
        public Task<string> GetOrderAccountCodeDescription(GetOrderAccountCodeDescriptionRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, GetOrderAccountCodeDescriptionRequest>("api/v1/PurchasingAPI/GetOrderAccountCodeDescription", request, cancellationToken);
        }

        /// <summary>
        /// Returns one OrderAuthorisationLimitDetail for the order in the request.
        /// </summary>
        public Task<OrderAuthorisationLimitDetail> GetOrderAuthLimitDetail(GetOrderAuthLimitDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<OrderAuthorisationLimitDetail, GetOrderAuthLimitDetailRequest>("api/v1/PurchasingAPI/GetOrderAuthLimitDetail", request, cancellationToken);
        }

        /// <summary>
        /// Returns AuthoriserDetail items; nothing is cached, so each call queries again.
        /// </summary>
        public Task<List<AuthoriserDetail>> GetOrderAuthorisers(GetOrderAuthorisersRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<AuthoriserDetail>, GetOrderAuthorisersRequest>("api/v1/PurchasingAPI/GetOrderAuthorisers", request, cancellationToken);
        }

        /// <summary>
        /// List counterpart of GetCurrentOrderDeliveryDetail, using the same OrderDeliveryDetails
        /// type.
        /// </summary>
        public Task<List<OrderDeliveryDetails>> GetOrderDeliveryHistory(GetOrderDeliveryHistoryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<OrderDeliveryDetails>, GetOrderDeliveryHistoryRequest>("api/v1/PurchasingAPI/GetOrderDeliveryHistory", request, cancellationToken);
        }

        /// <summary>
        /// Non-entity counterpart of GetEntityOrderDetailsToCreateInvoice.
        /// </summary>
        public Task<CreateInvoiceOrderDetails> GetOrderDetailsToCreateInvoice(GetOrderDetailsToCreateInvoiceRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<CreateInvoiceOrderDetails, GetOrderDetailsToCreateInvoiceRequest>("api/v1/PurchasingAPI/GetOrderDetailsToCreateInvoice", request, cancellationToken);
        }

        /// <summary>
        /// Returns one OrderFreightHeaderEntityDetails; SaveFreightOrderTransportDetails posts a
        /// related freight type.
        /// </summary>
        public Task<OrderFreightHeaderEntityDetails> GetOrderFreightHeader(GetOrderFreightHeaderRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<OrderFreightHeaderEntityDetails, GetOrderFreightHeaderRequest>("api/v1/PurchasingAPI/GetOrderFreightHeader", request, cancellationToken);
        }

        /// <summary>
        /// Posts GetOrderInvoiceDeliveryDetailRequest and returns one OrderInvoiceDeliveryDetail.
        /// </summary>
        public Task<OrderInvoiceDeliveryDetail> GetOrderInvoiceDeliveryDetail(GetOrderInvoiceDeliveryDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<OrderInvoiceDeliveryDetail, GetOrderInvoiceDeliveryDetailRequest>("api/v1/PurchasingAPI/GetOrderInvoiceDeliveryDetail", request, cancellationToken);
        }

        /// <summary>
        /// Same OrderlineAttachmentDetail element type as GetOrderLineAttachments, but with its own
        /// request type.
        /// </summary>
        public Task<List<OrderlineAttachmentDetail>> GetOrderLineAttachmentList(GetOrderLineAttachmentListRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<OrderlineAttachmentDetail>, GetOrderLineAttachmentListRequest>("api/v1/PurchasingAPI/GetOrderLineAttachmentList", request, cancellationToken);
        }

        /// <summary>
        /// Shares OrderlineAttachmentRequest with GetOrderLineSerialNoAttachments; the route
        /// selects which attachments come back.
        /// </summary>
        public Task<List<OrderlineAttachmentDetail>> GetOrderLineAttachments(OrderlineAttachmentRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<OrderlineAttachmentDetail>, OrderlineAttachmentRequest>("api/v1/PurchasingAPI/GetOrderLineAttachments", request, cancellationToken);
        }

        /// <summary>
        /// The request and reply types are ODSSupplyPartItemRequest and ODSGasSupplytoShipDetail;
        /// the route alone names the endpoint.
        /// </summary>
        public Task<List<ODSGasSupplytoShipDetail>> GetOrderLineDetail(ODSSupplyPartItemRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ODSGasSupplytoShipDetail>, ODSSupplyPartItemRequest>("api/v1/PurchasingAPI/GetOrderLineDetail", request, cancellationToken);
        }

        /// <summary>
        /// Returns EntityPOInvoiceOrderLineDetail items, like GetEntityPOInvoiceDetailLines.
        /// </summary>
        public Task<List<EntityPOInvoiceOrderLineDetail>> GetOrderLineDetailsForPOInvoice(GetOrderLineDetailsForPOInvoiceRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EntityPOInvoiceOrderLineDetail>, GetOrderLineDetailsForPOInvoiceRequest>("api/v1/PurchasingAPI/GetOrderLineDetailsForPOInvoice", request, cancellationToken);
        }

        /// <summary>
        /// Returns OrderLineHistory items; GetOrderLineHistoryByInvId uses different request and
        /// response types.
        /// </summary>
        public Task<List<OrderLineHistory>> GetOrderLineHistory(GetOrderLineHistoryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<OrderLineHistory>, GetOrderLineHistoryRequest>("api/v1/PurchasingAPI/GetOrderLineHistory", request, cancellationToken);
        }

        /// <summary>
        /// Sibling of GetOrderLineHistory keyed by an inventory id in OrderLineHistoryRequest.
        /// </summary>
        public Task<List<OrderLineHistoryResponse>> GetOrderLineHistoryByInvId(OrderLineHistoryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<OrderLineHistoryResponse>, OrderLineHistoryRequest>("api/v1/PurchasingAPI/GetOrderLineHistoryByInvId", request, cancellationToken);
        }

        /// <summary>
        /// The paged request wraps GetOrderLineListRequest; the reply is one page of
        /// OrderLineDetail.
        /// </summary>
        public Task<PagedResponse<List<OrderLineDetail>>> GetOrderLineList(CorePagedRequest<GetOrderLineListRequest> corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<OrderLineDetail>>, CorePagedRequest<GetOrderLineListRequest>>("api/v1/PurchasingAPI/GetOrderLineList", corePagedRequest, cancellationToken);
        }

        /// <summary>
        /// Same request type as GetOrderLineAttachments, but uses the serial-number route.
        /// </summary>
        public Task<List<OrderlineAttachmentDetail>> GetOrderLineSerialNoAttachments(OrderlineAttachmentRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<OrderlineAttachmentDetail>, OrderlineAttachmentRequest>("api/v1/PurchasingAPI/GetOrderLineSerialNoAttachments", request, cancellationToken);
        }

        /// <summary>
        /// The request is object-typed; the reply is a typed list of
        /// OrderLineSerialNumberDetailResponse.
        /// </summary>
        public Task<List<OrderLineSerialNumberDetailResponse>> GetOrderLineSerialNumberDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<OrderLineSerialNumberDetailResponse>, object>("api/v1/PurchasingAPI/GetOrderLineSerialNumberDetail", request, cancellationToken);
        }

        /// <summary>
        /// Shares GetOrderMemoDetailRequest with GetOrderMemos, but returns OrderMemoDetail items
        /// instead of OrderNoteDetails.
        /// </summary>
        public Task<List<OrderMemoDetail>> GetOrderMemoDetail(GetOrderMemoDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<OrderMemoDetail>, GetOrderMemoDetailRequest>("api/v1/PurchasingAPI/GetOrderMemoDetail", request, cancellationToken);
        }

        /// <summary>
        /// Single-memo Get; QueryString.Value(morId) fills {0}.
        /// </summary>
        public Task<OrderMemoDetail> GetOrderMemoDetailById(object morId, CancellationToken cancellationToken)
        {
            return this.Get<OrderMemoDetail>("api/v1/PurchasingAPI/GetOrderMemoDetailById?morId={0}", cancellationToken, QueryString.Value(morId));
        }

        /// <summary>
        /// Same request type as GetOrderMemoDetail, returning OrderNoteDetails items.
        /// </summary>
        public Task<List<OrderNoteDetails>> GetOrderMemos(GetOrderMemoDetailRequest orderMemorequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<OrderNoteDetails>, GetOrderMemoDetailRequest>("api/v1/PurchasingAPI/GetOrderMemos", orderMemorequest, cancellationToken);
        }

        /// <summary>
        /// QueryString.Value(orderId) fills {0}; the rating variant below posts a request body
        /// instead.
        /// </summary>
        public Task<List<GoodReceiptsFeedback>> GetOrderReceiptFeedback(string orderId, CancellationToken cancellationToken)
        {
            return this.Get<List<GoodReceiptsFeedback>>("api/v1/PurchasingAPI/GetOrderReceiptFeedback?orderId={0}", cancellationToken, QueryString.Value(orderId));
        }

        /// <summary>
        /// Returns the same GoodReceiptsFeedback list type as GetOrderReceiptFeedback.
        /// </summary>
        public Task<List<GoodReceiptsFeedback>> GetOrderReceiptFeedbackRating(GetOrderReceiptFeedbackRatingRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<GoodReceiptsFeedback>, GetOrderReceiptFeedbackRatingRequest>("api/v1/PurchasingAPI/GetOrderReceiptFeedbackRating", request, cancellationToken);
        }

        /// <summary>
        /// Returns one OrderTrackerDetail for the order in the request.
        /// </summary>
        public Task<OrderTrackerDetail> GetOrderTrackerDetail(GetOrderTrackerDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<OrderTrackerDetail, GetOrderTrackerDetailRequest>("api/v1/PurchasingAPI/GetOrderTrackerDetail", request, cancellationToken);
        }

        /// <summary>
        /// The request is untyped; GetAuditLogs takes a typed request for its logs.
        /// </summary>
        public Task<List<OrderlineAuditLogResponse>> GetOrderlineAuditLogs(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<OrderlineAuditLogResponse>, object>("api/v1/PurchasingAPI/GetOrderlineAuditLogs", request, cancellationToken);
        }

        /// <summary>
        /// Returns a single OrderPreview, the element type of the authorise-pending lists.
        /// </summary>
        public Task<OrderPreview> GetOrdersByAccountingCompanyIdAndOrderNumber(GetOrdersByAccountingCompanyIdAndOrderNumberRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<OrderPreview, GetOrdersByAccountingCompanyIdAndOrderNumberRequest>("api/v1/PurchasingAPI/GetOrdersByAccountingCompanyIdAndOrderNumber", request, cancellationToken);
        }

        /// <summary>
        /// Posts GetOrdersByVesselWarehouseRequest and returns WarehouseOrderDetails items.
        /// </summary>
        public Task<List<WarehouseOrderDetails>> GetOrdersByVesselWarehouse(GetOrdersByVesselWarehouseRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<WarehouseOrderDetails>, GetOrdersByVesselWarehouseRequest>("api/v1/PurchasingAPI/GetOrdersByVesselWarehouse", request, cancellationToken);
        }

        /// <summary>
        /// QueryString.Value(vesselPartId) fills {0}; the rows share PurchaseOrderSearchResponse
        /// with SearchPurchaseOrdersPaged.
        /// </summary>
        public Task<List<PurchaseOrderSearchResponse>> GetOutstandingPurchaseOrders(string vesselPartId, CancellationToken cancellationToken)
        {
            return this.Get<List<PurchaseOrderSearchResponse>>("api/v1/PurchasingAPI/GetOutstandingPurchaseOrders?vesselPartId={0}", cancellationToken, QueryString.Value(vesselPartId));
        }

        /// <summary>
        /// The request type's name is the same as the method name; it is posted whole as the body.
        /// </summary>
        public Task<PurchaseOrderSummaryDeliveryDetail> GetPOSummaryDeliveryDetail(GetPOSummaryDeliveryDetail getPOSummaryDeliveryDetail, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PurchaseOrderSummaryDeliveryDetail, GetPOSummaryDeliveryDetail>("api/v1/PurchasingAPI/GetPOSummaryDeliveryDetail", getPOSummaryDeliveryDetail, cancellationToken);
        }

        /// <summary>
        /// The list of ids is itself the JSON body, with no wrapper object.
        /// </summary>
        public Task<List<PTOMPartDetails>> GetPTOMPartListById(List<string> inventoryIdList, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PTOMPartDetails>, List<string>>("api/v1/PurchasingAPI/GetPTOMPartListById", inventoryIdList, cancellationToken);
        }

        /// <summary>
        /// Returns Lookup items for the system areas.
        /// </summary>
        public Task<List<Lookup>> GetPTOMSystemAreaListForLookup(GetPTOMSystemAreaListForLookupRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, GetPTOMSystemAreaListForLookupRequest>("api/v1/PurchasingAPI/GetPTOMSystemAreaListForLookup", request, cancellationToken);
        }

        /// <summary>
        /// Spare-order counterpart of GetPendingCertServiceOrderLine; both return the same page
        /// type.
        /// </summary>
        public Task<PagedResponse<List<PendingCertificateOrderLine>>> GetPendingCertOrderLine(CorePagedRequest<GetPendingCertOrderLineRequest> corePageRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<PendingCertificateOrderLine>>, CorePagedRequest<GetPendingCertOrderLineRequest>>("api/v1/PurchasingAPI/GetPendingCertOrderLine", corePageRequest, cancellationToken);
        }

        /// <summary>
        /// Returns a plain int for the vessel in the {0} query slot.
        /// </summary>
        public Task<int> GetPendingCertOrderLineCount(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<int>("api/v1/PurchasingAPI/GetPendingCertOrderLineCount?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        /// <summary>
        /// Service-order counterpart of GetPendingCertOrderLine.
        /// </summary>
        public Task<PagedResponse<List<PendingCertificateOrderLine>>> GetPendingCertServiceOrderLine(CorePagedRequest<GetPendingCertServiceOrderLineRequest> corePageRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<PendingCertificateOrderLine>>, CorePagedRequest<GetPendingCertServiceOrderLineRequest>>("api/v1/PurchasingAPI/GetPendingCertServiceOrderLine", corePageRequest, cancellationToken);
        }

        /// <summary>
        /// Shares input and output types with GetPendingCertSparesForUserMenuItem; only the route
        /// differs.
        /// </summary>
        public Task<PagedResponse<List<PendingCertificateOrderLine>>> GetPendingCertServicesForUserMenuItem(CorePagedRequest<UserMenuItem> pagedRequestParameter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<PendingCertificateOrderLine>>, CorePagedRequest<UserMenuItem>>("api/v1/PurchasingAPI/GetPendingCertServicesForUserMenuItem", pagedRequestParameter, cancellationToken);
        }

        /// <summary>
        /// Spare-part sibling of GetPendingCertServicesForUserMenuItem.
        /// </summary>
        public Task<PagedResponse<List<PendingCertificateOrderLine>>> GetPendingCertSparesForUserMenuItem(CorePagedRequest<UserMenuItem> pagedRequestParameter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<PendingCertificateOrderLine>>, CorePagedRequest<UserMenuItem>>("api/v1/PurchasingAPI/GetPendingCertSparesForUserMenuItem", pagedRequestParameter, cancellationToken);
        }

        /// <summary>
        /// Returns an int count; GetPendingFreightOrderDetail lists the orders themselves.
        /// </summary>
        public Task<int> GetPendingFreightOrderCount(GetPendingFreightOrderCountRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<int, GetPendingFreightOrderCountRequest>("api/v1/PurchasingAPI/GetPendingFreightOrderCount", request, cancellationToken);
        }

        /// <summary>
        /// List counterpart of GetPendingFreightOrderCount.
        /// </summary>
        public Task<List<FreightOrderDetail>> GetPendingFreightOrderDetail(GetPendingFreightOrderDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<FreightOrderDetail>, GetPendingFreightOrderDetailRequest>("api/v1/PurchasingAPI/GetPendingFreightOrderDetail", request, cancellationToken);
        }

        /// <summary>
        /// Posts PendingOrderDetailRequest and returns PendingOrderDetailResponse items.
        /// </summary>
        public Task<List<PendingOrderDetailResponse>> GetPendingOrdersByInventoryId(PendingOrderDetailRequest pendingOrderRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PendingOrderDetailResponse>, PendingOrderDetailRequest>("api/v1/PurchasingAPI/GetPendingOrdersByInventoryId", pendingOrderRequest, cancellationToken);
        }

        /// <summary>
        /// Returns PendingEntityOrderSpareDetail items for the company and id pair carried in the
        /// request.
        /// </summary>
        public Task<List<PendingEntityOrderSpareDetail>> GetPendingOrdersUsingCoyAndEpiId(GetPendingOrdersUsingCoyAndEpiIdRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PendingEntityOrderSpareDetail>, GetPendingOrdersUsingCoyAndEpiIdRequest>("api/v1/PurchasingAPI/GetPendingOrdersUsingCoyAndEpiId", request, cancellationToken);
        }

        /// <summary>
        /// Returns one OrderPickUpFromDetails for the order in the request.
        /// </summary>
        public Task<OrderPickUpFromDetails> GetPickUpFromDetailsByOrder(GetPickUpFromDetailsByOrderRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<OrderPickUpFromDetails, GetPickUpFromDetailsByOrderRequest>("api/v1/PurchasingAPI/GetPickUpFromDetailsByOrder", request, cancellationToken);
        }

        /// <summary>
        /// Returns PurchasingAttributeLookupCodeDetail items for the lookup code in the request.
        /// </summary>
        public Task<List<PurchasingAttributeLookupCodeDetail>> GetPurchAttributeByLookupCode(GetPurchAttributeByLookupCodeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PurchasingAttributeLookupCodeDetail>, GetPurchAttributeByLookupCodeRequest>("api/v1/PurchasingAPI/GetPurchAttributeByLookupCode", request, cancellationToken);
        }

        /// <summary>
        /// The same PurchOrderDetails type is posted and returned, so the reply arrives as a
        /// separate instance rather than as an update to the caller's object.
        /// </summary>
        public Task<PurchOrderDetails> GetPurchaseOrderDetails(PurchOrderDetails req, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PurchOrderDetails, PurchOrderDetails>("api/v1/PurchasingAPI/GetPurchaseOrderDetails", req, cancellationToken);
        }

        /// <summary>
        /// Returns the notes as one plain string.
        /// </summary>
        public Task<string> GetPurchaseOrderNotes(GetPurchaseOrderNotesRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, GetPurchaseOrderNotesRequest>("api/v1/PurchasingAPI/GetPurchaseOrderNotes", request, cancellationToken);
        }

        /// <summary>
        /// Posts GetReceiptFeedbackTypeRequest and returns ReceiptFeedbackType items.
        /// </summary>
        public Task<List<ReceiptFeedbackType>> GetReceiptFeedbackType(GetReceiptFeedbackTypeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ReceiptFeedbackType>, GetReceiptFeedbackTypeRequest>("api/v1/PurchasingAPI/GetReceiptFeedbackType", request, cancellationToken);
        }

        /// <summary>
        /// The = default parameter makes the token CancellationToken.None when it is omitted, and
        /// such calls cannot be cancelled.
        /// </summary>
        public Task<RelatedCompanyResponse> GetRelatedCompanies(string selectedCompanyId, CancellationToken cancellationToken = default)
        {
            return this.Get<RelatedCompanyResponse>("api/v1/PurchasingAPI/GetRelatedCompanies?selectedCompanyId={0}", cancellationToken, QueryString.Value(selectedCompanyId));
        }

        /// <summary>
        /// Parameterless Get returning Lookup items.
        /// </summary>
        public Task<List<Lookup>> GetRoleNameForEntityOrderAuthorization(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/PurchasingAPI/GetRoleNameForEntityOrderAuthorization", cancellationToken);
        }

        /// <summary>
        /// Two slots: QueryString.Value(accountingCompanyId) fills {0} and
        /// QueryString.Value(orderNumber) fills {1}. Swapping the arguments would send each value
        /// under the other's key.
        /// </summary>
        public Task<List<SalesLinkedPODetails>> GetSalesLinkedPODetails(object accountingCompanyId, object orderNumber, CancellationToken cancellationToken)
        {
            return this.Get<List<SalesLinkedPODetails>>("api/v1/PurchasingAPI/GetSalesLinkedPODetails?accountingCompanyId={0}&orderNumber={1}", cancellationToken, QueryString.Value(accountingCompanyId), QueryString.Value(orderNumber));
        }

        /// <summary>
        /// Returns SearchJobMapComponentResponse items from a posted request, where
        /// GetMappedComponentForService uses Get.
        /// </summary>
        public Task<List<SearchJobMapComponentResponse>> GetServiceDateForComponent(GetServiceDateForComponentRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<SearchJobMapComponentResponse>, GetServiceDateForComponentRequest>("api/v1/PurchasingAPI/GetServiceDateForComponent", request, cancellationToken);
        }

        /// <summary>
        /// Returns a VesselServiceRequest for a company and order number;
        /// GetServiceHeaderDetailByVivId returns the same type.
        /// </summary>
        public Task<VesselServiceRequest> GetServiceDetailByCoyIdOrderNo(GetServiceDetailByCoyIdOrderNoRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<VesselServiceRequest, GetServiceDetailByCoyIdOrderNoRequest>("api/v1/PurchasingAPI/GetServiceDetailByCoyIdOrderNo", request, cancellationToken);
        }

        /// <summary>
        /// Sibling of GetServiceDetailByCoyIdOrderNo, keyed by a different id inside its request.
        /// </summary>
        public Task<VesselServiceRequest> GetServiceHeaderDetailByVivId(GetServiceHeaderDetailByVivIdRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<VesselServiceRequest, GetServiceHeaderDetailByVivIdRequest>("api/v1/PurchasingAPI/GetServiceHeaderDetailByVivId", request, cancellationToken);
        }

        /// <summary>
        /// The request type is GetEntityInventoryLocationsRequest, even though the reply holds
        /// SparePartDetails.
        /// </summary>
        public Task<List<SparePartDetails>> GetSparePartDetails(GetEntityInventoryLocationsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<SparePartDetails>, GetEntityInventoryLocationsRequest>("api/v1/PurchasingAPI/GetSparePartDetails", request, cancellationToken);
        }

        /// <summary>
        /// SparePartType is used both as the posted filter and as the element of the returned list.
        /// </summary>
        public Task<List<SparePartType>> GetSparePartTypeByOrdTypes(SparePartType request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<SparePartType>, SparePartType>("api/v1/PurchasingAPI/GetSparePartTypeByOrdTypes", request, cancellationToken);
        }

        /// <summary>
        /// Parameterless Get; GetSparePartTypeByOrdTypes returns the same type filtered by the
        /// posted value.
        /// </summary>
        public Task<List<SparePartType>> GetSparePartTypes(CancellationToken cancellationToken)
        {
            return this.Get<List<SparePartType>>("api/v1/PurchasingAPI/GetSparePartTypes", cancellationToken);
        }

        /// <summary>
        /// One of four summary calls, each posting its own request type and returning one summary
        /// object.
        /// </summary>
        public Task<SummaryPurchaseOrderDetails> GetSummaryPoDetails(GetSummaryPoDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<SummaryPurchaseOrderDetails, GetSummaryPoDetailsRequest>("api/v1/PurchasingAPI/GetSummaryPoDetails", request, cancellationToken);
        }

        /// <summary>
        /// Returns SummaryPurchaseOrderFreightCargo, the same type as GetSummaryPoFreightDetails.
        /// </summary>
        public Task<SummaryPurchaseOrderFreightCargo> GetSummaryPoFreightCargo(GetSummaryPoFreightCargoRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<SummaryPurchaseOrderFreightCargo, GetSummaryPoFreightCargoRequest>("api/v1/PurchasingAPI/GetSummaryPoFreightCargo", request, cancellationToken);
        }

        /// <summary>
        /// Shares its return type with GetSummaryPoFreightCargo; only the request and the route
        /// differ.
        /// </summary>
        public Task<SummaryPurchaseOrderFreightCargo> GetSummaryPoFreightDetails(GetSummaryPoFreightDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<SummaryPurchaseOrderFreightCargo, GetSummaryPoFreightDetailsRequest>("api/v1/PurchasingAPI/GetSummaryPoFreightDetails", request, cancellationToken);
        }

        /// <summary>
        /// Returns one SummaryPurchaseOrderSupplier.
        /// </summary>
        public Task<SummaryPurchaseOrderSupplier> GetSummaryPoSupplier(GetSummaryPoSuppliersRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<SummaryPurchaseOrderSupplier, GetSummaryPoSuppliersRequest>("api/v1/PurchasingAPI/GetSummaryPoSupplier", request, cancellationToken);
        }

        /// <summary>
        /// QueryString.Value(cmpId) fills {0}.
        /// </summary>
        public Task<SupplierAssessmentDetails> GetSupplierAssessmentDetail(string cmpId, CancellationToken cancellationToken)
        {
            return this.Get<SupplierAssessmentDetails>("api/v1/PurchasingAPI/GetSupplierAssessmentDetail?cmpId={0}", cancellationToken, QueryString.Value(cmpId));
        }

        /// <summary>
        /// Parameterless Get returning Lookup items.
        /// </summary>
        public Task<List<Lookup>> GetSupplierCategory(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/PurchasingAPI/GetSupplierCategory", cancellationToken);
        }

        /// <summary>
        /// Parameterless Get returning Lookup items for commodity types.
        /// </summary>
        public Task<List<Lookup>> GetSupplierCommodityTypes(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/PurchasingAPI/GetSupplierCommodityTypes", cancellationToken);
        }

        /// <summary>
        /// CompanyInfoDetail is both the posted body and the returned type, so the id goes in
        /// inside a full detail object.
        /// </summary>
        public Task<CompanyInfoDetail> GetSupplierDetailById(CompanyInfoDetail request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<CompanyInfoDetail, CompanyInfoDetail>("api/v1/PurchasingAPI/GetSupplierDetailById", request, cancellationToken);
        }

        /// <summary>
        /// Returns SupplierOrderDetail items for the order described in
        /// SupplierPurchaseOrderRequest.
        /// </summary>
        public Task<List<SupplierOrderDetail>> GetSupplierListByPurchaseOrder(SupplierPurchaseOrderRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<SupplierOrderDetail>, SupplierPurchaseOrderRequest>("api/v1/PurchasingAPI/GetSupplierListByPurchaseOrder", request, cancellationToken);
        }

        /// <summary>
        /// CorePagedRequest&lt;string&gt; carries a single string as its filter part.
        /// </summary>
        public Task<PagedResponse<List<EntitySupplierOrderLineQuoteDetail>>> GetSupplierOrderLineDetail(CorePagedRequest<string> corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<EntitySupplierOrderLineQuoteDetail>>, CorePagedRequest<string>>("api/v1/PurchasingAPI/GetSupplierOrderLineDetail", corePagedRequest, cancellationToken);
        }

        /// <summary>
        /// The page wraps SupplierOrderLineQuoteDetail items, the same type as
        /// GetSupplierOrderlineQuotes.
        /// </summary>
        public Task<PagedResponse<List<SupplierOrderLineQuoteDetail>>> GetSupplierOrderLineList(CorePagedRequest<GetSupplierOrderLineListRequest> corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<SupplierOrderLineQuoteDetail>>, CorePagedRequest<GetSupplierOrderLineListRequest>>("api/v1/PurchasingAPI/GetSupplierOrderLineList", corePagedRequest, cancellationToken);
        }

        /// <summary>
        /// Returns the notes as one plain string, like GetPurchaseOrderNotes.
        /// </summary>
        public Task<string> GetSupplierOrderNotes(GetSupplierOrderNotesRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, GetSupplierOrderNotesRequest>("api/v1/PurchasingAPI/GetSupplierOrderNotes", request, cancellationToken);
        }

        /// <summary>
        /// Same page item type as GetSupplierOrderLineList, but with its own request type and
        /// route.
        /// </summary>
        public Task<PagedResponse<List<SupplierOrderLineQuoteDetail>>> GetSupplierOrderlineQuotes(CorePagedRequest<GetSupplierOrderlineQuotesRequest> corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<SupplierOrderLineQuoteDetail>>, CorePagedRequest<GetSupplierOrderlineQuotesRequest>>("api/v1/PurchasingAPI/GetSupplierOrderlineQuotes", corePagedRequest, cancellationToken);
        }

        /// <summary>
        /// The token defaults to CancellationToken.None when omitted, so such callers cannot cancel
        /// the request.
        /// </summary>
        public Task<SupplierRatingBreakdown> GetSupplierRatingBreakdown(string cmpId, CancellationToken cancellationToken = default)
        {
            return this.Get<SupplierRatingBreakdown>("api/v1/PurchasingAPI/GetSupplierRatingBreakdown?cmpId={0}", cancellationToken, QueryString.Value(cmpId));
        }

        /// <summary>
        /// The paged request wraps VesselDeliveryFeedbackDetailRequest; the reply is one page.
        /// </summary>
        public Task<PagedResponse<List<VesselDeliveryFeedbackDetailResponse>>> GetSupplierVesselDeliveryFeedbackPaged(CorePagedRequest<VesselDeliveryFeedbackDetailRequest> corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<VesselDeliveryFeedbackDetailResponse>>, CorePagedRequest<VesselDeliveryFeedbackDetailRequest>>("api/v1/PurchasingAPI/GetSupplierVesselDeliveryFeedbackPaged", corePagedRequest, cancellationToken);
        }

        /// <summary>
        /// Returns the tree as a flat list of PTOMPPMVesselComponentMappingDetail.
        /// </summary>
        public Task<List<PTOMPPMVesselComponentMappingDetail>> GetSystemAreaListForTree(GetSystemAreaListForTreeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PTOMPPMVesselComponentMappingDetail>, GetSystemAreaListForTreeRequest>("api/v1/PurchasingAPI/GetSystemAreaListForTree", request, cancellationToken);
        }

        /// <summary>
        /// Takes the same CategoryListFilter as GetCategoryList but returns PtomcategoryDetailMain
        /// items.
        /// </summary>
        public Task<List<PtomcategoryDetailMain>> GetTOMCategoryList(CategoryListFilter filter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PtomcategoryDetailMain>, CategoryListFilter>("api/v1/PurchasingAPI/GetTOMCategoryList", filter, cancellationToken);
        }

        /// <summary>
        /// QueryString.Value(roleId) fills {0}.
        /// </summary>
        public Task<PTOMRoleDetail> GetTOMRoleDetailById(string roleId, CancellationToken cancellationToken)
        {
            return this.Get<PTOMRoleDetail>("api/v1/PurchasingAPI/GetTOMRoleDetailById?roleId={0}", cancellationToken, QueryString.Value(roleId));
        }

        /// <summary>
        /// List counterpart of GetTOMRoleDetailById; the filter is posted.
        /// </summary>
        public Task<List<PTOMRoleDetail>> GetTOMRoleList(GetTOMRoleListRequest req, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PTOMRoleDetail>, GetTOMRoleListRequest>("api/v1/PurchasingAPI/GetTOMRoleList", req, cancellationToken);
        }

        /// <summary>
        /// The query key is the generic name parameter, paired with the value exactly as written.
        /// </summary>
        public Task<PTOMTypeDetail> GetTOMTypeDetailById(string parameter, CancellationToken cancellationToken)
        {
            return this.Get<PTOMTypeDetail>("api/v1/PurchasingAPI/GetTOMTypeDetailById?parameter={0}", cancellationToken, QueryString.Value(parameter));
        }

        /// <summary>
        /// List counterpart of GetTOMTypeDetailById.
        /// </summary>
        public Task<List<PTOMTypeDetail>> GetTOMTypeList(GetTOMTypeListRequest req, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PTOMTypeDetail>, GetTOMTypeListRequest>("api/v1/PurchasingAPI/GetTOMTypeList", req, cancellationToken);
        }

        /// <summary>
        /// Returns Lookup items for the company's tax codes.
        /// </summary>
        public Task<List<Lookup>> GetTaxCodesByCoyId(GetTaxCodesByCoyIdRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, GetTaxCodesByCoyIdRequest>("api/v1/PurchasingAPI/GetTaxCodesByCoyId", request, cancellationToken);
        }

        /// <summary>
        /// TechnicalDocumentEntityDetail serves as both the posted filter and the list element;
        /// SaveTechnicalDocument returns it wrapped.
        /// </summary>
        public Task<List<TechnicalDocumentEntityDetail>> GetTechnicalDocumentsByCompanyAndOrder(TechnicalDocumentEntityDetail filter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<TechnicalDocumentEntityDetail>, TechnicalDocumentEntityDetail>("api/v1/PurchasingAPI/GetTechnicalDocumentsByCompanyAndOrder", filter, cancellationToken);
        }

        /// <summary>
        /// Returns TechnicalDocument items, like GetGoodReceiptAttachments.
        /// </summary>
        public Task<List<TechnicalDocument>> GetTechnicalDocumentsByPurchOrder(GetTechnicalDocumentsByPurchOrderRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<TechnicalDocument>, GetTechnicalDocumentsByPurchOrderRequest>("api/v1/PurchasingAPI/GetTechnicalDocumentsByPurchOrder", request, cancellationToken);
        }

        /// <summary>
        /// Posts TrackedOrderByCoyRequest and returns TrackedOrderDetailsResponse items.
        /// </summary>
        public Task<List<TrackedOrderDetailsResponse>> GetTrackedOrderByCoy(TrackedOrderByCoyRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<TrackedOrderDetailsResponse>, TrackedOrderByCoyRequest>("api/v1/PurchasingAPI/GetTrackedOrderByCoy", request, cancellationToken);
        }

        /// <summary>
        /// Parameterless Get returning Lookup items.
        /// </summary>
        public Task<List<Lookup>> GetTransportModes(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/PurchasingAPI/GetTransportModes", cancellationToken);
        }

        /// <summary>
        /// Posts the EntityOrderAuthorizationDetail itself and returns Lookup items.
        /// </summary>
        public Task<List<Lookup>> GetUserEmailForEntityOrderAuthorization(EntityOrderAuthorizationDetail authorizationDetail, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, EntityOrderAuthorizationDetail>("api/v1/PurchasingAPI/GetUserEmailForEntityOrderAuthorization", authorizationDetail, cancellationToken);
        }

        /// <summary>
        /// The token defaults to CancellationToken.None; QueryString.Value(vesselId) fills {0}.
        /// </summary>
        public Task<AccountCompanyInfo> GetVesselAccountCompanyInfo(string vesselId, CancellationToken cancellationToken = default)
        {
            return this.Get<AccountCompanyInfo>("api/v1/PurchasingAPI/GetVesselAccountCompanyInfo?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        /// <summary>
        /// Returns InventoryLocation items for the vessel in the request.
        /// </summary>
        public Task<List<InventoryLocation>> GetVesselInventoryLocation(GetVesselInventoryLocationRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InventoryLocation>, GetVesselInventoryLocationRequest>("api/v1/PurchasingAPI/GetVesselInventoryLocation", request, cancellationToken);
        }

        /// <summary>
        /// Returns OrderLineDetail items without paging, unlike GetOrderLineList.
        /// </summary>
        public Task<List<OrderLineDetail>> GetVesselOrderLineDetail(GetVesselOrderLineDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<OrderLineDetail>, GetVesselOrderLineDetailRequest>("api/v1/PurchasingAPI/GetVesselOrderLineDetail", request, cancellationToken);
        }

        /// <summary>
        /// The paged request's filter part is a whole list of VesselOrderLineDetailRequest, so
        /// several orders can be asked for in one call.
        /// </summary>
        public Task<PagedResponse<List<OrdersOrderLineDetail>>> GetVesselOrderLineDetailForOrders(CorePagedRequest<List<VesselOrderLineDetailRequest>> requestConverter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<OrdersOrderLineDetail>>, CorePagedRequest<List<VesselOrderLineDetailRequest>>>("api/v1/PurchasingAPI/GetVesselOrderLineDetailForOrders", requestConverter, cancellationToken);
        }

        /// <summary>
        /// Returns VesselOrderStatusStats items computed by the server.
        /// </summary>
        public Task<List<VesselOrderStatusStats>> GetVesselOrderStatusStats(GetVesselOrderStatusStatsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesselOrderStatusStats>, GetVesselOrderStatusStatsRequest>("api/v1/PurchasingAPI/GetVesselOrderStatusStats", request, cancellationToken);
        }

        /// <summary>
        /// Returns one PartDetail for the part in the request.
        /// </summary>
        public Task<PartDetail> GetVesselPartDetail(GetVesselPartDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PartDetail, GetVesselPartDetailRequest>("api/v1/PurchasingAPI/GetVesselPartDetail", request, cancellationToken);
        }

        /// <summary>
        /// Returns CreateRequisitionRequest, the same type GetVesselRequisitionForEdit returns and
        /// AddEditRequisitionDetail returns wrapped.
        /// </summary>
        public Task<CreateRequisitionRequest> GetVesselRequisitionForCopy(GetVesselRequisitionForCopyRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<CreateRequisitionRequest, GetVesselRequisitionForCopyRequest>("api/v1/PurchasingAPI/GetVesselRequisitionForCopy", request, cancellationToken);
        }

        /// <summary>
        /// Edit sibling of GetVesselRequisitionForCopy.
        /// </summary>
        public Task<CreateRequisitionRequest> GetVesselRequisitionForEdit(GetVesselRequisitionForEditRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<CreateRequisitionRequest, GetVesselRequisitionForEditRequest>("api/v1/PurchasingAPI/GetVesselRequisitionForEdit", request, cancellationToken);
        }

        /// <summary>
        /// Returns WarehouseDetails items for the vessel in the request.
        /// </summary>
        public Task<List<WarehouseDetails>> GetWarehousesByVessel(GetWarehousesByVesselRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<WarehouseDetails>, GetWarehousesByVesselRequest>("api/v1/PurchasingAPI/GetWarehousesByVessel", request, cancellationToken);
        }

        /// <summary>
        /// Returns a plain string from the reply; nothing else is reported back to the caller.
        /// </summary>
        public Task<string> InitiateFlightItineraryEmail(FlightItineraryEmailParameters parameters, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, FlightItineraryEmailParameters>("api/v1/PurchasingAPI/InitiateFlightItineraryEmail", parameters, cancellationToken);
        }

        /// <summary>
        /// Returns a plain string, like InsertParentCompany.
        /// </summary>
        public Task<string> InsertChildCompanies(InsertChildCompaniesRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, InsertChildCompaniesRequest>("api/v1/PurchasingAPI/InsertChildCompanies", request, cancellationToken);
        }

        /// <summary>
        /// Returns a plain string from the reply.
        /// </summary>
        public Task<string> InsertParentCompany(InsertParentCompanyRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, InsertParentCompanyRequest>("api/v1/PurchasingAPI/InsertParentCompany", request, cancellationToken);
        }

        /// <summary>
        /// The wrapper holds a list of ValidateCatalogueResponse, the same item type
        /// ValidateCatalogue returns paged.
        /// </summary>
        public Task<UpdateResponse<List<ValidateCatalogueResponse>>> MapCatalogueItemAndInventory(MapCatalogueItemAndInventoryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<ValidateCatalogueResponse>>, MapCatalogueItemAndInventoryRequest>("api/v1/PurchasingAPI/MapCatalogueItemAndInventory", request, cancellationToken);
        }

        /// <summary>
        /// The request is object-typed; the reply is typed as
        /// UpdateResponse&lt;MapEntSpareComponent&gt;.
        /// </summary>
        public Task<UpdateResponse<MapEntSpareComponent>> MapEntPurchaseSpareComponent(object req, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<MapEntSpareComponent>, object>("api/v1/PurchasingAPI/MapEntPurchaseSpareComponent", req, cancellationToken);
        }

        /// <summary>
        /// One of three mapping posts that each return a bool; MapTOMRoleListToCategory maps in the
        /// other direction.
        /// </summary>
        public Task<bool> MapTOMCategoryListToRole(MapTOMCategoryListToRoleRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, MapTOMCategoryListToRoleRequest>("api/v1/PurchasingAPI/MapTOMCategoryListToRole", request, cancellationToken);
        }

        /// <summary>
        /// Reverse direction of MapTOMCategoryListToRole.
        /// </summary>
        public Task<bool> MapTOMRoleListToCategory(MapTOMRoleListToCategoryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, MapTOMRoleListToCategoryRequest>("api/v1/PurchasingAPI/MapTOMRoleListToCategory", request, cancellationToken);
        }

        /// <summary>
        /// Returns a bool, like the two TOM mapping methods above.
        /// </summary>
        public Task<bool> MapUserListToTOMRole(MapUserListToTOMRoleRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, MapUserListToTOMRoleRequest>("api/v1/PurchasingAPI/MapUserListToTOMRole", request, cancellationToken);
        }

        public Task<string> ProcessIHMExtractExcelExport(ProcessIHMExtractExcelExportRequest request, CancellationToken cancellationToken)
        {
            // The post is started first, because an argument is evaluated before the call it is
            // passed to. Its task then goes to NotificationService.Follow, and the caller receives
            // the task Follow returns rather than the raw post task.
            return NotificationService.Follow(this.PostAsJSon<string, ProcessIHMExtractExcelExportRequest>("api/v1/PurchasingAPI/ProcessIHMExtractExcelExport", request, cancellationToken));
        }

        /// <summary>
        /// Returns a list of PendingCertificateServiceOrder inside UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<List<PendingCertificateServiceOrder>>> ReceiveCertForServiceOrders(ReceiveCertForServiceOrdersRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<PendingCertificateServiceOrder>>, ReceiveCertForServiceOrdersRequest>("api/v1/PurchasingAPI/ReceiveCertForServiceOrders", request, cancellationToken);
        }

        /// <summary>
        /// The reply wraps CertificateReceivedRequest, a request-named type, as the result.
        /// </summary>
        public Task<UpdateResponse<CertificateReceivedRequest>> ReceiveCertificateForOrderLine(ReceiveCertificateForOrderLineRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<CertificateReceivedRequest>, ReceiveCertificateForOrderLineRequest>("api/v1/PurchasingAPI/ReceiveCertificateForOrderLine", request, cancellationToken);
        }

        /// <summary>
        /// Returns the order lines inside UpdateResponse, like UpdateOrderLinesDetail.
        /// </summary>
        public Task<UpdateResponse<List<OrderLineDetail>>> RemoveOrderLineItems(RemoveOrderLineItemsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<OrderLineDetail>>, RemoveOrderLineItemsRequest>("api/v1/PurchasingAPI/RemoveOrderLineItems", request, cancellationToken);
        }

        /// <summary>
        /// Returns UpdateResponse&lt;bool&gt; for the posted request.
        /// </summary>
        public Task<UpdateResponse<bool>> RequestAdditionalInfo(RequestAdditionalInfoRequest req, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, RequestAdditionalInfoRequest>("api/v1/PurchasingAPI/RequestAdditionalInfo", req, cancellationToken);
        }

        /// <summary>
        /// Posts PtomcategoryDetailMain, the element type the category lists return, and receives a
        /// string.
        /// </summary>
        public Task<string> SaveCategoryDetail(PtomcategoryDetailMain request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, PtomcategoryDetailMain>("api/v1/PurchasingAPI/SaveCategoryDetail", request, cancellationToken);
        }

        /// <summary>
        /// ChaseSetting is posted and returned wrapped in UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<ChaseSetting>> SaveChaseSetting(ChaseSetting entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<ChaseSetting>, ChaseSetting>("api/v1/PurchasingAPI/SaveChaseSetting", entity, cancellationToken);
        }

        /// <summary>
        /// Returns the certificate inside UpdateResponse, the same detail type
        /// GetCompanyCertificateList returns.
        /// </summary>
        public Task<UpdateResponse<CompanyCertificateDocumentDetail>> SaveCompanyCertificate(SaveCompanyCertificateRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<CompanyCertificateDocumentDetail>, SaveCompanyCertificateRequest>("api/v1/PurchasingAPI/SaveCompanyCertificate", request, cancellationToken);
        }

        /// <summary>
        /// One of several company saves that return a bare bool.
        /// </summary>
        public Task<bool> SaveCompanyCommodities(SaveCompanyCommoditiesRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, SaveCompanyCommoditiesRequest>("api/v1/PurchasingAPI/SaveCompanyCommodities", request, cancellationToken);
        }

        /// <summary>
        /// Returns the saved compliance rows as a list inside UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<List<CompanyComplianceDetail>>> SaveCompanyCompliance(SaveCompanyComplianceRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<CompanyComplianceDetail>>, SaveCompanyComplianceRequest>("api/v1/PurchasingAPI/SaveCompanyCompliance", request, cancellationToken);
        }

        /// <summary>
        /// The entity is typed object, so no compile-time check ties it to the contact shape the
        /// endpoint expects.
        /// </summary>
        public Task<bool> SaveCompanyContact(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/PurchasingAPI/SaveCompanyContact", entity, cancellationToken);
        }

        /// <summary>
        /// Returns a bare bool.
        /// </summary>
        public Task<bool> SaveCompanyContracts(SaveCompanyContractsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, SaveCompanyContractsRequest>("api/v1/PurchasingAPI/SaveCompanyContracts", request, cancellationToken);
        }

        /// <summary>
        /// Returns a bare bool.
        /// </summary>
        public Task<bool> SaveCompanyCurrency(SaveCompanyCurrencyRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, SaveCompanyCurrencyRequest>("api/v1/PurchasingAPI/SaveCompanyCurrency", request, cancellationToken);
        }

        /// <summary>
        /// The entity is object-typed; the reply is UpdateResponse&lt;CompanyMain&gt;, the type
        /// GetCompanyDetailsById returns.
        /// </summary>
        public Task<UpdateResponse<CompanyMain>> SaveCompanyDetails(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<CompanyMain>, object>("api/v1/PurchasingAPI/SaveCompanyDetails", entity, cancellationToken);
        }

        /// <summary>
        /// Returns a list of discounts inside UpdateResponse, the element type
        /// GetCompanyDiscountByCmpId returns.
        /// </summary>
        public Task<UpdateResponse<List<CompanyEarlyPaymentDiscountDetail>>> SaveCompanyDiscount(SaveCompanyDiscountRequest req, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<CompanyEarlyPaymentDiscountDetail>>, SaveCompanyDiscountRequest>("api/v1/PurchasingAPI/SaveCompanyDiscount", req, cancellationToken);
        }

        /// <summary>
        /// Returns a bare bool.
        /// </summary>
        public Task<bool> SaveCompanyPorts(SaveCompanyPortsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, SaveCompanyPortsRequest>("api/v1/PurchasingAPI/SaveCompanyPorts", request, cancellationToken);
        }

        /// <summary>
        /// Both the body and the result are typed object, so the caller receives an untyped result
        /// and must inspect its run-time shape.
        /// </summary>
        public Task<object> SaveCompanyProcurementDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/SaveCompanyProcurementDetail", entity, cancellationToken);
        }

        /// <summary>
        /// The entity is object-typed; the result is a bare bool.
        /// </summary>
        public Task<bool> SaveDeliveryAddress(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/PurchasingAPI/SaveDeliveryAddress", entity, cancellationToken);
        }

        /// <summary>
        /// Returns a bare bool for the posted audit-log request.
        /// </summary>
        public Task<bool> SaveDocumentAuditLogForEntityComparator(EntityPODocumentLogRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, EntityPODocumentLogRequest>("api/v1/PurchasingAPI/SaveDocumentAuditLogForEntityComparator", request, cancellationToken);
        }

        /// <summary>
        /// Returns ENTInventorySparepartDetails inside UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<ENTInventorySparepartDetails>> SaveEntSparePartDetail(SaveEntSparePartDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<ENTInventorySparepartDetails>, SaveEntSparePartDetailRequest>("api/v1/PurchasingAPI/SaveEntSparePartDetail", request, cancellationToken);
        }

        /// <summary>
        /// Returns EntityOrderNoteResponse inside UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<EntityOrderNoteResponse>> SaveEntityMemoOrderNote(SaveEntityMemoOrderNoteRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<EntityOrderNoteResponse>, SaveEntityMemoOrderNoteRequest>("api/v1/PurchasingAPI/SaveEntityMemoOrderNote", request, cancellationToken);
        }

        /// <summary>
        /// Returns the header inside UpdateResponse; GetEntityOrderHeaderDetail reads the same
        /// type.
        /// </summary>
        public Task<UpdateResponse<EntityOrderHeaderDetail>> SaveEntityOrderHeaderDetail(SaveEntityOrderHeaderDetailRequest req, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<EntityOrderHeaderDetail>, SaveEntityOrderHeaderDetailRequest>("api/v1/PurchasingAPI/SaveEntityOrderHeaderDetail", req, cancellationToken);
        }

        /// <summary>
        /// The result is typed object, so it is untyped for the caller; the delete counterpart
        /// returns UpdateResponse&lt;bool&gt;.
        /// </summary>
        public Task<object> SaveEntityOrderTrackingDetail(SaveOrderTrackingRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, SaveOrderTrackingRequest>("api/v1/PurchasingAPI/SaveEntityOrderTrackingDetail", request, cancellationToken);
        }

        /// <summary>
        /// Returns EntityServiceRequest inside UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<EntityServiceRequest>> SaveEntityService(SaveEntityServiceRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<EntityServiceRequest>, SaveEntityServiceRequest>("api/v1/PurchasingAPI/SaveEntityService", request, cancellationToken);
        }

        /// <summary>
        /// The request is typed object; the reply wraps EntityInventory, the type
        /// CheckEntityInventoryPartExist posts.
        /// </summary>
        public Task<UpdateResponse<EntityInventory>> SaveEntitySparePartDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<EntityInventory>, object>("api/v1/PurchasingAPI/SaveEntitySparePartDetail", request, cancellationToken);
        }

        /// <summary>
        /// Returns EntityTechnicalDocument inside UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<EntityTechnicalDocument>> SaveEntityTechnicalDocument(SaveEntityTechnicalDocumentRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<EntityTechnicalDocument>, SaveEntityTechnicalDocumentRequest>("api/v1/PurchasingAPI/SaveEntityTechnicalDocument", request, cancellationToken);
        }

        /// <summary>
        /// OrderFreightEntityDetails is both posted and returned wrapped in UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<OrderFreightEntityDetails>> SaveFreightOrderTransportDetails(OrderFreightEntityDetails entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<OrderFreightEntityDetails>, OrderFreightEntityDetails>("api/v1/PurchasingAPI/SaveFreightOrderTransportDetails", entity, cancellationToken);
        }

        /// <summary>
        /// Returns InvoiceAddressDetail inside UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<InvoiceAddressDetail>> SaveInvoiceAddress(SaveInvoiceAddressRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<InvoiceAddressDetail>, SaveInvoiceAddressRequest>("api/v1/PurchasingAPI/SaveInvoiceAddress", request, cancellationToken);
        }

        /// <summary>
        /// Posts the OrderNoteDetails type that GetMemoDetailById returns, and receives a bool.
        /// </summary>
        public Task<bool> SaveMemoOrderNote(OrderNoteDetails memo, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, OrderNoteDetails>("api/v1/PurchasingAPI/SaveMemoOrderNote", memo, cancellationToken);
        }

        /// <summary>
        /// The entity is object-typed; the result is UpdateResponse&lt;bool&gt;.
        /// </summary>
        public Task<UpdateResponse<bool>> SaveOrderHeaderDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/PurchasingAPI/SaveOrderHeaderDetail", entity, cancellationToken);
        }

        /// <summary>
        /// Returns OrderMemoDetail inside UpdateResponse, the type GetOrderMemoDetailById reads.
        /// </summary>
        public Task<UpdateResponse<OrderMemoDetail>> SaveOrderMemoDetail(SaveOrderMemoDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<OrderMemoDetail>, SaveOrderMemoDetailRequest>("api/v1/PurchasingAPI/SaveOrderMemoDetail", request, cancellationToken);
        }

        /// <summary>
        /// The list itself is the JSON body, with no wrapper object.
        /// </summary>
        public Task<bool> SavePTOMPartTypeAndCategory(List<PTOMVesselInventoryEquipmentMain> parts, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, List<PTOMVesselInventoryEquipmentMain>>("api/v1/PurchasingAPI/SavePTOMPartTypeAndCategory", parts, cancellationToken);
        }

        /// <summary>
        /// Returns GoodReceipt inside UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<GoodReceipt>> SaveReceiptOfOrder(GoodReceiptRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<GoodReceipt>, GoodReceiptRequest>("api/v1/PurchasingAPI/SaveReceiptOfOrder", request, cancellationToken);
        }

        /// <summary>
        /// Returns a bare bool.
        /// </summary>
        public Task<bool> SaveSystemAreaTypeAndCategory(SaveSystemAreaTypeAndCategoryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, SaveSystemAreaTypeAndCategoryRequest>("api/v1/PurchasingAPI/SaveSystemAreaTypeAndCategory", request, cancellationToken);
        }

        /// <summary>
        /// The entity is object-typed; the result is a string, like SaveTOMTypeDetail.
        /// </summary>
        public Task<string> SaveTOMRoleDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/PurchasingAPI/SaveTOMRoleDetail", entity, cancellationToken);
        }

        /// <summary>
        /// The entity is object-typed; the result is a string.
        /// </summary>
        public Task<string> SaveTOMTypeDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/PurchasingAPI/SaveTOMTypeDetail", entity, cancellationToken);
        }

        /// <summary>
        /// The posted detail comes back wrapped in UpdateResponse of the same type.
        /// </summary>
        public Task<UpdateResponse<TechnicalDocumentEntityDetail>> SaveTechnicalDocument(TechnicalDocumentEntityDetail request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<TechnicalDocumentEntityDetail>, TechnicalDocumentEntityDetail>("api/v1/PurchasingAPI/SaveTechnicalDocument", request, cancellationToken);
        }

        /// <summary>
        /// Returns TechnicalDocument inside UpdateResponse, like DeleteTechnicalDocumentDetails.
        /// </summary>
        public Task<UpdateResponse<TechnicalDocument>> SaveTechnicalDocumentDetails(SaveTechnicalDocumentDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<TechnicalDocument>, SaveTechnicalDocumentDetailsRequest>("api/v1/PurchasingAPI/SaveTechnicalDocumentDetails", request, cancellationToken);
        }

        /// <summary>
        /// The paged request wraps EntityComponentSearchRequest; the reply is one page.
        /// </summary>
        public Task<PagedResponse<List<EntityComponentSearchResponse>>> SearchEntityComponentPaged(CorePagedRequest<EntityComponentSearchRequest> corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<EntityComponentSearchResponse>>, CorePagedRequest<EntityComponentSearchRequest>>("api/v1/PurchasingAPI/SearchEntityComponentPaged", corePagedRequest, cancellationToken);
        }

        /// <summary>
        /// The paged request is named ssp; it is posted whole as the body.
        /// </summary>
        public Task<PagedResponse<List<EntityOrderSearchResponse>>> SearchEntityPurchaseOrderPaged(CorePagedRequest<EntityOrderSearchRequest> ssp, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<EntityOrderSearchResponse>>, CorePagedRequest<EntityOrderSearchRequest>>("api/v1/PurchasingAPI/SearchEntityPurchaseOrderPaged", ssp, cancellationToken);
        }

        /// <summary>
        /// The paged request is named temp; it is posted whole, and one page of
        /// EntityInventoryResponse comes back.
        /// </summary>
        public Task<PagedResponse<List<EntityInventoryResponse>>> SearchEntitySparePartDetail(CorePagedRequest<EntityInventoryRequest> temp, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<EntityInventoryResponse>>, CorePagedRequest<EntityInventoryRequest>>("api/v1/PurchasingAPI/SearchEntitySparePartDetail", temp, cancellationToken);
        }

        /// <summary>
        /// Paged counterpart of GetPTOMPartListById, using a filter instead of an id list.
        /// </summary>
        public Task<PagedResponse<List<PTOMPartDetails>>> SearchPTOMPartList(CorePagedRequest<PTOMPartFilter> requestObject, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<PTOMPartDetails>>, CorePagedRequest<PTOMPartFilter>>("api/v1/PurchasingAPI/SearchPTOMPartList", requestObject, cancellationToken);
        }

        /// <summary>
        /// Returns Lookup items for the description given in the request.
        /// </summary>
        public Task<List<Lookup>> SearchProjectsByDescription(SearchProjectsByDescriptionRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, SearchProjectsByDescriptionRequest>("api/v1/PurchasingAPI/SearchProjectsByDescription", request, cancellationToken);
        }

        /// <summary>
        /// Paged counterpart of GetOutstandingPurchaseOrders, sharing its row type.
        /// </summary>
        public Task<PagedResponse<List<PurchaseOrderSearchResponse>>> SearchPurchaseOrdersPaged(CorePagedRequest<PurchaseOrderSearchRequest> corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<PurchaseOrderSearchResponse>>, CorePagedRequest<PurchaseOrderSearchRequest>>("api/v1/PurchasingAPI/SearchPurchaseOrdersPaged", corePagedRequest, cancellationToken);
        }

        /// <summary>
        /// Returns a bare bool; UpdateEntityDeliverySummary is the entity sibling.
        /// </summary>
        public Task<bool> UpdateDeliverySummary(UpdateDeliveryDetailsRequest entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, UpdateDeliveryDetailsRequest>("api/v1/PurchasingAPI/UpdateDeliverySummary", entity, cancellationToken);
        }

        /// <summary>
        /// Posts EntityInvoiceRequest and returns only a bool, where UpdateEntInvUnmatchedInvoice
        /// returns EntityInvoiceResponse.
        /// </summary>
        public Task<bool> UpdateEntInvComparatorDetail(EntityInvoiceRequest invoiceRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, EntityInvoiceRequest>("api/v1/PurchasingAPI/UpdateEntInvComparatorDetail", invoiceRequest, cancellationToken);
        }

        /// <summary>
        /// Same types as CreateEntityInvoice, but through its own route.
        /// </summary>
        public Task<EntityInvoiceResponse> UpdateEntInvUnmatchedInvoice(EntityInvoiceRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<EntityInvoiceResponse, EntityInvoiceRequest>("api/v1/PurchasingAPI/UpdateEntInvUnmatchedInvoice", request, cancellationToken);
        }

        /// <summary>
        /// Entity sibling of UpdateDeliverySummary.
        /// </summary>
        public Task<bool> UpdateEntityDeliverySummary(EntityUpdateDeliveryDetailsRequest entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, EntityUpdateDeliveryDetailsRequest>("api/v1/PurchasingAPI/UpdateEntityDeliverySummary", entity, cancellationToken);
        }

        /// <summary>
        /// Returns the order lines inside UpdateResponse, like RemoveOrderLineItems.
        /// </summary>
        public Task<UpdateResponse<List<OrderLineDetail>>> UpdateOrderLinesDetail(UpdateOrderLinesDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<OrderLineDetail>>, UpdateOrderLinesDetailRequest>("api/v1/PurchasingAPI/UpdateOrderLinesDetail", request, cancellationToken);
        }

        /// <summary>
        /// Returns CompanyAssociate inside UpdateResponse, the type GetAssociatedCompanies lists.
        /// </summary>
        public Task<UpdateResponse<CompanyAssociate>> UpsertCompanyAssociate(UpsertCompanyAssociateRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<CompanyAssociate>, UpsertCompanyAssociateRequest>("api/v1/PurchasingAPI/UpsertCompanyAssociate", request, cancellationToken);
        }

        /// <summary>
        /// The reply is paged, while MapCatalogueItemAndInventory returns the same item type
        /// unpaged.
        /// </summary>
        public Task<PagedResponse<List<ValidateCatalogueResponse>>> ValidateCatalogue(CorePagedRequest<ValidateCatalogueRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<ValidateCatalogueResponse>>, CorePagedRequest<ValidateCatalogueRequest>>("api/v1/PurchasingAPI/ValidateCatalogue", request, cancellationToken);
        }
    }
}
