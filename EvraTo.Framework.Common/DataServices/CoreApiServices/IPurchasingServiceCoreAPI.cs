using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.ProcurementTOM;
using EvraTo.DataServices.Shared.Contracts.Purchasing;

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
        Task<string> AddEditPOTextDetails(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/AddEditRequisitionDetail
        /// </summary>
        Task<UpdateResponse<CreateRequisitionRequest>> AddEditRequisitionDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/AuthoriseRequisition
        /// </summary>
        Task<UpdateResponse<bool>> AuthoriseRequisition(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/CancelPLOrder
        /// </summary>
        Task<UpdateResponse<bool>> CancelPLOrder(object request, CancellationToken cancellationToken);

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
        Task<object> CheckCatalogueNameExists(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/CheckCmpGroupAssociateExists
        /// </summary>
        Task<bool> CheckCmpGroupAssociateExists(object companyAssociateRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/CheckEntityCatalogueNameExists
        /// </summary>
        Task<object> CheckEntityCatalogueNameExists(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/CheckEntityInventoryPartExist
        /// </summary>
        Task<bool> CheckEntityInventoryPartExist(object part, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/CheckMarketPlaceForOrder
        /// </summary>
        Task<bool> CheckMarketPlaceForOrder(PurchaseOrderIdentifier purchaseOrderIdentifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/CheckOrderAuthorisationPending
        /// </summary>
        Task<PendingOrderAuthorisationDetail> CheckOrderAuthorisationPending(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/CheckOrderCertificatesReceived
        /// </summary>
        Task<bool> CheckOrderCertificatesReceived(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/CheckOrderLinesExist
        /// </summary>
        Task<bool> CheckOrderLinesExist(object request, CancellationToken cancellationToken);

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
        Task<object> CheckProcurementB2BUserExists(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/CheckServiceOrderLinesExist
        /// </summary>
        Task<bool> CheckServiceOrderLinesExist(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/CheckSupplierExistsForCatalogue
        /// </summary>
        Task<object> CheckSupplierExistsForCatalogue(object checkSupplierExistsForCatalogRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/CheckSupplierExistsForEntCatalog
        /// </summary>
        Task<object> CheckSupplierExistsForEntCatalog(object checkSupplierRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/CloseEntityOrder
        /// </summary>
        Task<object> CloseEntityOrder(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/CloseOrder
        /// </summary>
        Task<object> CloseOrder(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/CreateEntityInvoice
        /// </summary>
        Task<object> CreateEntityInvoice(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/CreateEntityRequisition
        /// </summary>
        Task<object> CreateEntityRequisition(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/CreateEntitySericeRequisition
        /// </summary>
        Task<object> CreateEntitySericeRequisition(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/DeleteCompanyCertificate
        /// </summary>
        Task<bool> DeleteCompanyCertificate(object cceId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/DeleteCompanyGroupAssociate
        /// </summary>
        Task<bool> DeleteCompanyGroupAssociate(object cgaId, CancellationToken cancellationToken);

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
        Task<bool> DeleteDeliveryAddress(object deaId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/DeleteEntityOrderTrackingDetail
        /// </summary>
        Task<UpdateResponse<bool>> DeleteEntityOrderTrackingDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/DeleteEntityTechnicalDocument
        /// </summary>
        Task<bool> DeleteEntityTechnicalDocument(object technicalDocumentId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/DeleteTechnicalDocument
        /// </summary>
        Task<bool> DeleteTechnicalDocument(object docId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/DeleteTechnicalDocumentDetails
        /// </summary>
        Task<UpdateResponse<bool>> DeleteTechnicalDocumentDetails(object documentIdentifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/DisputeEntityComparatorInvoice
        /// </summary>
        Task<UpdateResponse<Boolean>> DisputeEntityComparatorInvoice(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/EntPurchGetSearchOrderPaged
        /// </summary>
        Task<object> EntPurchGetSearchOrderPaged(object coreRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetApplicableCatalogIds
        /// </summary>
        Task<object> GetApplicableCatalogIds(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetAssociatedCompanies
        /// </summary>
        Task<object> GetAssociatedCompanies(string companyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetAttachableRelatedSuppliers
        /// </summary>
        Task<object> GetAttachableRelatedSuppliers(object attachCompanySearchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetAuditLogs
        /// </summary>
        Task<List<AuditLogDetail>> GetAuditLogs(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetAuthorisePendingOrderByCoy
        /// </summary>
        Task<object> GetAuthorisePendingOrderByCoy(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetAuthorisePendingOrderByUserId
        /// </summary>
        Task<object> GetAuthorisePendingOrderByUserId(string usrId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetAuxiliaryDetailByEinId
        /// </summary>
        Task<object> GetAuxiliaryDetailByEinId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetAvailablePortsForCountry
        /// </summary>
        Task<object> GetAvailablePortsForCountry(string portId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetAvailableTOMCategoryForRole
        /// </summary>
        Task<object> GetAvailableTOMCategoryForRole(string roleId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetAvailableTOMRoleForCategory
        /// </summary>
        Task<object> GetAvailableTOMRoleForCategory(string categoryId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetAvailableUserForTOMRole
        /// </summary>
        Task<PagedResponse<List<UserDetails>>> GetAvailableUserForTOMRole(object getUnmappedCrewToRoleRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetCatIdsFromComponentIds
        /// </summary>
        Task<List<string>> GetCatIdsFromComponentIds(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetCatalogItemDetail
        /// </summary>
        Task<object> GetCatalogItemDetail(String catalogItemId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetCatalogSuppliersOfferForOrder
        /// </summary>
        Task<object> GetCatalogSuppliersOfferForOrder(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetCatalogsByCompanyId
        /// </summary>
        Task<object> GetCatalogsByCompanyId(object companyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetCatalogueDetailById
        /// </summary>
        Task<object> GetCatalogueDetailById(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetCatalogueDetailsPaged
        /// </summary>
        Task<object> GetCatalogueDetailsPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetCatalogueMappedSuppliers
        /// </summary>
        Task<object> GetCatalogueMappedSuppliers(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetCategoryDetailById
        /// </summary>
        Task<object> GetCategoryDetailById(string categoryId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetCategoryList
        /// </summary>
        Task<object> GetCategoryList(object categoryFilter, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetCategoryRoles
        /// </summary>
        Task<object> GetCategoryRoles(string categoryId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetCmpPrimaryCategory
        /// </summary>
        Task<Lookup> GetCmpPrimaryCategory(string companyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetCommoditiesByCompanyId
        /// </summary>
        Task<object> GetCommoditiesByCompanyId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetCompanyAuditLogs
        /// </summary>
        Task<object> GetCompanyAuditLogs(string companyId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetCompanyCertificateForEdit
        /// </summary>
        Task<object> GetCompanyCertificateForEdit(string value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetCompanyCertificateList
        /// </summary>
        Task<object> GetCompanyCertificateList(string companyId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetCompanyDetailsById
        /// </summary>
        Task<object> GetCompanyDetailsById(string companyId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetCompanyDiscountByCmpId
        /// </summary>
        Task<object> GetCompanyDiscountByCmpId(string companyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetCompanyHFMAuxDetails
        /// </summary>
        Task<object> GetCompanyHFMAuxDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetCompanyPaymentTermsByCompanyId
        /// </summary>
        Task<object> GetCompanyPaymentTermsByCompanyId(string invoiceSupplierId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetCompanyPorts
        /// </summary>
        Task<object> GetCompanyPorts(string companyId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetCompanyProcurementDetail
        /// </summary>
        Task<object> GetCompanyProcurementDetail(string companyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetCompanyProcurementStatsById
        /// </summary>
        Task<object> GetCompanyProcurementStatsById(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetComponentAccountCode
        /// </summary>
        Task<Lookup> GetComponentAccountCode(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetComponentsForOrder
        /// </summary>
        Task<object> GetComponentsForOrder(object corePagedrequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetConsumablesCatalogue
        /// </summary>
        Task<PagedResponse<List<Lookup>>> GetConsumablesCatalogue(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetContactByContactId
        /// </summary>
        Task<object> GetContactByContactId(object ccoId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetContactListByCompanyId
        /// </summary>
        Task<object> GetContactListByCompanyId(string companyId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetContractSupplierTypes
        /// </summary>
        Task<List<Lookup>> GetContractSupplierTypes(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetContractsByCompanyId
        /// </summary>
        Task<object> GetContractsByCompanyId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetCreditDaysResponsibleOffices
        /// </summary>
        Task<object> GetCreditDaysResponsibleOffices(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetCurrencies
        /// </summary>
        Task<object> GetCurrencies(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetCurrenciesByCompanyId
        /// </summary>
        Task<object> GetCurrenciesByCompanyId(string companyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetCurrentOrderDeliveryDetail
        /// </summary>
        Task<object> GetCurrentOrderDeliveryDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetDefectiveOrdersByCoyPaged
        /// </summary>
        Task<object> GetDefectiveOrdersByCoyPaged(object corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetDeliveryAddressByDeaId
        /// </summary>
        Task<object> GetDeliveryAddressByDeaId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetDeliveryAddressesByCompanyId
        /// </summary>
        Task<object> GetDeliveryAddressesByCompanyId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetEntCatalogueDetailsPaged
        /// </summary>
        Task<object> GetEntCatalogueDetailsPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetEntCategoryDetails
        /// </summary>
        Task<List<Lookup>> GetEntCategoryDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetEntCompRecoveryAuxDetailByErdId
        /// </summary>
        Task<object> GetEntCompRecoveryAuxDetailByErdId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetEntInvComparatorDetail
        /// </summary>
        Task<object> GetEntInvComparatorDetail(string invoiceId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetEntPurchaseOrderByProject
        /// </summary>
        Task<object> GetEntPurchaseOrderByProject(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetEntSparePartsPaged
        /// </summary>
        Task<object> GetEntSparePartsPaged(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetEntSupDetailsForQuoteAuth
        /// </summary>
        Task<object> GetEntSupDetailsForQuoteAuth(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetEntityAuxiliaryDetailByEolId
        /// </summary>
        Task<List<Lookup>> GetEntityAuxiliaryDetailByEolId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetEntityAuxiliaryDetailByIedId
        /// </summary>
        Task<object> GetEntityAuxiliaryDetailByIedId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetEntityCatalogueMappedSuppliers
        /// </summary>
        Task<object> GetEntityCatalogueMappedSuppliers(string echId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetEntityCategoryHierarchyByEppId
        /// </summary>
        Task<object> GetEntityCategoryHierarchyByEppId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetEntityComponentTree
        /// </summary>
        Task<object> GetEntityComponentTree(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetEntityOrderDetailsToCreateInvoice
        /// </summary>
        Task<CreateEntityInvoiceOrderDetails> GetEntityOrderDetailsToCreateInvoice(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetEntityOrderHeaderDetail
        /// </summary>
        Task<object> GetEntityOrderHeaderDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetEntityOrderNoteTypes
        /// </summary>
        Task<List<Lookup>> GetEntityOrderNoteTypes(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetEntityOrderNotes
        /// </summary>
        Task<object> GetEntityOrderNotes(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetEntityPOInvoiceDetailLines
        /// </summary>
        Task<object> GetEntityPOInvoiceDetailLines(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetEntityPurchaseOrderStages
        /// </summary>
        Task<object> GetEntityPurchaseOrderStages(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetEntityPurchaseOrderStatuses
        /// </summary>
        Task<object> GetEntityPurchaseOrderStatuses(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetEntityServicesByCoyPaged
        /// </summary>
        Task<object> GetEntityServicesByCoyPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetEntitySparePartDetail
        /// </summary>
        Task<object> GetEntitySparePartDetail(string selectedPartId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetEntityUnmatchedDetailForEdit
        /// </summary>
        Task<object> GetEntityUnmatchedDetailForEdit(string invoiceId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetExceptionInvoiceDetailPaged
        /// </summary>
        Task<UpdateResponse<bool>> GetExceptionInvoiceDetailPaged(object corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetExpectedOrderCount
        /// </summary>
        Task<int> GetExpectedOrderCount(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetExpectedOrders
        /// </summary>
        Task<object> GetExpectedOrders(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetExpectedOrdersByPosition
        /// </summary>
        Task<object> GetExpectedOrdersByPosition(object posId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetFilesExportedImported
        /// </summary>
        Task<object> GetFilesExportedImported(bool includeDate, bool includeRFQSent, bool includeFreightSent, bool includeQuotesReceived, bool includeFreightReceived, DateTime date, string filename, string coy_id, string orderno, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetFreightOrderCargoInfoDetails
        /// </summary>
        Task<object> GetFreightOrderCargoInfoDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetGoodReceipt
        /// </summary>
        Task<object> GetGoodReceipt(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetGoodReceiptAttachments
        /// </summary>
        Task<object> GetGoodReceiptAttachments(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetIHMProviders
        /// </summary>
        Task<string> GetIHMProviders(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetInvoiceDetailsByEicId
        /// </summary>
        Task<object> GetInvoiceDetailsByEicId(string eicId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetLandingEntityComparatorInvoiceList
        /// </summary>
        Task<PagedResponse<List<EntityComparatorInvoiceSearchResponse>>> GetLandingEntityComparatorInvoiceList(object coreRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetLastFreightFileExported
        /// </summary>
        Task<object> GetLastFreightFileExported(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetLastFreightFileImported
        /// </summary>
        Task<object> GetLastFreightFileImported(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetLastMTMLFileExported
        /// </summary>
        Task<object> GetLastMTMLFileExported(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetLastMTMLFileImported
        /// </summary>
        Task<object> GetLastMTMLFileImported(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetLastShipServFileExported
        /// </summary>
        Task<object> GetLastShipServFileExported(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetLastShipServFileImported
        /// </summary>
        Task<object> GetLastShipServFileImported(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetLinkedDefectsByOrderId
        /// </summary>
        Task<object> GetLinkedDefectsByOrderId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetLinkedOrderLinesDetail
        /// </summary>
        Task<UpdateResponse<bool>> GetLinkedOrderLinesDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetLinkedOrders
        /// </summary>
        Task<object> GetLinkedOrders(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetMakerDetailById
        /// </summary>
        Task<object> GetMakerDetailById(string makerId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetMappedCatalogueDetail
        /// </summary>
        Task<object> GetMappedCatalogueDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetMappedComponentForService
        /// </summary>
        Task<object> GetMappedComponentForService(string vesselInventoryId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetMappedSystemAreaList
        /// </summary>
        Task<object> GetMappedSystemAreaList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetMappedTOMCategoryForRole
        /// </summary>
        Task<object> GetMappedTOMCategoryForRole(string roleId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetMappedTOMRoleForCategory
        /// </summary>
        Task<object> GetMappedTOMRoleForCategory(string categoryId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetMappedUserForTOMRole
        /// </summary>
        Task<PagedResponse<List<UserDetails>>> GetMappedUserForTOMRole(object corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetMemoDetailById
        /// </summary>
        Task<object> GetMemoDetailById(object morId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetMemoNoteTypeList
        /// </summary>
        Task<bool> GetMemoNoteTypeList(object isReplied, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetMemoRecipientDetails
        /// </summary>
        Task<MemoRecipientDetail> GetMemoRecipientDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetOfficeDetailByOrder
        /// </summary>
        Task<PurchaseOrderAccrual> GetOfficeDetailByOrder(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetOrderAccountCodeDescription
        /// </summary>
        Task<string> GetOrderAccountCodeDescription(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetOrderAuthLimitDetail
        /// </summary>
        Task<object> GetOrderAuthLimitDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetOrderAuthorisers
        /// </summary>
        Task<object> GetOrderAuthorisers(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetOrderDeliveryHistory
        /// </summary>
        Task<object> GetOrderDeliveryHistory(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetOrderDetailsToCreateInvoice
        /// </summary>
        Task<CreateInvoiceOrderDetails> GetOrderDetailsToCreateInvoice(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetOrderFreightHeader
        /// </summary>
        Task<object> GetOrderFreightHeader(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetOrderInvoiceDeliveryDetail
        /// </summary>
        Task<object> GetOrderInvoiceDeliveryDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetOrderLineAttachmentList
        /// </summary>
        Task<object> GetOrderLineAttachmentList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetOrderLineAttachments
        /// </summary>
        Task<UpdateResponse<bool>> GetOrderLineAttachments(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetOrderLineDetail
        /// </summary>
        Task<object> GetOrderLineDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetOrderLineDetailsForPOInvoice
        /// </summary>
        Task<object> GetOrderLineDetailsForPOInvoice(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetOrderLineHistory
        /// </summary>
        Task<List<OrderLineHistory>> GetOrderLineHistory(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetOrderLineHistoryByInvId
        /// </summary>
        Task<object> GetOrderLineHistoryByInvId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetOrderLineList
        /// </summary>
        Task<object> GetOrderLineList(object corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetOrderLineSerialNoAttachments
        /// </summary>
        Task<UpdateResponse<bool>> GetOrderLineSerialNoAttachments(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetOrderLineSerialNumberDetail
        /// </summary>
        Task<object> GetOrderLineSerialNumberDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetOrderMemoDetail
        /// </summary>
        Task<object> GetOrderMemoDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetOrderMemoDetailById
        /// </summary>
        Task<object> GetOrderMemoDetailById(object morId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetOrderMemos
        /// </summary>
        Task<object> GetOrderMemos(object orderMemorequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetOrderReceiptFeedback
        /// </summary>
        Task<object> GetOrderReceiptFeedback(string orderId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetOrderReceiptFeedbackRating
        /// </summary>
        Task<object> GetOrderReceiptFeedbackRating(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetOrderTrackerDetail
        /// </summary>
        Task<object> GetOrderTrackerDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetOrderlineAuditLogs
        /// </summary>
        Task<object> GetOrderlineAuditLogs(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetOrdersByAccountingCompanyIdAndOrderNumber
        /// </summary>
        Task<bool> GetOrdersByAccountingCompanyIdAndOrderNumber(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetOrdersByVesselWarehouse
        /// </summary>
        Task<object> GetOrdersByVesselWarehouse(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetOutstandingPurchaseOrders
        /// </summary>
        Task<object> GetOutstandingPurchaseOrders(string vesselPartId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetPOSummaryDeliveryDetail
        /// </summary>
        Task<PurchaseOrderSummaryDeliveryDetail> GetPOSummaryDeliveryDetail(object getPOSummaryDeliveryDetail, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetPTOMPartListById
        /// </summary>
        Task<object> GetPTOMPartListById(List<string> inventoryIdList, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetPTOMSystemAreaListForLookup
        /// </summary>
        Task<List<Lookup>> GetPTOMSystemAreaListForLookup(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetPendingCertOrderLine
        /// </summary>
        Task<object> GetPendingCertOrderLine(object corePageRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetPendingCertOrderLineCount
        /// </summary>
        Task<int> GetPendingCertOrderLineCount(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetPendingCertServiceOrderLine
        /// </summary>
        Task<object> GetPendingCertServiceOrderLine(object corePageRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetPendingCertServicesForUserMenuItem
        /// </summary>
        Task<object> GetPendingCertServicesForUserMenuItem(object pagedRequestParameter, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetPendingCertSparesForUserMenuItem
        /// </summary>
        Task<object> GetPendingCertSparesForUserMenuItem(object pagedRequestParameter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetPendingFreightOrderCount
        /// </summary>
        Task<int> GetPendingFreightOrderCount(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetPendingFreightOrderDetail
        /// </summary>
        Task<object> GetPendingFreightOrderDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetPendingOrdersByInventoryId
        /// </summary>
        Task<object> GetPendingOrdersByInventoryId(object pendingOrderRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetPendingOrdersUsingCoyAndEpiId
        /// </summary>
        Task<object> GetPendingOrdersUsingCoyAndEpiId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetPickUpFromDetailsByOrder
        /// </summary>
        Task<OrderPickUpFromDetails> GetPickUpFromDetailsByOrder(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetPurchAttributeByLookupCode
        /// </summary>
        Task<object> GetPurchAttributeByLookupCode(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetPurchaseOrderDetails
        /// </summary>
        Task<object> GetPurchaseOrderDetails(object req, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetPurchaseOrderNotes
        /// </summary>
        Task<string> GetPurchaseOrderNotes(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetReceiptFeedbackType
        /// </summary>
        Task<object> GetReceiptFeedbackType(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetRelatedCompanies
        /// </summary>
        Task<object> GetRelatedCompanies(string selectedCompanyId, CancellationToken cancellationToken = default);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetRoleNameForEntityOrderAuthorization
        /// </summary>
        Task<List<Lookup>> GetRoleNameForEntityOrderAuthorization(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetSalesLinkedPODetails
        /// </summary>
        Task<object> GetSalesLinkedPODetails(object accountingCompanyId, object orderNumber, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetServiceDateForComponent
        /// </summary>
        Task<object> GetServiceDateForComponent(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetServiceDetailByCoyIdOrderNo
        /// </summary>
        Task<object> GetServiceDetailByCoyIdOrderNo(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetServiceHeaderDetailByVivId
        /// </summary>
        Task<object> GetServiceHeaderDetailByVivId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetSparePartDetails
        /// </summary>
        Task<List<Lookup>> GetSparePartDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetSparePartTypeByOrdTypes
        /// </summary>
        Task<object> GetSparePartTypeByOrdTypes(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetSparePartTypes
        /// </summary>
        Task<object> GetSparePartTypes(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetSummaryPoDetails
        /// </summary>
        Task<SummaryPurchaseOrderFreightCargo> GetSummaryPoDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetSummaryPoFreightCargo
        /// </summary>
        Task<SummaryPurchaseOrderFreightCargo> GetSummaryPoFreightCargo(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetSummaryPoFreightDetails
        /// </summary>
        Task<object> GetSummaryPoFreightDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetSummaryPoSupplier
        /// </summary>
        Task<object> GetSummaryPoSupplier(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetSupplierAssessmentDetail
        /// </summary>
        Task<object> GetSupplierAssessmentDetail(object cmpId, CancellationToken cancellationToken);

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
        Task<object> GetSupplierDetailById(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetSupplierListByPurchaseOrder
        /// </summary>
        Task<object> GetSupplierListByPurchaseOrder(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetSupplierOrderLineDetail
        /// </summary>
        Task<object> GetSupplierOrderLineDetail(object corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetSupplierOrderLineList
        /// </summary>
        Task<object> GetSupplierOrderLineList(object corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetSupplierOrderNotes
        /// </summary>
        Task<string> GetSupplierOrderNotes(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetSupplierOrderlineQuotes
        /// </summary>
        Task<object> GetSupplierOrderlineQuotes(object corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetSupplierRatingBreakdown
        /// </summary>
        Task<object> GetSupplierRatingBreakdown(string cmpId, CancellationToken cancellationToken = default);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetSupplierVesselDeliveryFeedbackPaged
        /// </summary>
        Task<object> GetSupplierVesselDeliveryFeedbackPaged(object corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetSystemAreaListForTree
        /// </summary>
        Task<List<PTOMPPMVesselComponentMappingDetail>> GetSystemAreaListForTree(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetTOMCategoryList
        /// </summary>
        Task<object> GetTOMCategoryList(object filter, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetTOMRoleDetailById
        /// </summary>
        Task<object> GetTOMRoleDetailById(string roleId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetTOMRoleList
        /// </summary>
        Task<object> GetTOMRoleList(object req, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetTOMTypeDetailById
        /// </summary>
        Task<object> GetTOMTypeDetailById(string parameter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetTOMTypeList
        /// </summary>
        Task<object> GetTOMTypeList(object req, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetTaxCodesByCoyId
        /// </summary>
        Task<List<Lookup>> GetTaxCodesByCoyId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetTechnicalDocumentsByCompanyAndOrder
        /// </summary>
        Task<object> GetTechnicalDocumentsByCompanyAndOrder(object filter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetTechnicalDocumentsByPurchOrder
        /// </summary>
        Task<object> GetTechnicalDocumentsByPurchOrder(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetTrackedOrderByCoy
        /// </summary>
        Task<object> GetTrackedOrderByCoy(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetTransportModes
        /// </summary>
        Task<List<Lookup>> GetTransportModes(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetUserEmailForEntityOrderAuthorization
        /// </summary>
        Task<object> GetUserEmailForEntityOrderAuthorization(EntityOrderAuthorizationDetail authorizationDetail, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetVesselAccountCompanyInfo
        /// </summary>
        Task<UpdateResponse<bool>> GetVesselAccountCompanyInfo(string vesselId, CancellationToken cancellationToken = default);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetVesselInventoryLocation
        /// </summary>
        Task<object> GetVesselInventoryLocation(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetVesselOrderLineDetail
        /// </summary>
        Task<object> GetVesselOrderLineDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/GetVesselOrderLineDetailForOrders
        /// </summary>
        Task<object> GetVesselOrderLineDetailForOrders(object requestConverter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetVesselOrderStatusStats
        /// </summary>
        Task<bool?> GetVesselOrderStatusStats(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetVesselPartDetail
        /// </summary>
        Task<object> GetVesselPartDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetVesselRequisitionForCopy
        /// </summary>
        Task<CreateRequisitionRequest> GetVesselRequisitionForCopy(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetVesselRequisitionForEdit
        /// </summary>
        Task<CreateRequisitionRequest> GetVesselRequisitionForEdit(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/GetWarehousesByVessel
        /// </summary>
        Task<List<WarehouseDetails>> GetWarehousesByVessel(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/InitiateFlightItineraryEmail
        /// </summary>
        Task<object> InitiateFlightItineraryEmail(object parameters, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/InsertChildCompanies
        /// </summary>
        Task<string> InsertChildCompanies(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/InsertParentCompany
        /// </summary>
        Task<string> InsertParentCompany(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/MapCatalogueItemAndInventory
        /// </summary>
        Task<bool?> MapCatalogueItemAndInventory(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/MapEntPurchaseSpareComponent
        /// </summary>
        Task<object> MapEntPurchaseSpareComponent(object req, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/MapTOMCategoryListToRole
        /// </summary>
        Task<bool> MapTOMCategoryListToRole(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/MapTOMRoleListToCategory
        /// </summary>
        Task<bool> MapTOMRoleListToCategory(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/MapUserListToTOMRole
        /// </summary>
        Task<bool> MapUserListToTOMRole(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/ProcessIHMExtractExcelExport
        /// </summary>
        Task<string> ProcessIHMExtractExcelExport(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/ReceiveCertForServiceOrders
        /// </summary>
        Task<object> ReceiveCertForServiceOrders(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/ReceiveCertificateForOrderLine
        /// </summary>
        Task<object> ReceiveCertificateForOrderLine(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/RemoveOrderLineItems
        /// </summary>
        Task<object> RemoveOrderLineItems(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/RequestAdditionalInfo
        /// </summary>
        Task<UpdateResponse<bool>> RequestAdditionalInfo(object req, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveCategoryDetail
        /// </summary>
        Task<string> SaveCategoryDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveChaseSetting
        /// </summary>
        Task<object> SaveChaseSetting(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveCompanyCertificate
        /// </summary>
        Task<object> SaveCompanyCertificate(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveCompanyCommodities
        /// </summary>
        Task<bool> SaveCompanyCommodities(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveCompanyCompliance
        /// </summary>
        Task<object> SaveCompanyCompliance(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveCompanyContact
        /// </summary>
        Task<bool> SaveCompanyContact(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveCompanyContracts
        /// </summary>
        Task<bool> SaveCompanyContracts(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveCompanyCurrency
        /// </summary>
        Task<bool> SaveCompanyCurrency(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveCompanyDetails
        /// </summary>
        Task<List<Lookup>> SaveCompanyDetails(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveCompanyDiscount
        /// </summary>
        Task<object> SaveCompanyDiscount(object req, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveCompanyPorts
        /// </summary>
        Task<bool> SaveCompanyPorts(object request, CancellationToken cancellationToken);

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
        Task<bool> SaveDocumentAuditLogForEntityComparator(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveEntSparePartDetail
        /// </summary>
        Task<object> SaveEntSparePartDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveEntityMemoOrderNote
        /// </summary>
        Task<object> SaveEntityMemoOrderNote(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveEntityOrderHeaderDetail
        /// </summary>
        Task<object> SaveEntityOrderHeaderDetail(object req, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveEntityOrderTrackingDetail
        /// </summary>
        Task<object> SaveEntityOrderTrackingDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveEntityService
        /// </summary>
        Task<object> SaveEntityService(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveEntitySparePartDetail
        /// </summary>
        Task<object> SaveEntitySparePartDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveEntityTechnicalDocument
        /// </summary>
        Task<object> SaveEntityTechnicalDocument(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveFreightOrderTransportDetails
        /// </summary>
        Task<object> SaveFreightOrderTransportDetails(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveInvoiceAddress
        /// </summary>
        Task<object> SaveInvoiceAddress(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/SaveMemoOrderNote
        /// </summary>
        Task<bool> SaveMemoOrderNote(object memo, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveOrderHeaderDetail
        /// </summary>
        Task<UpdateResponse<bool>> SaveOrderHeaderDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveOrderMemoDetail
        /// </summary>
        Task<object> SaveOrderMemoDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/SavePTOMPartTypeAndCategory
        /// </summary>
        Task<bool> SavePTOMPartTypeAndCategory(object parts, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveReceiptOfOrder
        /// </summary>
        Task<object> SaveReceiptOfOrder(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveSystemAreaTypeAndCategory
        /// </summary>
        Task<bool> SaveSystemAreaTypeAndCategory(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveTOMRoleDetail
        /// </summary>
        Task<string> SaveTOMRoleDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveTOMTypeDetail
        /// </summary>
        Task<object> SaveTOMTypeDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveTechnicalDocument
        /// </summary>
        Task<object> SaveTechnicalDocument(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SaveTechnicalDocumentDetails
        /// </summary>
        Task<UpdateResponse<TechnicalDocument>> SaveTechnicalDocumentDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SearchEntityComponentPaged
        /// </summary>
        Task<object> SearchEntityComponentPaged(object corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/SearchEntityPurchaseOrderPaged
        /// </summary>
        Task<object> SearchEntityPurchaseOrderPaged(object ssp, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/SearchEntitySparePartDetail
        /// </summary>
        Task<object> SearchEntitySparePartDetail(object temp, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/SearchPTOMPartList
        /// </summary>
        Task<object> SearchPTOMPartList(object requestObject, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SearchProjectsByDescription
        /// </summary>
        Task<List<Lookup>> SearchProjectsByDescription(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/SearchPurchaseOrdersPaged
        /// </summary>
        Task<object> SearchPurchaseOrdersPaged(object corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/UpdateDeliverySummary
        /// </summary>
        Task<bool> UpdateDeliverySummary(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/UpdateEntInvComparatorDetail
        /// </summary>
        Task<bool> UpdateEntInvComparatorDetail(object invoiceRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/PurchasingAPI/UpdateEntInvUnmatchedInvoice
        /// </summary>
        Task<object> UpdateEntInvUnmatchedInvoice(object value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/UpdateEntityDeliverySummary
        /// </summary>
        Task<object> UpdateEntityDeliverySummary(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/UpdateOrderLinesDetail
        /// </summary>
        Task<object> UpdateOrderLinesDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/UpsertCompanyAssociate
        /// </summary>
        Task<object> UpsertCompanyAssociate(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/PurchasingAPI/ValidateCatalogue
        /// </summary>
        Task<object> ValidateCatalogue(object request, CancellationToken cancellationToken);
    }
}
