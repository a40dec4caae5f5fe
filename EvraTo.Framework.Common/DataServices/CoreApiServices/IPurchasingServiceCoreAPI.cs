using System;
using System.Collections.Generic;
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
using EvraTo.Framework.Common.DataServiceContracts.Custom.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Purchasing;
using EvraTo.Framework.Common.Model.Authentication;
using EvraTo.Framework.Common.Model.Catalogue;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Enums;
using EvraTo.Framework.Common.Model.Marine.DefectManager;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the PurchasingAPI web API.
    /// </summary>
    public interface IPurchasingServiceCoreAPI
    {
        /// <summary>
        /// POST api/v1/PurchasingAPI/AddEditPOTextDetails
        /// </summary>
        Task<bool> AddEditPOTextDetails(PurchaseOrderTextDetail entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/AddEditRequisitionDetail
        /// </summary>
        Task<UpdateResponse<CreateRequisitionRequest>> AddEditRequisitionDetail(AddEditRequisitionDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/AuthoriseRequisition
        /// </summary>
        Task<UpdateResponse<bool>> AuthoriseRequisition(AuthoriseRequisitionRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/CancelPLOrder
        /// </summary>
        Task<UpdateResponse<bool>> CancelPLOrder(CancelPLOrderRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/ChangeAccruals
        /// </summary>
        Task<OrderAccrualDetail> ChangeAccruals(ChangeAccrualRequest accrualDetails, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/ChangeEntityAccruals
        /// </summary>
        Task<bool> ChangeEntityAccruals(ChangeEntityAccrualRequest entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/CheckCatalogueNameExists
        /// </summary>
        Task<bool> CheckCatalogueNameExists(CheckCatalogueNameExistsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/CheckCmpGroupAssociateExists
        /// </summary>
        Task<bool> CheckCmpGroupAssociateExists(CompanyAssociate companyAssociateRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/CheckEntityCatalogueNameExists
        /// </summary>
        Task<bool> CheckEntityCatalogueNameExists(CheckEntityCatalogueNameExistsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/CheckEntityInventoryPartExist
        /// </summary>
        Task<bool> CheckEntityInventoryPartExist(EntityInventory part, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/CheckMarketPlaceForOrder
        /// </summary>
        Task<bool> CheckMarketPlaceForOrder(PurchaseOrderIdentifier purchaseOrderIdentifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/CheckOrderAuthorisationPending
        /// </summary>
        Task<PendingOrderAuthorisationDetail> CheckOrderAuthorisationPending(CheckOrderAuthorisationPendingRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/CheckOrderCertificatesReceived
        /// </summary>
        Task<bool> CheckOrderCertificatesReceived(CheckOrderCertificatesReceivedRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/CheckOrderLinesExist
        /// </summary>
        Task<bool> CheckOrderLinesExist(CheckOrderLinesExistRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/CheckPartExistsInEntComponent
        /// </summary>
        Task<bool> CheckPartExistsInEntComponent(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/CheckPortRequiredForSupplier
        /// </summary>
        Task<bool> CheckPortRequiredForSupplier(object companyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/CheckProcurementB2BUserExists
        /// </summary>
        Task<bool> CheckProcurementB2BUserExists(CheckProcurementB2BUserExistsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/CheckServiceOrderLinesExist
        /// </summary>
        Task<bool> CheckServiceOrderLinesExist(CheckServiceOrderLinesExistRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/CheckSupplierExistsForCatalogue
        /// </summary>
        Task<bool> CheckSupplierExistsForCatalogue(AttachCatalogueSupplier checkSupplierExistsForCatalogRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/CheckSupplierExistsForEntCatalog
        /// </summary>
        Task<bool> CheckSupplierExistsForEntCatalog(EntAttachCatalogueSupplier checkSupplierRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/CloseEntityOrder
        /// </summary>
        Task<UpdateResponse<EntityCloseOrderDetail>> CloseEntityOrder(CloseEntityOrderRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/CloseOrder
        /// </summary>
        Task<UpdateResponse<CloseOrderDetail>> CloseOrder(CloseOrderRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/CreateEntityInvoice
        /// </summary>
        Task<EntityInvoiceResponse> CreateEntityInvoice(EntityInvoiceRequest entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/CreateEntityRequisition
        /// </summary>
        Task<UpdateResponse<CreateEntityRequisitionDetail>> CreateEntityRequisition(CreateEntityRequisitionRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/CreateEntitySericeRequisition
        /// </summary>
        Task<UpdateResponse<CreateEntityServiceRequisitionDetail>> CreateEntitySericeRequisition(CreateEntitySericeRequisitionRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/DeleteCompanyCertificate
        /// </summary>
        Task<bool> DeleteCompanyCertificate(string cceId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/DeleteCompanyGroupAssociate
        /// </summary>
        Task<bool> DeleteCompanyGroupAssociate(string cgaId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/DeleteCompanyRelation
        /// </summary>
        Task<UpdateResponse<bool>> DeleteCompanyRelation(string identifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/DeleteComparatorExceptionInvoice
        /// </summary>
        Task<UpdateResponse<bool>> DeleteComparatorExceptionInvoice(object incId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/DeleteContactByContactId
        /// </summary>
        Task<bool> DeleteContactByContactId(object companyContactId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/DeleteDeliveryAddress
        /// </summary>
        Task<bool> DeleteDeliveryAddress(string deaId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/DeleteEntityOrderTrackingDetail
        /// </summary>
        Task<UpdateResponse<bool>> DeleteEntityOrderTrackingDetail(DeleteEntityOrderTrackingDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/DeleteEntityTechnicalDocument
        /// </summary>
        Task<bool> DeleteEntityTechnicalDocument(string technicalDocumentId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/DeleteTechnicalDocument
        /// </summary>
        Task<bool> DeleteTechnicalDocument(object docId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/DeleteTechnicalDocumentDetails
        /// </summary>
        Task<UpdateResponse<TechnicalDocument>> DeleteTechnicalDocumentDetails(string documentIdentifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/DisputeEntityComparatorInvoice
        /// </summary>
        Task<UpdateResponse<bool>> DisputeEntityComparatorInvoice(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/EntPurchGetSearchOrderPaged
        /// </summary>
        Task<PagedResponse<List<EntPurchSearchOrderRes>>> EntPurchGetSearchOrderPaged(CorePagedRequest<EntPurchSearchOrderReq> coreRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetApplicableCatalogIds
        /// </summary>
        Task<List<AvailableCatalogResponse>> GetApplicableCatalogIds(AvailableCatalogRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetAssociatedCompanies
        /// </summary>
        Task<List<CompanyAssociate>> GetAssociatedCompanies(string companyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetAttachableRelatedSuppliers
        /// </summary>
        Task<PagedResponse<List<CompanySearchResponse>>> GetAttachableRelatedSuppliers(AttachedSupplierSearchRequest attachCompanySearchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetAuditLogs
        /// </summary>
        Task<List<AuditLogDetail>> GetAuditLogs(GetAuditLogsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetAuthorisePendingOrderByCoy
        /// </summary>
        Task<List<OrderPreview>> GetAuthorisePendingOrderByCoy(GetAuthorisePendingOrderByCoyRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetAuthorisePendingOrderByUserId
        /// </summary>
        Task<List<OrderPreview>> GetAuthorisePendingOrderByUserId(string usrId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetAuxiliaryDetailByEinId
        /// </summary>
        Task<List<Lookup>> GetAuxiliaryDetailByEinId(GetAuxiliaryDetailByEinIdRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetAvailablePortsForCountry
        /// </summary>
        Task<List<CompanyPorts>> GetAvailablePortsForCountry(string portId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetAvailableTOMCategoryForRole
        /// </summary>
        Task<List<PtomcategoryDetailMain>> GetAvailableTOMCategoryForRole(string roleId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetAvailableTOMRoleForCategory
        /// </summary>
        Task<List<PTOMRoleDetail>> GetAvailableTOMRoleForCategory(string categoryId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetAvailableUserForTOMRole
        /// </summary>
        Task<PagedResponse<List<UserDetails>>> GetAvailableUserForTOMRole(CorePagedRequest<GetAvailableUserForTOMRoleRequest> getUnmappedCrewToRoleRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetCatIdsFromComponentIds
        /// </summary>
        Task<List<string>> GetCatIdsFromComponentIds(GetCatIdsFromComponentIdsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetCatalogItemDetail
        /// </summary>
        Task<CatalogueItemDetails> GetCatalogItemDetail(string catalogItemId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetCatalogSuppliersOfferForOrder
        /// </summary>
        Task<List<CatalogSupplierResponse>> GetCatalogSuppliersOfferForOrder(CatalogSupplierRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetCatalogsByCompanyId
        /// </summary>
        Task<List<CatalogueHeaderDetail>> GetCatalogsByCompanyId(string companyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetCatalogueDetailById
        /// </summary>
        Task<CatalogueHeaderDetail> GetCatalogueDetailById(GetCatalogueDetailByIdRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetCatalogueDetailsPaged
        /// </summary>
        Task<PagedResponse<List<CatalogueDetailsResponse>>> GetCatalogueDetailsPaged(CorePagedRequest<CatalogueDetailsRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetCatalogueMappedSuppliers
        /// </summary>
        Task<List<CatalogSupplierDetails>> GetCatalogueMappedSuppliers(GetCatalogueMappedSuppliersRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetCategoryDetailById
        /// </summary>
        Task<CategoryDetail> GetCategoryDetailById(string categoryId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetCategoryList
        /// </summary>
        Task<List<CategoryDetail>> GetCategoryList(CategoryListFilter categoryFilter, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetCategoryRoles
        /// </summary>
        Task<List<TOMRoleDetails>> GetCategoryRoles(string categoryId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetCmpPrimaryCategory
        /// </summary>
        Task<Lookup> GetCmpPrimaryCategory(string companyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetCommoditiesByCompanyId
        /// </summary>
        Task<IEnumerable<Lookup>> GetCommoditiesByCompanyId(GetCommoditiesByCompanyIdRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetCompanyAuditLogs
        /// </summary>
        Task<List<CompanyAuditLog>> GetCompanyAuditLogs(string companyId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetCompanyCertificateForEdit
        /// </summary>
        Task<CompanyCertificateDocumentDetail> GetCompanyCertificateForEdit(string value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetCompanyCertificateList
        /// </summary>
        Task<List<CompanyCertificateDocumentDetail>> GetCompanyCertificateList(string companyId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetCompanyDetailsById
        /// </summary>
        Task<CompanyMain> GetCompanyDetailsById(string companyId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetCompanyDiscountByCmpId
        /// </summary>
        Task<List<CompanyEarlyPaymentDiscountDetail>> GetCompanyDiscountByCmpId(string companyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetCompanyHFMAuxDetails
        /// </summary>
        Task<CompanyHFMAuxDetails> GetCompanyHFMAuxDetails(GetCompanyHFMAuxDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetCompanyPaymentTermsByCompanyId
        /// </summary>
        Task<CompanyPaymentTerms> GetCompanyPaymentTermsByCompanyId(string invoiceSupplierId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetCompanyPorts
        /// </summary>
        Task<List<CompanyPorts>> GetCompanyPorts(string companyId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetCompanyProcurementDetail
        /// </summary>
        Task<CompanyProcurementDetail> GetCompanyProcurementDetail(string companyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetCompanyProcurementStatsById
        /// </summary>
        Task<CompanyProcurementStatisticsResponse> GetCompanyProcurementStatsById(CompanyProcurementStatisticsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetComponentAccountCode
        /// </summary>
        Task<Lookup> GetComponentAccountCode(GetComponentAccountCodeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetComponentsForOrder
        /// </summary>
        Task<PagedResponse<List<ComponentSearchResponse>>> GetComponentsForOrder(CorePagedRequest<ComponentSearchRequest> corePagedrequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetConsumablesCatalogue
        /// </summary>
        Task<PagedResponse<List<Lookup>>> GetConsumablesCatalogue(CorePagedRequest<GetConsumablesCatalogueRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetContactByContactId
        /// </summary>
        Task<CompanyContact> GetContactByContactId(string ccoId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetContactListByCompanyId
        /// </summary>
        Task<List<CompanyContact>> GetContactListByCompanyId(string companyId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetContractSupplierTypes
        /// </summary>
        Task<List<Lookup>> GetContractSupplierTypes(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetContractsByCompanyId
        /// </summary>
        Task<IEnumerable<Lookup>> GetContractsByCompanyId(GetContractsByCompanyIdRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetCreditDaysResponsibleOffices
        /// </summary>
        Task<List<CompanySearchResponse>> GetCreditDaysResponsibleOffices(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetCurrencies
        /// </summary>
        Task<List<CompanyCurrency>> GetCurrencies(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetCurrenciesByCompanyId
        /// </summary>
        Task<List<CompanyCurrency>> GetCurrenciesByCompanyId(string companyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetCurrentOrderDeliveryDetail
        /// </summary>
        Task<OrderDeliveryDetails> GetCurrentOrderDeliveryDetail(GetCurrentOrderDeliveryDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetDefectiveOrdersByCoyPaged
        /// </summary>
        Task<PagedResponse<List<DefectiveOrderDetailsResponse>>> GetDefectiveOrdersByCoyPaged(CorePagedRequest<DefectiveOrderDetailsRequest> corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetDeliveryAddressByDeaId
        /// </summary>
        Task<CompanyDeliveryAddress> GetDeliveryAddressByDeaId(GetDeliveryAddressByDeaIdRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetDeliveryAddressesByCompanyId
        /// </summary>
        Task<List<CompanyDeliveryAddress>> GetDeliveryAddressesByCompanyId(GetDeliveryAddressesByCompanyIdRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetEntCatalogueDetailsPaged
        /// </summary>
        Task<EvraTo.DataServices.Shared.PagedResponse<List<EvraTo.Contracts.Custom.EntityCatalogue.EntCatalogueItemDetails>>> GetEntCatalogueDetailsPaged(CorePagedRequest<EntCatalogueItemRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetEntCategoryDetails
        /// </summary>
        Task<List<EntCategoryDetails>> GetEntCategoryDetails(EntCategoryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetEntCompRecoveryAuxDetailByErdId
        /// </summary>
        Task<List<Lookup>> GetEntCompRecoveryAuxDetailByErdId(GetEntCompRecoveryAuxDetailByErdIdRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetEntInvComparatorDetail
        /// </summary>
        Task<EditEntityComparatorInvoiceDetail> GetEntInvComparatorDetail(string invoiceId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetEntPurchaseOrderByProject
        /// </summary>
        Task<PagedResponse<List<EntProjectPurchaseOrderResponse>>> GetEntPurchaseOrderByProject(CorePagedRequest<EntProjectSalesOrderRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetEntSparePartsPaged
        /// </summary>
        Task<PagedResponse<List<EntSparePartResponse>>> GetEntSparePartsPaged(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetEntSupDetailsForQuoteAuth
        /// </summary>
        Task<EntSupDetailsForQuoteAuthorization> GetEntSupDetailsForQuoteAuth(GetEntSupDetailsForQuoteAuthRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetEntityAuxiliaryDetailByEolId
        /// </summary>
        Task<List<Lookup>> GetEntityAuxiliaryDetailByEolId(GetEntityAuxiliaryDetailByEolIdRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetEntityAuxiliaryDetailByIedId
        /// </summary>
        Task<List<Lookup>> GetEntityAuxiliaryDetailByIedId(GetEntityAuxiliaryDetailByIedIdRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetEntityCatalogueMappedSuppliers
        /// </summary>
        Task<List<EntCatalogueSupplierDetails>> GetEntityCatalogueMappedSuppliers(string echId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetEntityCategoryHierarchyByEppId
        /// </summary>
        Task<List<EntityCategoryHierarchyResponse>> GetEntityCategoryHierarchyByEppId(GetEntityCategoryHierarchyByEppIdRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetEntityComponentTree
        /// </summary>
        Task<List<EntityComponentTreeResponse>> GetEntityComponentTree(EntityComponentTreeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetEntityOrderDetailsToCreateInvoice
        /// </summary>
        Task<CreateEntityInvoiceOrderDetails> GetEntityOrderDetailsToCreateInvoice(GetEntityOrderDetailsToCreateInvoiceRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetEntityOrderHeaderDetail
        /// </summary>
        Task<EntityOrderHeaderDetail> GetEntityOrderHeaderDetail(GetEntityOrderHeaderDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetEntityOrderNoteTypes
        /// </summary>
        Task<List<Lookup>> GetEntityOrderNoteTypes(GetEntityOrderNoteTypesRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetEntityOrderNotes
        /// </summary>
        Task<EntityOrderHeaderDetail> GetEntityOrderNotes(GetEntityOrderNotesRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetEntityPOInvoiceDetailLines
        /// </summary>
        Task<List<EntityPOInvoiceOrderLineDetail>> GetEntityPOInvoiceDetailLines(GetEntityPOInvoiceDetailLinesRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetEntityPurchaseOrderStages
        /// </summary>
        Task<List<EntityPurchaseOrderStageDetail>> GetEntityPurchaseOrderStages(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetEntityPurchaseOrderStatuses
        /// </summary>
        Task<List<EntityPurchaseOrderStatusDetail>> GetEntityPurchaseOrderStatuses(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetEntityServicesByCoyPaged
        /// </summary>
        Task<PagedResponse<List<EntityPartSearchResponse>>> GetEntityServicesByCoyPaged(CorePagedRequest<GetEntityServicesByCoyRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetEntitySparePartDetail
        /// </summary>
        Task<EntitySparePartDetail> GetEntitySparePartDetail(string selectedPartId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetEntityUnmatchedDetailForEdit
        /// </summary>
        Task<EditEntityComparatorInvoiceDetail> GetEntityUnmatchedDetailForEdit(string invoiceId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetExceptionInvoiceDetailPaged
        /// </summary>
        Task<PagedResponse<List<ExceptionInvoiceResponse>>> GetExceptionInvoiceDetailPaged(object corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetExpectedOrderCount
        /// </summary>
        Task<int> GetExpectedOrderCount(GetExpectedOrderCountRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetExpectedOrders
        /// </summary>
        Task<List<ExpectedOrderDetail>> GetExpectedOrders(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetExpectedOrdersByPosition
        /// </summary>
        Task<List<ExpectedOrderDetail>> GetExpectedOrdersByPosition(string posId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetFilesExportedImported
        /// </summary>
        Task<List<FilesExportedImportedResponse>> GetFilesExportedImported(bool includeDate, bool includeRFQSent, bool includeFreightSent, bool includeQuotesReceived, bool includeFreightReceived, DateTime date, string filename, string coy_id, string orderno, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetFreightOrderCargoInfoDetails
        /// </summary>
        Task<List<FreightOrderCargoEntityDetails>> GetFreightOrderCargoInfoDetails(GetFreightOrderCargoDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetGoodReceipt
        /// </summary>
        Task<GoodReceiptHeaderDetail> GetGoodReceipt(GoodReceiptDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetGoodReceiptAttachments
        /// </summary>
        Task<List<TechnicalDocument>> GetGoodReceiptAttachments(GetGoodReceiptAttachmentsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetIHMProviders
        /// </summary>
        Task<List<Lookup>> GetIHMProviders(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetInvoiceDetailsByEicId
        /// </summary>
        Task<List<EntityPOInvoiceOrderLineDetail>> GetInvoiceDetailsByEicId(string eicId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetLandingEntityComparatorInvoiceList
        /// </summary>
        Task<PagedResponse<List<EntityComparatorInvoiceSearchResponse>>> GetLandingEntityComparatorInvoiceList(object coreRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetLastFreightFileExported
        /// </summary>
        Task<LastFileResponse> GetLastFreightFileExported(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetLastFreightFileImported
        /// </summary>
        Task<LastFileResponse> GetLastFreightFileImported(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetLastMTMLFileExported
        /// </summary>
        Task<LastFileResponse> GetLastMTMLFileExported(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetLastMTMLFileImported
        /// </summary>
        Task<LastFileResponse> GetLastMTMLFileImported(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetLastShipServFileExported
        /// </summary>
        Task<LastFileResponse> GetLastShipServFileExported(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetLastShipServFileImported
        /// </summary>
        Task<LastFileResponse> GetLastShipServFileImported(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetLinkedDefectsByOrderId
        /// </summary>
        Task<List<LinkedDefectDetailsResponse>> GetLinkedDefectsByOrderId(GetLinkedDefectsByOrderIdRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetLinkedOrderLinesDetail
        /// </summary>
        Task<List<LinkedOrderDetailResponse>> GetLinkedOrderLinesDetail(LinkedModuleDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetLinkedOrders
        /// </summary>
        Task<List<LinkedOrderRequisitionDetail>> GetLinkedOrders(LinkedModuleDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetMakerDetailById
        /// </summary>
        Task<PpmMakerDetails> GetMakerDetailById(string makerId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetMappedCatalogueDetail
        /// </summary>
        Task<MappedCatalogueItemDetail> GetMappedCatalogueDetail(GetMappedCatalogueDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetMappedComponentForService
        /// </summary>
        Task<List<SearchJobMapComponentResponse>> GetMappedComponentForService(string vesselInventoryId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetMappedSystemAreaList
        /// </summary>
        Task<List<PTOMMappedVesselComponent>> GetMappedSystemAreaList(GetMappedSystemAreaListRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetMappedTOMCategoryForRole
        /// </summary>
        Task<List<PtomcategoryDetailMain>> GetMappedTOMCategoryForRole(string roleId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetMappedTOMRoleForCategory
        /// </summary>
        Task<List<PTOMRoleDetail>> GetMappedTOMRoleForCategory(string categoryId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetMappedUserForTOMRole
        /// </summary>
        Task<PagedResponse<List<UserDetails>>> GetMappedUserForTOMRole(CorePagedRequest<GetMappedUserForTOMRoleRequest> corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetMemoDetailById
        /// </summary>
        Task<OrderNoteDetails> GetMemoDetailById(object morId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetMemoNoteTypeList
        /// </summary>
        Task<List<OrderNoteTypeDetails>> GetMemoNoteTypeList(bool isReplied, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetMemoRecipientDetails
        /// </summary>
        Task<MemoRecipientDetail> GetMemoRecipientDetails(GetMemoRecipientDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetOfficeDetailByOrder
        /// </summary>
        Task<EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails> GetOfficeDetailByOrder(GetOfficeDetailByOrderRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetOrderAccountCodeDescription
        /// </summary>
        Task<string> GetOrderAccountCodeDescription(GetOrderAccountCodeDescriptionRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetOrderAuthLimitDetail
        /// </summary>
        Task<OrderAuthorisationLimitDetail> GetOrderAuthLimitDetail(GetOrderAuthLimitDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetOrderAuthorisers
        /// </summary>
        Task<List<AuthoriserDetail>> GetOrderAuthorisers(GetOrderAuthorisersRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetOrderDeliveryHistory
        /// </summary>
        Task<List<OrderDeliveryDetails>> GetOrderDeliveryHistory(GetOrderDeliveryHistoryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetOrderDetailsToCreateInvoice
        /// </summary>
        Task<CreateInvoiceOrderDetails> GetOrderDetailsToCreateInvoice(GetOrderDetailsToCreateInvoiceRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetOrderFreightHeader
        /// </summary>
        Task<OrderFreightHeaderEntityDetails> GetOrderFreightHeader(GetOrderFreightHeaderRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetOrderInvoiceDeliveryDetail
        /// </summary>
        Task<OrderInvoiceDeliveryDetail> GetOrderInvoiceDeliveryDetail(GetOrderInvoiceDeliveryDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetOrderLineAttachmentList
        /// </summary>
        Task<List<OrderlineAttachmentDetail>> GetOrderLineAttachmentList(GetOrderLineAttachmentListRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetOrderLineAttachments
        /// </summary>
        Task<List<OrderlineAttachmentDetail>> GetOrderLineAttachments(OrderlineAttachmentRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetOrderLineDetail
        /// </summary>
        Task<List<ODSGasSupplytoShipDetail>> GetOrderLineDetail(ODSSupplyPartItemRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetOrderLineDetailsForPOInvoice
        /// </summary>
        Task<List<EntityPOInvoiceOrderLineDetail>> GetOrderLineDetailsForPOInvoice(GetOrderLineDetailsForPOInvoiceRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetOrderLineHistory
        /// </summary>
        Task<List<OrderLineHistory>> GetOrderLineHistory(GetOrderLineHistoryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetOrderLineHistoryByInvId
        /// </summary>
        Task<List<OrderLineHistoryResponse>> GetOrderLineHistoryByInvId(OrderLineHistoryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetOrderLineList
        /// </summary>
        Task<PagedResponse<List<OrderLineDetail>>> GetOrderLineList(CorePagedRequest<GetOrderLineListRequest> corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetOrderLineSerialNoAttachments
        /// </summary>
        Task<List<OrderlineAttachmentDetail>> GetOrderLineSerialNoAttachments(OrderlineAttachmentRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetOrderLineSerialNumberDetail
        /// </summary>
        Task<List<OrderLineSerialNumberDetailResponse>> GetOrderLineSerialNumberDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetOrderMemoDetail
        /// </summary>
        Task<List<OrderMemoDetail>> GetOrderMemoDetail(GetOrderMemoDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetOrderMemoDetailById
        /// </summary>
        Task<OrderMemoDetail> GetOrderMemoDetailById(object morId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetOrderMemos
        /// </summary>
        Task<List<OrderNoteDetails>> GetOrderMemos(GetOrderMemoDetailRequest orderMemorequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetOrderReceiptFeedback
        /// </summary>
        Task<List<GoodReceiptsFeedback>> GetOrderReceiptFeedback(string orderId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetOrderReceiptFeedbackRating
        /// </summary>
        Task<List<GoodReceiptsFeedback>> GetOrderReceiptFeedbackRating(GetOrderReceiptFeedbackRatingRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetOrderTrackerDetail
        /// </summary>
        Task<OrderTrackerDetail> GetOrderTrackerDetail(GetOrderTrackerDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetOrderlineAuditLogs
        /// </summary>
        Task<List<OrderlineAuditLogResponse>> GetOrderlineAuditLogs(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetOrdersByAccountingCompanyIdAndOrderNumber
        /// </summary>
        Task<OrderPreview> GetOrdersByAccountingCompanyIdAndOrderNumber(GetOrdersByAccountingCompanyIdAndOrderNumberRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetOrdersByVesselWarehouse
        /// </summary>
        Task<List<WarehouseOrderDetails>> GetOrdersByVesselWarehouse(GetOrdersByVesselWarehouseRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetOutstandingPurchaseOrders
        /// </summary>
        Task<List<PurchaseOrderSearchResponse>> GetOutstandingPurchaseOrders(string vesselPartId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetPOSummaryDeliveryDetail
        /// </summary>
        Task<PurchaseOrderSummaryDeliveryDetail> GetPOSummaryDeliveryDetail(GetPOSummaryDeliveryDetail getPOSummaryDeliveryDetail, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetPTOMPartListById
        /// </summary>
        Task<List<PTOMPartDetails>> GetPTOMPartListById(List<string> inventoryIdList, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetPTOMSystemAreaListForLookup
        /// </summary>
        Task<List<Lookup>> GetPTOMSystemAreaListForLookup(GetPTOMSystemAreaListForLookupRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetPendingCertOrderLine
        /// </summary>
        Task<PagedResponse<List<PendingCertificateOrderLine>>> GetPendingCertOrderLine(CorePagedRequest<GetPendingCertOrderLineRequest> corePageRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetPendingCertOrderLineCount
        /// </summary>
        Task<int> GetPendingCertOrderLineCount(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetPendingCertServiceOrderLine
        /// </summary>
        Task<PagedResponse<List<PendingCertificateOrderLine>>> GetPendingCertServiceOrderLine(CorePagedRequest<GetPendingCertServiceOrderLineRequest> corePageRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetPendingCertServicesForUserMenuItem
        /// </summary>
        Task<PagedResponse<List<PendingCertificateOrderLine>>> GetPendingCertServicesForUserMenuItem(CorePagedRequest<UserMenuItem> pagedRequestParameter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetPendingCertSparesForUserMenuItem
        /// </summary>
        Task<PagedResponse<List<PendingCertificateOrderLine>>> GetPendingCertSparesForUserMenuItem(CorePagedRequest<UserMenuItem> pagedRequestParameter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetPendingFreightOrderCount
        /// </summary>
        Task<int> GetPendingFreightOrderCount(GetPendingFreightOrderCountRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetPendingFreightOrderDetail
        /// </summary>
        Task<List<FreightOrderDetail>> GetPendingFreightOrderDetail(GetPendingFreightOrderDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetPendingOrdersByInventoryId
        /// </summary>
        Task<List<PendingOrderDetailResponse>> GetPendingOrdersByInventoryId(PendingOrderDetailRequest pendingOrderRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetPendingOrdersUsingCoyAndEpiId
        /// </summary>
        Task<List<PendingEntityOrderSpareDetail>> GetPendingOrdersUsingCoyAndEpiId(GetPendingOrdersUsingCoyAndEpiIdRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetPickUpFromDetailsByOrder
        /// </summary>
        Task<OrderPickUpFromDetails> GetPickUpFromDetailsByOrder(GetPickUpFromDetailsByOrderRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetPurchAttributeByLookupCode
        /// </summary>
        Task<List<PurchasingAttributeLookupCodeDetail>> GetPurchAttributeByLookupCode(GetPurchAttributeByLookupCodeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetPurchaseOrderDetails
        /// </summary>
        Task<PurchOrderDetails> GetPurchaseOrderDetails(PurchOrderDetails req, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetPurchaseOrderNotes
        /// </summary>
        Task<string> GetPurchaseOrderNotes(GetPurchaseOrderNotesRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetReceiptFeedbackType
        /// </summary>
        Task<List<ReceiptFeedbackType>> GetReceiptFeedbackType(GetReceiptFeedbackTypeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetRelatedCompanies
        /// </summary>
        Task<RelatedCompanyResponse> GetRelatedCompanies(string selectedCompanyId, CancellationToken cancellationToken = default);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetRoleNameForEntityOrderAuthorization
        /// </summary>
        Task<List<Lookup>> GetRoleNameForEntityOrderAuthorization(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetSalesLinkedPODetails
        /// </summary>
        Task<List<SalesLinkedPODetails>> GetSalesLinkedPODetails(object accountingCompanyId, object orderNumber, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetServiceDateForComponent
        /// </summary>
        Task<List<SearchJobMapComponentResponse>> GetServiceDateForComponent(GetServiceDateForComponentRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetServiceDetailByCoyIdOrderNo
        /// </summary>
        Task<VesselServiceRequest> GetServiceDetailByCoyIdOrderNo(GetServiceDetailByCoyIdOrderNoRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetServiceHeaderDetailByVivId
        /// </summary>
        Task<VesselServiceRequest> GetServiceHeaderDetailByVivId(GetServiceHeaderDetailByVivIdRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetSparePartDetails
        /// </summary>
        Task<List<SparePartDetails>> GetSparePartDetails(GetEntityInventoryLocationsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetSparePartTypeByOrdTypes
        /// </summary>
        Task<List<SparePartType>> GetSparePartTypeByOrdTypes(SparePartType request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetSparePartTypes
        /// </summary>
        Task<List<SparePartType>> GetSparePartTypes(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetSummaryPoDetails
        /// </summary>
        Task<SummaryPurchaseOrderDetails> GetSummaryPoDetails(GetSummaryPoDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetSummaryPoFreightCargo
        /// </summary>
        Task<SummaryPurchaseOrderFreightCargo> GetSummaryPoFreightCargo(GetSummaryPoFreightCargoRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetSummaryPoFreightDetails
        /// </summary>
        Task<SummaryPurchaseOrderFreightCargo> GetSummaryPoFreightDetails(GetSummaryPoFreightDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetSummaryPoSupplier
        /// </summary>
        Task<SummaryPurchaseOrderSupplier> GetSummaryPoSupplier(GetSummaryPoSuppliersRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetSupplierAssessmentDetail
        /// </summary>
        Task<SupplierAssessmentDetails> GetSupplierAssessmentDetail(string cmpId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetSupplierCategory
        /// </summary>
        Task<List<Lookup>> GetSupplierCategory(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetSupplierCommodityTypes
        /// </summary>
        Task<List<Lookup>> GetSupplierCommodityTypes(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetSupplierDetailById
        /// </summary>
        Task<CompanyInfoDetail> GetSupplierDetailById(CompanyInfoDetail request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetSupplierListByPurchaseOrder
        /// </summary>
        Task<List<SupplierOrderDetail>> GetSupplierListByPurchaseOrder(SupplierPurchaseOrderRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetSupplierOrderLineDetail
        /// </summary>
        Task<PagedResponse<List<EntitySupplierOrderLineQuoteDetail>>> GetSupplierOrderLineDetail(CorePagedRequest<string> corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetSupplierOrderLineList
        /// </summary>
        Task<PagedResponse<List<SupplierOrderLineQuoteDetail>>> GetSupplierOrderLineList(CorePagedRequest<GetSupplierOrderLineListRequest> corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetSupplierOrderNotes
        /// </summary>
        Task<string> GetSupplierOrderNotes(GetSupplierOrderNotesRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetSupplierOrderlineQuotes
        /// </summary>
        Task<PagedResponse<List<SupplierOrderLineQuoteDetail>>> GetSupplierOrderlineQuotes(CorePagedRequest<GetSupplierOrderlineQuotesRequest> corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetSupplierRatingBreakdown
        /// </summary>
        Task<SupplierRatingBreakdown> GetSupplierRatingBreakdown(string cmpId, CancellationToken cancellationToken = default);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetSupplierVesselDeliveryFeedbackPaged
        /// </summary>
        Task<PagedResponse<List<VesselDeliveryFeedbackDetailResponse>>> GetSupplierVesselDeliveryFeedbackPaged(CorePagedRequest<VesselDeliveryFeedbackDetailRequest> corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetSystemAreaListForTree
        /// </summary>
        Task<List<PTOMPPMVesselComponentMappingDetail>> GetSystemAreaListForTree(GetSystemAreaListForTreeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetTOMCategoryList
        /// </summary>
        Task<List<PtomcategoryDetailMain>> GetTOMCategoryList(CategoryListFilter filter, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetTOMRoleDetailById
        /// </summary>
        Task<PTOMRoleDetail> GetTOMRoleDetailById(string roleId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetTOMRoleList
        /// </summary>
        Task<List<PTOMRoleDetail>> GetTOMRoleList(GetTOMRoleListRequest req, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetTOMTypeDetailById
        /// </summary>
        Task<PTOMTypeDetail> GetTOMTypeDetailById(string parameter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetTOMTypeList
        /// </summary>
        Task<List<PTOMTypeDetail>> GetTOMTypeList(GetTOMTypeListRequest req, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetTaxCodesByCoyId
        /// </summary>
        Task<List<Lookup>> GetTaxCodesByCoyId(GetTaxCodesByCoyIdRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetTechnicalDocumentsByCompanyAndOrder
        /// </summary>
        Task<List<TechnicalDocumentEntityDetail>> GetTechnicalDocumentsByCompanyAndOrder(TechnicalDocumentEntityDetail filter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetTechnicalDocumentsByPurchOrder
        /// </summary>
        Task<List<TechnicalDocument>> GetTechnicalDocumentsByPurchOrder(GetTechnicalDocumentsByPurchOrderRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetTrackedOrderByCoy
        /// </summary>
        Task<List<TrackedOrderDetailsResponse>> GetTrackedOrderByCoy(TrackedOrderByCoyRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetTransportModes
        /// </summary>
        Task<List<Lookup>> GetTransportModes(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetUserEmailForEntityOrderAuthorization
        /// </summary>
        Task<List<Lookup>> GetUserEmailForEntityOrderAuthorization(EntityOrderAuthorizationDetail authorizationDetail, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetVesselAccountCompanyInfo
        /// </summary>
        Task<AccountCompanyInfo> GetVesselAccountCompanyInfo(string vesselId, CancellationToken cancellationToken = default);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetVesselInventoryLocation
        /// </summary>
        Task<List<InventoryLocation>> GetVesselInventoryLocation(GetVesselInventoryLocationRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetVesselOrderLineDetail
        /// </summary>
        Task<List<OrderLineDetail>> GetVesselOrderLineDetail(GetVesselOrderLineDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetVesselOrderLineDetailForOrders
        /// </summary>
        Task<PagedResponse<List<OrdersOrderLineDetail>>> GetVesselOrderLineDetailForOrders(CorePagedRequest<List<VesselOrderLineDetailRequest>> requestConverter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetVesselOrderStatusStats
        /// </summary>
        Task<List<VesselOrderStatusStats>> GetVesselOrderStatusStats(GetVesselOrderStatusStatsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetVesselPartDetail
        /// </summary>
        Task<PartDetail> GetVesselPartDetail(GetVesselPartDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetVesselRequisitionForCopy
        /// </summary>
        Task<CreateRequisitionRequest> GetVesselRequisitionForCopy(GetVesselRequisitionForCopyRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetVesselRequisitionForEdit
        /// </summary>
        Task<CreateRequisitionRequest> GetVesselRequisitionForEdit(GetVesselRequisitionForEditRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetWarehousesByVessel
        /// </summary>
        Task<List<WarehouseDetails>> GetWarehousesByVessel(GetWarehousesByVesselRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/InitiateFlightItineraryEmail
        /// </summary>
        Task<string> InitiateFlightItineraryEmail(EvraTo.Framework.Common.Model.FlightItineraryEmailParameters parameters, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/InsertChildCompanies
        /// </summary>
        Task<string> InsertChildCompanies(InsertChildCompaniesRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/InsertParentCompany
        /// </summary>
        Task<string> InsertParentCompany(InsertParentCompanyRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/MapCatalogueItemAndInventory
        /// </summary>
        Task<UpdateResponse<List<ValidateCatalogueResponse>>> MapCatalogueItemAndInventory(MapCatalogueItemAndInventoryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/MapEntPurchaseSpareComponent
        /// </summary>
        Task<UpdateResponse<MapEntSpareComponent>> MapEntPurchaseSpareComponent(object req, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/MapTOMCategoryListToRole
        /// </summary>
        Task<bool> MapTOMCategoryListToRole(MapTOMCategoryListToRoleRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/MapTOMRoleListToCategory
        /// </summary>
        Task<bool> MapTOMRoleListToCategory(MapTOMRoleListToCategoryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/MapUserListToTOMRole
        /// </summary>
        Task<bool> MapUserListToTOMRole(MapUserListToTOMRoleRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/ProcessIHMExtractExcelExport
        /// </summary>
        Task<string> ProcessIHMExtractExcelExport(ProcessIHMExtractExcelExportRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/ReceiveCertForServiceOrders
        /// </summary>
        Task<UpdateResponse<List<PendingCertificateServiceOrder>>> ReceiveCertForServiceOrders(ReceiveCertForServiceOrdersRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/ReceiveCertificateForOrderLine
        /// </summary>
        Task<UpdateResponse<CertificateReceivedRequest>> ReceiveCertificateForOrderLine(ReceiveCertificateForOrderLineRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/RemoveOrderLineItems
        /// </summary>
        Task<UpdateResponse<List<OrderLineDetail>>> RemoveOrderLineItems(RemoveOrderLineItemsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/RequestAdditionalInfo
        /// </summary>
        Task<UpdateResponse<bool>> RequestAdditionalInfo(RequestAdditionalInfoRequest req, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveCategoryDetail
        /// </summary>
        Task<string> SaveCategoryDetail(PtomcategoryDetailMain request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveChaseSetting
        /// </summary>
        Task<UpdateResponse<ChaseSetting>> SaveChaseSetting(ChaseSetting entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveCompanyCertificate
        /// </summary>
        Task<UpdateResponse<CompanyCertificateDocumentDetail>> SaveCompanyCertificate(SaveCompanyCertificateRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveCompanyCommodities
        /// </summary>
        Task<bool> SaveCompanyCommodities(SaveCompanyCommoditiesRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveCompanyCompliance
        /// </summary>
        Task<UpdateResponse<List<CompanyComplianceDetail>>> SaveCompanyCompliance(SaveCompanyComplianceRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveCompanyContact
        /// </summary>
        Task<bool> SaveCompanyContact(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveCompanyContracts
        /// </summary>
        Task<bool> SaveCompanyContracts(SaveCompanyContractsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveCompanyCurrency
        /// </summary>
        Task<bool> SaveCompanyCurrency(SaveCompanyCurrencyRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveCompanyDetails
        /// </summary>
        Task<UpdateResponse<CompanyMain>> SaveCompanyDetails(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveCompanyDiscount
        /// </summary>
        Task<UpdateResponse<List<CompanyEarlyPaymentDiscountDetail>>> SaveCompanyDiscount(SaveCompanyDiscountRequest req, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveCompanyPorts
        /// </summary>
        Task<bool> SaveCompanyPorts(SaveCompanyPortsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveCompanyProcurementDetail
        /// </summary>
        Task<object> SaveCompanyProcurementDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveDeliveryAddress
        /// </summary>
        Task<bool> SaveDeliveryAddress(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveDocumentAuditLogForEntityComparator
        /// </summary>
        Task<bool> SaveDocumentAuditLogForEntityComparator(EntityPODocumentLogRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveEntSparePartDetail
        /// </summary>
        Task<UpdateResponse<ENTInventorySparepartDetails>> SaveEntSparePartDetail(SaveEntSparePartDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveEntityMemoOrderNote
        /// </summary>
        Task<UpdateResponse<EntityOrderNoteResponse>> SaveEntityMemoOrderNote(SaveEntityMemoOrderNoteRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveEntityOrderHeaderDetail
        /// </summary>
        Task<UpdateResponse<EntityOrderHeaderDetail>> SaveEntityOrderHeaderDetail(SaveEntityOrderHeaderDetailRequest req, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveEntityOrderTrackingDetail
        /// </summary>
        Task<object> SaveEntityOrderTrackingDetail(SaveOrderTrackingRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveEntityService
        /// </summary>
        Task<UpdateResponse<EntityServiceRequest>> SaveEntityService(SaveEntityServiceRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveEntitySparePartDetail
        /// </summary>
        Task<UpdateResponse<EntityInventory>> SaveEntitySparePartDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveEntityTechnicalDocument
        /// </summary>
        Task<UpdateResponse<EntityTechnicalDocument>> SaveEntityTechnicalDocument(SaveEntityTechnicalDocumentRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveFreightOrderTransportDetails
        /// </summary>
        Task<UpdateResponse<OrderFreightEntityDetails>> SaveFreightOrderTransportDetails(OrderFreightEntityDetails entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveInvoiceAddress
        /// </summary>
        Task<UpdateResponse<InvoiceAddressDetail>> SaveInvoiceAddress(SaveInvoiceAddressRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveMemoOrderNote
        /// </summary>
        Task<bool> SaveMemoOrderNote(OrderNoteDetails memo, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveOrderHeaderDetail
        /// </summary>
        Task<UpdateResponse<bool>> SaveOrderHeaderDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveOrderMemoDetail
        /// </summary>
        Task<UpdateResponse<OrderMemoDetail>> SaveOrderMemoDetail(SaveOrderMemoDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SavePTOMPartTypeAndCategory
        /// </summary>
        Task<bool> SavePTOMPartTypeAndCategory(List<PTOMVesselInventoryEquipmentMain> parts, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveReceiptOfOrder
        /// </summary>
        Task<UpdateResponse<GoodReceipt>> SaveReceiptOfOrder(GoodReceiptRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveSystemAreaTypeAndCategory
        /// </summary>
        Task<bool> SaveSystemAreaTypeAndCategory(SaveSystemAreaTypeAndCategoryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveTOMRoleDetail
        /// </summary>
        Task<string> SaveTOMRoleDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveTOMTypeDetail
        /// </summary>
        Task<string> SaveTOMTypeDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveTechnicalDocument
        /// </summary>
        Task<UpdateResponse<TechnicalDocumentEntityDetail>> SaveTechnicalDocument(TechnicalDocumentEntityDetail request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveTechnicalDocumentDetails
        /// </summary>
        Task<UpdateResponse<TechnicalDocument>> SaveTechnicalDocumentDetails(SaveTechnicalDocumentDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SearchEntityComponentPaged
        /// </summary>
        Task<PagedResponse<List<EntityComponentSearchResponse>>> SearchEntityComponentPaged(CorePagedRequest<EntityComponentSearchRequest> corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SearchEntityPurchaseOrderPaged
        /// </summary>
        Task<PagedResponse<List<EntityOrderSearchResponse>>> SearchEntityPurchaseOrderPaged(CorePagedRequest<EntityOrderSearchRequest> ssp, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SearchEntitySparePartDetail
        /// </summary>
        Task<PagedResponse<List<EntityInventoryResponse>>> SearchEntitySparePartDetail(CorePagedRequest<EntityInventoryRequest> temp, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SearchPTOMPartList
        /// </summary>
        Task<PagedResponse<List<PTOMPartDetails>>> SearchPTOMPartList(CorePagedRequest<PTOMPartFilter> requestObject, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SearchProjectsByDescription
        /// </summary>
        Task<List<Lookup>> SearchProjectsByDescription(SearchProjectsByDescriptionRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SearchPurchaseOrdersPaged
        /// </summary>
        Task<PagedResponse<List<PurchaseOrderSearchResponse>>> SearchPurchaseOrdersPaged(CorePagedRequest<PurchaseOrderSearchRequest> corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/UpdateDeliverySummary
        /// </summary>
        Task<bool> UpdateDeliverySummary(UpdateDeliveryDetailsRequest entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/UpdateEntInvComparatorDetail
        /// </summary>
        Task<bool> UpdateEntInvComparatorDetail(EntityInvoiceRequest invoiceRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/UpdateEntInvUnmatchedInvoice
        /// </summary>
        Task<EntityInvoiceResponse> UpdateEntInvUnmatchedInvoice(EntityInvoiceRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/UpdateEntityDeliverySummary
        /// </summary>
        Task<bool> UpdateEntityDeliverySummary(EntityUpdateDeliveryDetailsRequest entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/UpdateOrderLinesDetail
        /// </summary>
        Task<UpdateResponse<List<OrderLineDetail>>> UpdateOrderLinesDetail(UpdateOrderLinesDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/UpsertCompanyAssociate
        /// </summary>
        Task<UpdateResponse<CompanyAssociate>> UpsertCompanyAssociate(UpsertCompanyAssociateRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/ValidateCatalogue
        /// </summary>
        Task<PagedResponse<List<ValidateCatalogueResponse>>> ValidateCatalogue(CorePagedRequest<ValidateCatalogueRequest> request, CancellationToken cancellationToken);
    }
}
