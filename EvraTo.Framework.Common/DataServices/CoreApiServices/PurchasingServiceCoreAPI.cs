using System;
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.ProcurementTOM;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the PurchasingAPI web API at the address in appSettings["PurchasingDataserviceAPI"].
    /// </summary>
    public class PurchasingServiceCoreAPI : WebApiService, IPurchasingServiceCoreAPI
    {
        public PurchasingServiceCoreAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["PurchasingDataserviceAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<string> AddEditPOTextDetails(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/PurchasingAPI/AddEditPOTextDetails", entity, cancellationToken);
        }

        public Task<UpdateResponse<CreateRequisitionRequest>> AddEditRequisitionDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<CreateRequisitionRequest>, object>("api/v1/PurchasingAPI/AddEditRequisitionDetail", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> AuthoriseRequisition(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/PurchasingAPI/AuthoriseRequisition", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> CancelPLOrder(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/PurchasingAPI/CancelPLOrder", request, cancellationToken);
        }

        public Task<OrderAccrualDetail> ChangeAccruals(ChangeAccrualRequest accrualDetails, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<OrderAccrualDetail, ChangeAccrualRequest>("api/v1/PurchasingAPI/ChangeAccruals", accrualDetails, cancellationToken);
        }

        public Task<bool> ChangeEntityAccruals(ChangeEntityAccrualRequest entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, ChangeEntityAccrualRequest>("api/v1/PurchasingAPI/ChangeEntityAccruals", entity, cancellationToken);
        }

        public Task<object> CheckCatalogueNameExists(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/CheckCatalogueNameExists", request, cancellationToken);
        }

        public Task<bool> CheckCmpGroupAssociateExists(object companyAssociateRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/PurchasingAPI/CheckCmpGroupAssociateExists", companyAssociateRequest, cancellationToken);
        }

        public Task<object> CheckEntityCatalogueNameExists(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/CheckEntityCatalogueNameExists", request, cancellationToken);
        }

        public Task<bool> CheckEntityInventoryPartExist(object part, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/PurchasingAPI/CheckEntityInventoryPartExist?part={0}", cancellationToken, QueryString.Value(part));
        }

        public Task<bool> CheckMarketPlaceForOrder(PurchaseOrderIdentifier purchaseOrderIdentifier, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, PurchaseOrderIdentifier>("api/v1/PurchasingAPI/CheckMarketPlaceForOrder", purchaseOrderIdentifier, cancellationToken);
        }

        public Task<PendingOrderAuthorisationDetail> CheckOrderAuthorisationPending(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PendingOrderAuthorisationDetail, object>("api/v1/PurchasingAPI/CheckOrderAuthorisationPending", request, cancellationToken);
        }

        public Task<bool> CheckOrderCertificatesReceived(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/PurchasingAPI/CheckOrderCertificatesReceived", request, cancellationToken);
        }

        public Task<bool> CheckOrderLinesExist(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/PurchasingAPI/CheckOrderLinesExist", request, cancellationToken);
        }

        public Task<bool> CheckPartExistsInEntComponent(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/PurchasingAPI/CheckPartExistsInEntComponent", request, cancellationToken);
        }

        public Task<bool> CheckPortRequiredForSupplier(object companyId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/PurchasingAPI/CheckPortRequiredForSupplier?companyId={0}", cancellationToken, QueryString.Value(companyId));
        }

        public Task<object> CheckProcurementB2BUserExists(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/CheckProcurementB2BUserExists", request, cancellationToken);
        }

        public Task<bool> CheckServiceOrderLinesExist(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/PurchasingAPI/CheckServiceOrderLinesExist", request, cancellationToken);
        }

        public Task<object> CheckSupplierExistsForCatalogue(object checkSupplierExistsForCatalogRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/CheckSupplierExistsForCatalogue", checkSupplierExistsForCatalogRequest, cancellationToken);
        }

        public Task<object> CheckSupplierExistsForEntCatalog(object checkSupplierRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/CheckSupplierExistsForEntCatalog", checkSupplierRequest, cancellationToken);
        }

        public Task<object> CloseEntityOrder(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/CloseEntityOrder", request, cancellationToken);
        }

        public Task<object> CloseOrder(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/CloseOrder", request, cancellationToken);
        }

        public Task<object> CreateEntityInvoice(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/CreateEntityInvoice", entity, cancellationToken);
        }

        public Task<object> CreateEntityRequisition(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/CreateEntityRequisition", request, cancellationToken);
        }

        public Task<object> CreateEntitySericeRequisition(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/CreateEntitySericeRequisition", request, cancellationToken);
        }

        public Task<bool> DeleteCompanyCertificate(object cceId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/PurchasingAPI/DeleteCompanyCertificate?cceId={0}", cancellationToken, QueryString.Value(cceId));
        }

        public Task<bool> DeleteCompanyGroupAssociate(object cgaId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/PurchasingAPI/DeleteCompanyGroupAssociate?cgaId={0}", cancellationToken, QueryString.Value(cgaId));
        }

        public Task<UpdateResponse<bool>> DeleteCompanyRelation(string identifier, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/PurchasingAPI/DeleteCompanyRelation?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        public Task<UpdateResponse<bool>> DeleteComparatorExceptionInvoice(object incId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/PurchasingAPI/DeleteComparatorExceptionInvoice?incId={0}", cancellationToken, QueryString.Value(incId));
        }

        public Task<bool> DeleteContactByContactId(object companyContactId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/PurchasingAPI/DeleteContactByContactId?companyContactId={0}", cancellationToken, QueryString.Value(companyContactId));
        }

        public Task<bool> DeleteDeliveryAddress(object deaId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/PurchasingAPI/DeleteDeliveryAddress?deaId={0}", cancellationToken, QueryString.Value(deaId));
        }

        public Task<UpdateResponse<bool>> DeleteEntityOrderTrackingDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/PurchasingAPI/DeleteEntityOrderTrackingDetail", request, cancellationToken);
        }

        public Task<bool> DeleteEntityTechnicalDocument(object technicalDocumentId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/PurchasingAPI/DeleteEntityTechnicalDocument?technicalDocumentId={0}", cancellationToken, QueryString.Value(technicalDocumentId));
        }

        public Task<bool> DeleteTechnicalDocument(object docId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/PurchasingAPI/DeleteTechnicalDocument?docId={0}", cancellationToken, QueryString.Value(docId));
        }

        public Task<UpdateResponse<bool>> DeleteTechnicalDocumentDetails(object documentIdentifier, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/PurchasingAPI/DeleteTechnicalDocumentDetails?documentIdentifier={0}", cancellationToken, QueryString.Value(documentIdentifier));
        }

        public Task<UpdateResponse<Boolean>> DisputeEntityComparatorInvoice(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<Boolean>, object>("api/v1/PurchasingAPI/DisputeEntityComparatorInvoice", request, cancellationToken);
        }

        public Task<object> EntPurchGetSearchOrderPaged(object coreRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/EntPurchGetSearchOrderPaged", coreRequest, cancellationToken);
        }

        public Task<object> GetApplicableCatalogIds(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetApplicableCatalogIds", request, cancellationToken);
        }

        public Task<object> GetAssociatedCompanies(string companyId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetAssociatedCompanies?companyId={0}", cancellationToken, QueryString.Value(companyId));
        }

        public Task<object> GetAttachableRelatedSuppliers(object attachCompanySearchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetAttachableRelatedSuppliers", attachCompanySearchRequest, cancellationToken);
        }

        public Task<List<AuditLogDetail>> GetAuditLogs(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<AuditLogDetail>, object>("api/v1/PurchasingAPI/GetAuditLogs", request, cancellationToken);
        }

        public Task<object> GetAuthorisePendingOrderByCoy(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetAuthorisePendingOrderByCoy", request, cancellationToken);
        }

        public Task<object> GetAuthorisePendingOrderByUserId(string usrId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetAuthorisePendingOrderByUserId?usrId={0}", cancellationToken, QueryString.Value(usrId));
        }

        public Task<object> GetAuxiliaryDetailByEinId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetAuxiliaryDetailByEinId", request, cancellationToken);
        }

        public Task<object> GetAvailablePortsForCountry(string portId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetAvailablePortsForCountry?portId={0}", cancellationToken, QueryString.Value(portId));
        }

        public Task<object> GetAvailableTOMCategoryForRole(string roleId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetAvailableTOMCategoryForRole?roleId={0}", cancellationToken, QueryString.Value(roleId));
        }

        public Task<object> GetAvailableTOMRoleForCategory(string categoryId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetAvailableTOMRoleForCategory?categoryId={0}", cancellationToken, QueryString.Value(categoryId));
        }

        public Task<PagedResponse<List<UserDetails>>> GetAvailableUserForTOMRole(object getUnmappedCrewToRoleRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<UserDetails>>, object>("api/v1/PurchasingAPI/GetAvailableUserForTOMRole", getUnmappedCrewToRoleRequest, cancellationToken);
        }

        public Task<List<string>> GetCatIdsFromComponentIds(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<string>, object>("api/v1/PurchasingAPI/GetCatIdsFromComponentIds", request, cancellationToken);
        }

        public Task<object> GetCatalogItemDetail(String catalogItemId, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, String>("api/v1/PurchasingAPI/GetCatalogItemDetail", catalogItemId, cancellationToken);
        }

        public Task<object> GetCatalogSuppliersOfferForOrder(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetCatalogSuppliersOfferForOrder", request, cancellationToken);
        }

        public Task<object> GetCatalogsByCompanyId(object companyId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetCatalogsByCompanyId?companyId={0}", cancellationToken, QueryString.Value(companyId));
        }

        public Task<object> GetCatalogueDetailById(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetCatalogueDetailById", request, cancellationToken);
        }

        public Task<object> GetCatalogueDetailsPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetCatalogueDetailsPaged", request, cancellationToken);
        }

        public Task<object> GetCatalogueMappedSuppliers(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetCatalogueMappedSuppliers", request, cancellationToken);
        }

        public Task<object> GetCategoryDetailById(string categoryId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetCategoryDetailById?categoryId={0}", cancellationToken, QueryString.Value(categoryId));
        }

        public Task<object> GetCategoryList(object categoryFilter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetCategoryList", categoryFilter, cancellationToken);
        }

        public Task<object> GetCategoryRoles(string categoryId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetCategoryRoles?categoryId={0}", cancellationToken, QueryString.Value(categoryId));
        }

        public Task<Lookup> GetCmpPrimaryCategory(string companyId, CancellationToken cancellationToken)
        {
            return this.Get<Lookup>("api/v1/PurchasingAPI/GetCmpPrimaryCategory?companyId={0}", cancellationToken, QueryString.Value(companyId));
        }

        public Task<object> GetCommoditiesByCompanyId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetCommoditiesByCompanyId", request, cancellationToken);
        }

        public Task<object> GetCompanyAuditLogs(string companyId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetCompanyAuditLogs?companyId={0}", cancellationToken, QueryString.Value(companyId));
        }

        public Task<object> GetCompanyCertificateForEdit(string value, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetCompanyCertificateForEdit?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<object> GetCompanyCertificateList(string companyId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetCompanyCertificateList?companyId={0}", cancellationToken, QueryString.Value(companyId));
        }

        public Task<object> GetCompanyDetailsById(string companyId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetCompanyDetailsById?companyId={0}", cancellationToken, QueryString.Value(companyId));
        }

        public Task<object> GetCompanyDiscountByCmpId(string companyId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetCompanyDiscountByCmpId?companyId={0}", cancellationToken, QueryString.Value(companyId));
        }

        public Task<object> GetCompanyHFMAuxDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetCompanyHFMAuxDetails", request, cancellationToken);
        }

        public Task<object> GetCompanyPaymentTermsByCompanyId(string invoiceSupplierId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetCompanyPaymentTermsByCompanyId?invoiceSupplierId={0}", cancellationToken, QueryString.Value(invoiceSupplierId));
        }

        public Task<object> GetCompanyPorts(string companyId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetCompanyPorts?companyId={0}", cancellationToken, QueryString.Value(companyId));
        }

        public Task<object> GetCompanyProcurementDetail(string companyId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetCompanyProcurementDetail?companyId={0}", cancellationToken, QueryString.Value(companyId));
        }

        public Task<object> GetCompanyProcurementStatsById(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetCompanyProcurementStatsById", request, cancellationToken);
        }

        public Task<Lookup> GetComponentAccountCode(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<Lookup, object>("api/v1/PurchasingAPI/GetComponentAccountCode", request, cancellationToken);
        }

        public Task<object> GetComponentsForOrder(object corePagedrequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetComponentsForOrder", corePagedrequest, cancellationToken);
        }

        public Task<PagedResponse<List<Lookup>>> GetConsumablesCatalogue(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<Lookup>>, object>("api/v1/PurchasingAPI/GetConsumablesCatalogue", request, cancellationToken);
        }

        public Task<object> GetContactByContactId(object ccoId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetContactByContactId?ccoId={0}", cancellationToken, QueryString.Value(ccoId));
        }

        public Task<object> GetContactListByCompanyId(string companyId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetContactListByCompanyId?companyId={0}", cancellationToken, QueryString.Value(companyId));
        }

        public Task<List<Lookup>> GetContractSupplierTypes(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/PurchasingAPI/GetContractSupplierTypes", cancellationToken);
        }

        public Task<object> GetContractsByCompanyId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetContractsByCompanyId", request, cancellationToken);
        }

        public Task<object> GetCreditDaysResponsibleOffices(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetCreditDaysResponsibleOffices", cancellationToken);
        }

        public Task<object> GetCurrencies(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetCurrencies", cancellationToken);
        }

        public Task<object> GetCurrenciesByCompanyId(string companyId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetCurrenciesByCompanyId?companyId={0}", cancellationToken, QueryString.Value(companyId));
        }

        public Task<object> GetCurrentOrderDeliveryDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetCurrentOrderDeliveryDetail", request, cancellationToken);
        }

        public Task<object> GetDefectiveOrdersByCoyPaged(object corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetDefectiveOrdersByCoyPaged", corePagedRequest, cancellationToken);
        }

        public Task<object> GetDeliveryAddressByDeaId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetDeliveryAddressByDeaId", request, cancellationToken);
        }

        public Task<object> GetDeliveryAddressesByCompanyId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetDeliveryAddressesByCompanyId", request, cancellationToken);
        }

        public Task<object> GetEntCatalogueDetailsPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetEntCatalogueDetailsPaged", request, cancellationToken);
        }

        public Task<List<Lookup>> GetEntCategoryDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, object>("api/v1/PurchasingAPI/GetEntCategoryDetails", request, cancellationToken);
        }

        public Task<object> GetEntCompRecoveryAuxDetailByErdId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetEntCompRecoveryAuxDetailByErdId", request, cancellationToken);
        }

        public Task<object> GetEntInvComparatorDetail(string invoiceId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetEntInvComparatorDetail?invoiceId={0}", cancellationToken, QueryString.Value(invoiceId));
        }

        public Task<object> GetEntPurchaseOrderByProject(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetEntPurchaseOrderByProject", request, cancellationToken);
        }

        public Task<object> GetEntSparePartsPaged(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetEntSparePartsPaged", entity, cancellationToken);
        }

        public Task<object> GetEntSupDetailsForQuoteAuth(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetEntSupDetailsForQuoteAuth", request, cancellationToken);
        }

        public Task<List<Lookup>> GetEntityAuxiliaryDetailByEolId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, object>("api/v1/PurchasingAPI/GetEntityAuxiliaryDetailByEolId", request, cancellationToken);
        }

        public Task<object> GetEntityAuxiliaryDetailByIedId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetEntityAuxiliaryDetailByIedId", request, cancellationToken);
        }

        public Task<object> GetEntityCatalogueMappedSuppliers(string echId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetEntityCatalogueMappedSuppliers?echId={0}", cancellationToken, QueryString.Value(echId));
        }

        public Task<object> GetEntityCategoryHierarchyByEppId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetEntityCategoryHierarchyByEppId", request, cancellationToken);
        }

        public Task<object> GetEntityComponentTree(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetEntityComponentTree", request, cancellationToken);
        }

        public Task<CreateEntityInvoiceOrderDetails> GetEntityOrderDetailsToCreateInvoice(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<CreateEntityInvoiceOrderDetails, object>("api/v1/PurchasingAPI/GetEntityOrderDetailsToCreateInvoice", request, cancellationToken);
        }

        public Task<object> GetEntityOrderHeaderDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetEntityOrderHeaderDetail", request, cancellationToken);
        }

        public Task<List<Lookup>> GetEntityOrderNoteTypes(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, object>("api/v1/PurchasingAPI/GetEntityOrderNoteTypes", request, cancellationToken);
        }

        public Task<object> GetEntityOrderNotes(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetEntityOrderNotes", request, cancellationToken);
        }

        public Task<object> GetEntityPOInvoiceDetailLines(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetEntityPOInvoiceDetailLines", request, cancellationToken);
        }

        public Task<object> GetEntityPurchaseOrderStages(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetEntityPurchaseOrderStages", cancellationToken);
        }

        public Task<object> GetEntityPurchaseOrderStatuses(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetEntityPurchaseOrderStatuses", cancellationToken);
        }

        public Task<object> GetEntityServicesByCoyPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetEntityServicesByCoyPaged", request, cancellationToken);
        }

        public Task<object> GetEntitySparePartDetail(string selectedPartId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetEntitySparePartDetail?selectedPartId={0}", cancellationToken, QueryString.Value(selectedPartId));
        }

        public Task<object> GetEntityUnmatchedDetailForEdit(string invoiceId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetEntityUnmatchedDetailForEdit?invoiceId={0}", cancellationToken, QueryString.Value(invoiceId));
        }

        public Task<UpdateResponse<bool>> GetExceptionInvoiceDetailPaged(object corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/PurchasingAPI/GetExceptionInvoiceDetailPaged", corePagedRequest, cancellationToken);
        }

        public Task<int> GetExpectedOrderCount(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<int, object>("api/v1/PurchasingAPI/GetExpectedOrderCount", request, cancellationToken);
        }

        public Task<object> GetExpectedOrders(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetExpectedOrders?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetExpectedOrdersByPosition(object posId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetExpectedOrdersByPosition?posId={0}", cancellationToken, QueryString.Value(posId));
        }

        public Task<object> GetFilesExportedImported(bool includeDate, bool includeRFQSent, bool includeFreightSent, bool includeQuotesReceived, bool includeFreightReceived, DateTime date, string filename, string coy_id, string orderno, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetFilesExportedImported?includeDate={0}&includeRFQSent={1}&includeFreightSent={2}&includeQuotesReceived={3}&includeFreightReceived={4}&date={5}&filename={6}&coy_id={7}&orderno={8}", cancellationToken, QueryString.Value(includeDate), QueryString.Value(includeRFQSent), QueryString.Value(includeFreightSent), QueryString.Value(includeQuotesReceived), QueryString.Value(includeFreightReceived), QueryString.Value(date), QueryString.Value(filename), QueryString.Value(coy_id), QueryString.Value(orderno));
        }

        public Task<object> GetFreightOrderCargoInfoDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetFreightOrderCargoInfoDetails", request, cancellationToken);
        }

        public Task<object> GetGoodReceipt(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetGoodReceipt", request, cancellationToken);
        }

        public Task<object> GetGoodReceiptAttachments(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetGoodReceiptAttachments", request, cancellationToken);
        }

        public Task<string> GetIHMProviders(CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/PurchasingAPI/GetIHMProviders", cancellationToken);
        }

        public Task<object> GetInvoiceDetailsByEicId(string eicId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetInvoiceDetailsByEicId?eicId={0}", cancellationToken, QueryString.Value(eicId));
        }

        public Task<PagedResponse<List<EntityComparatorInvoiceSearchResponse>>> GetLandingEntityComparatorInvoiceList(object coreRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<EntityComparatorInvoiceSearchResponse>>, object>("api/v1/PurchasingAPI/GetLandingEntityComparatorInvoiceList", coreRequest, cancellationToken);
        }

        public Task<object> GetLastFreightFileExported(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetLastFreightFileExported", cancellationToken);
        }

        public Task<object> GetLastFreightFileImported(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetLastFreightFileImported", cancellationToken);
        }

        public Task<object> GetLastMTMLFileExported(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetLastMTMLFileExported", cancellationToken);
        }

        public Task<object> GetLastMTMLFileImported(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetLastMTMLFileImported", cancellationToken);
        }

        public Task<object> GetLastShipServFileExported(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetLastShipServFileExported", cancellationToken);
        }

        public Task<object> GetLastShipServFileImported(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetLastShipServFileImported", cancellationToken);
        }

        public Task<object> GetLinkedDefectsByOrderId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetLinkedDefectsByOrderId", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> GetLinkedOrderLinesDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/PurchasingAPI/GetLinkedOrderLinesDetail", request, cancellationToken);
        }

        public Task<object> GetLinkedOrders(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetLinkedOrders", request, cancellationToken);
        }

        public Task<object> GetMakerDetailById(string makerId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetMakerDetailById?makerId={0}", cancellationToken, QueryString.Value(makerId));
        }

        public Task<object> GetMappedCatalogueDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetMappedCatalogueDetail", request, cancellationToken);
        }

        public Task<object> GetMappedComponentForService(string vesselInventoryId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetMappedComponentForService?vesselInventoryId={0}", cancellationToken, QueryString.Value(vesselInventoryId));
        }

        public Task<object> GetMappedSystemAreaList(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetMappedSystemAreaList", request, cancellationToken);
        }

        public Task<object> GetMappedTOMCategoryForRole(string roleId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetMappedTOMCategoryForRole?roleId={0}", cancellationToken, QueryString.Value(roleId));
        }

        public Task<object> GetMappedTOMRoleForCategory(string categoryId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetMappedTOMRoleForCategory?categoryId={0}", cancellationToken, QueryString.Value(categoryId));
        }

        public Task<PagedResponse<List<UserDetails>>> GetMappedUserForTOMRole(object corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<UserDetails>>, object>("api/v1/PurchasingAPI/GetMappedUserForTOMRole", corePagedRequest, cancellationToken);
        }

        public Task<object> GetMemoDetailById(object morId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetMemoDetailById?morId={0}", cancellationToken, QueryString.Value(morId));
        }

        public Task<bool> GetMemoNoteTypeList(object isReplied, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/PurchasingAPI/GetMemoNoteTypeList?isReplied={0}", cancellationToken, QueryString.Value(isReplied));
        }

        public Task<MemoRecipientDetail> GetMemoRecipientDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<MemoRecipientDetail, object>("api/v1/PurchasingAPI/GetMemoRecipientDetails", request, cancellationToken);
        }

        public Task<PurchaseOrderAccrual> GetOfficeDetailByOrder(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PurchaseOrderAccrual, object>("api/v1/PurchasingAPI/GetOfficeDetailByOrder", request, cancellationToken);
        }

        public Task<string> GetOrderAccountCodeDescription(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/PurchasingAPI/GetOrderAccountCodeDescription", request, cancellationToken);
        }

        public Task<object> GetOrderAuthLimitDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetOrderAuthLimitDetail", request, cancellationToken);
        }

        public Task<object> GetOrderAuthorisers(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetOrderAuthorisers", request, cancellationToken);
        }

        public Task<object> GetOrderDeliveryHistory(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetOrderDeliveryHistory", request, cancellationToken);
        }

        public Task<CreateInvoiceOrderDetails> GetOrderDetailsToCreateInvoice(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<CreateInvoiceOrderDetails, object>("api/v1/PurchasingAPI/GetOrderDetailsToCreateInvoice", request, cancellationToken);
        }

        public Task<object> GetOrderFreightHeader(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetOrderFreightHeader", request, cancellationToken);
        }

        public Task<object> GetOrderInvoiceDeliveryDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetOrderInvoiceDeliveryDetail", request, cancellationToken);
        }

        public Task<object> GetOrderLineAttachmentList(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetOrderLineAttachmentList", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> GetOrderLineAttachments(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/PurchasingAPI/GetOrderLineAttachments", request, cancellationToken);
        }

        public Task<object> GetOrderLineDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetOrderLineDetail", request, cancellationToken);
        }

        public Task<object> GetOrderLineDetailsForPOInvoice(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetOrderLineDetailsForPOInvoice", request, cancellationToken);
        }

        public Task<List<OrderLineHistory>> GetOrderLineHistory(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<OrderLineHistory>, object>("api/v1/PurchasingAPI/GetOrderLineHistory", request, cancellationToken);
        }

        public Task<object> GetOrderLineHistoryByInvId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetOrderLineHistoryByInvId", request, cancellationToken);
        }

        public Task<object> GetOrderLineList(object corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetOrderLineList", corePagedRequest, cancellationToken);
        }

        public Task<UpdateResponse<bool>> GetOrderLineSerialNoAttachments(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/PurchasingAPI/GetOrderLineSerialNoAttachments", request, cancellationToken);
        }

        public Task<object> GetOrderLineSerialNumberDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetOrderLineSerialNumberDetail", request, cancellationToken);
        }

        public Task<object> GetOrderMemoDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetOrderMemoDetail", request, cancellationToken);
        }

        public Task<object> GetOrderMemoDetailById(object morId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetOrderMemoDetailById?morId={0}", cancellationToken, QueryString.Value(morId));
        }

        public Task<object> GetOrderMemos(object orderMemorequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetOrderMemos", orderMemorequest, cancellationToken);
        }

        public Task<object> GetOrderReceiptFeedback(string orderId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetOrderReceiptFeedback?orderId={0}", cancellationToken, QueryString.Value(orderId));
        }

        public Task<object> GetOrderReceiptFeedbackRating(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetOrderReceiptFeedbackRating", request, cancellationToken);
        }

        public Task<object> GetOrderTrackerDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetOrderTrackerDetail", request, cancellationToken);
        }

        public Task<object> GetOrderlineAuditLogs(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetOrderlineAuditLogs", request, cancellationToken);
        }

        public Task<bool> GetOrdersByAccountingCompanyIdAndOrderNumber(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/PurchasingAPI/GetOrdersByAccountingCompanyIdAndOrderNumber", request, cancellationToken);
        }

        public Task<object> GetOrdersByVesselWarehouse(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetOrdersByVesselWarehouse", request, cancellationToken);
        }

        public Task<object> GetOutstandingPurchaseOrders(string vesselPartId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetOutstandingPurchaseOrders?vesselPartId={0}", cancellationToken, QueryString.Value(vesselPartId));
        }

        public Task<PurchaseOrderSummaryDeliveryDetail> GetPOSummaryDeliveryDetail(object getPOSummaryDeliveryDetail, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PurchaseOrderSummaryDeliveryDetail, object>("api/v1/PurchasingAPI/GetPOSummaryDeliveryDetail", getPOSummaryDeliveryDetail, cancellationToken);
        }

        public Task<object> GetPTOMPartListById(List<string> inventoryIdList, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, List<string>>("api/v1/PurchasingAPI/GetPTOMPartListById", inventoryIdList, cancellationToken);
        }

        public Task<List<Lookup>> GetPTOMSystemAreaListForLookup(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, object>("api/v1/PurchasingAPI/GetPTOMSystemAreaListForLookup", request, cancellationToken);
        }

        public Task<object> GetPendingCertOrderLine(object corePageRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetPendingCertOrderLine", corePageRequest, cancellationToken);
        }

        public Task<int> GetPendingCertOrderLineCount(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<int>("api/v1/PurchasingAPI/GetPendingCertOrderLineCount?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetPendingCertServiceOrderLine(object corePageRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetPendingCertServiceOrderLine", corePageRequest, cancellationToken);
        }

        public Task<object> GetPendingCertServicesForUserMenuItem(object pagedRequestParameter, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetPendingCertServicesForUserMenuItem?pagedRequestParameter={0}", cancellationToken, QueryString.Value(pagedRequestParameter));
        }

        public Task<object> GetPendingCertSparesForUserMenuItem(object pagedRequestParameter, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetPendingCertSparesForUserMenuItem?pagedRequestParameter={0}", cancellationToken, QueryString.Value(pagedRequestParameter));
        }

        public Task<int> GetPendingFreightOrderCount(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<int, object>("api/v1/PurchasingAPI/GetPendingFreightOrderCount", request, cancellationToken);
        }

        public Task<object> GetPendingFreightOrderDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetPendingFreightOrderDetail", request, cancellationToken);
        }

        public Task<object> GetPendingOrdersByInventoryId(object pendingOrderRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetPendingOrdersByInventoryId", pendingOrderRequest, cancellationToken);
        }

        public Task<object> GetPendingOrdersUsingCoyAndEpiId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetPendingOrdersUsingCoyAndEpiId", request, cancellationToken);
        }

        public Task<OrderPickUpFromDetails> GetPickUpFromDetailsByOrder(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<OrderPickUpFromDetails, object>("api/v1/PurchasingAPI/GetPickUpFromDetailsByOrder", request, cancellationToken);
        }

        public Task<object> GetPurchAttributeByLookupCode(object request, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetPurchAttributeByLookupCode?request={0}", cancellationToken, QueryString.Value(request));
        }

        public Task<object> GetPurchaseOrderDetails(object req, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetPurchaseOrderDetails", req, cancellationToken);
        }

        public Task<string> GetPurchaseOrderNotes(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/PurchasingAPI/GetPurchaseOrderNotes", request, cancellationToken);
        }

        public Task<object> GetReceiptFeedbackType(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetReceiptFeedbackType", request, cancellationToken);
        }

        public Task<object> GetRelatedCompanies(string selectedCompanyId, CancellationToken cancellationToken = default)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetRelatedCompanies?selectedCompanyId={0}", cancellationToken, QueryString.Value(selectedCompanyId));
        }

        public Task<List<Lookup>> GetRoleNameForEntityOrderAuthorization(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/PurchasingAPI/GetRoleNameForEntityOrderAuthorization", cancellationToken);
        }

        public Task<object> GetSalesLinkedPODetails(object accountingCompanyId, object orderNumber, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetSalesLinkedPODetails?accountingCompanyId={0}&orderNumber={1}", cancellationToken, QueryString.Value(accountingCompanyId), QueryString.Value(orderNumber));
        }

        public Task<object> GetServiceDateForComponent(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetServiceDateForComponent", request, cancellationToken);
        }

        public Task<object> GetServiceDetailByCoyIdOrderNo(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetServiceDetailByCoyIdOrderNo", request, cancellationToken);
        }

        public Task<object> GetServiceHeaderDetailByVivId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetServiceHeaderDetailByVivId", request, cancellationToken);
        }

        public Task<List<Lookup>> GetSparePartDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, object>("api/v1/PurchasingAPI/GetSparePartDetails", request, cancellationToken);
        }

        public Task<object> GetSparePartTypeByOrdTypes(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetSparePartTypeByOrdTypes", request, cancellationToken);
        }

        public Task<object> GetSparePartTypes(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetSparePartTypes", cancellationToken);
        }

        public Task<SummaryPurchaseOrderFreightCargo> GetSummaryPoDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<SummaryPurchaseOrderFreightCargo, object>("api/v1/PurchasingAPI/GetSummaryPoDetails", request, cancellationToken);
        }

        public Task<SummaryPurchaseOrderFreightCargo> GetSummaryPoFreightCargo(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<SummaryPurchaseOrderFreightCargo, object>("api/v1/PurchasingAPI/GetSummaryPoFreightCargo", request, cancellationToken);
        }

        public Task<object> GetSummaryPoFreightDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetSummaryPoFreightDetails", request, cancellationToken);
        }

        public Task<object> GetSummaryPoSupplier(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetSummaryPoSupplier", request, cancellationToken);
        }

        public Task<object> GetSupplierAssessmentDetail(object cmpId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetSupplierAssessmentDetail?cmpId={0}", cancellationToken, QueryString.Value(cmpId));
        }

        public Task<List<Lookup>> GetSupplierCategory(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/PurchasingAPI/GetSupplierCategory", cancellationToken);
        }

        public Task<List<Lookup>> GetSupplierCommodityTypes(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/PurchasingAPI/GetSupplierCommodityTypes", cancellationToken);
        }

        public Task<object> GetSupplierDetailById(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetSupplierDetailById", request, cancellationToken);
        }

        public Task<object> GetSupplierListByPurchaseOrder(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetSupplierListByPurchaseOrder", request, cancellationToken);
        }

        public Task<object> GetSupplierOrderLineDetail(object corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetSupplierOrderLineDetail", corePagedRequest, cancellationToken);
        }

        public Task<object> GetSupplierOrderLineList(object corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetSupplierOrderLineList", corePagedRequest, cancellationToken);
        }

        public Task<string> GetSupplierOrderNotes(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/PurchasingAPI/GetSupplierOrderNotes", request, cancellationToken);
        }

        public Task<object> GetSupplierOrderlineQuotes(object corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetSupplierOrderlineQuotes", corePagedRequest, cancellationToken);
        }

        public Task<object> GetSupplierRatingBreakdown(string cmpId, CancellationToken cancellationToken = default)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetSupplierRatingBreakdown?cmpId={0}", cancellationToken, QueryString.Value(cmpId));
        }

        public Task<object> GetSupplierVesselDeliveryFeedbackPaged(object corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetSupplierVesselDeliveryFeedbackPaged", corePagedRequest, cancellationToken);
        }

        public Task<List<PTOMPPMVesselComponentMappingDetail>> GetSystemAreaListForTree(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PTOMPPMVesselComponentMappingDetail>, object>("api/v1/PurchasingAPI/GetSystemAreaListForTree", request, cancellationToken);
        }

        public Task<object> GetTOMCategoryList(object filter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetTOMCategoryList", filter, cancellationToken);
        }

        public Task<object> GetTOMRoleDetailById(string roleId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetTOMRoleDetailById?roleId={0}", cancellationToken, QueryString.Value(roleId));
        }

        public Task<object> GetTOMRoleList(object req, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetTOMRoleList", req, cancellationToken);
        }

        public Task<object> GetTOMTypeDetailById(string parameter, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetTOMTypeDetailById?parameter={0}", cancellationToken, QueryString.Value(parameter));
        }

        public Task<object> GetTOMTypeList(object req, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetTOMTypeList", req, cancellationToken);
        }

        public Task<List<Lookup>> GetTaxCodesByCoyId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, object>("api/v1/PurchasingAPI/GetTaxCodesByCoyId", request, cancellationToken);
        }

        public Task<object> GetTechnicalDocumentsByCompanyAndOrder(object filter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetTechnicalDocumentsByCompanyAndOrder", filter, cancellationToken);
        }

        public Task<object> GetTechnicalDocumentsByPurchOrder(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetTechnicalDocumentsByPurchOrder", request, cancellationToken);
        }

        public Task<object> GetTrackedOrderByCoy(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetTrackedOrderByCoy", request, cancellationToken);
        }

        public Task<List<Lookup>> GetTransportModes(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/PurchasingAPI/GetTransportModes", cancellationToken);
        }

        public Task<object> GetUserEmailForEntityOrderAuthorization(EntityOrderAuthorizationDetail authorizationDetail, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, EntityOrderAuthorizationDetail>("api/v1/PurchasingAPI/GetUserEmailForEntityOrderAuthorization", authorizationDetail, cancellationToken);
        }

        public Task<UpdateResponse<bool>> GetVesselAccountCompanyInfo(string vesselId, CancellationToken cancellationToken = default)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/PurchasingAPI/GetVesselAccountCompanyInfo?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<object> GetVesselInventoryLocation(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetVesselInventoryLocation", request, cancellationToken);
        }

        public Task<object> GetVesselOrderLineDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetVesselOrderLineDetail", request, cancellationToken);
        }

        public Task<object> GetVesselOrderLineDetailForOrders(object requestConverter, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/GetVesselOrderLineDetailForOrders?requestConverter={0}", cancellationToken, QueryString.Value(requestConverter));
        }

        public Task<bool?> GetVesselOrderStatusStats(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool?, object>("api/v1/PurchasingAPI/GetVesselOrderStatusStats", request, cancellationToken);
        }

        public Task<object> GetVesselPartDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/GetVesselPartDetail", request, cancellationToken);
        }

        public Task<CreateRequisitionRequest> GetVesselRequisitionForCopy(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<CreateRequisitionRequest, object>("api/v1/PurchasingAPI/GetVesselRequisitionForCopy", request, cancellationToken);
        }

        public Task<CreateRequisitionRequest> GetVesselRequisitionForEdit(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<CreateRequisitionRequest, object>("api/v1/PurchasingAPI/GetVesselRequisitionForEdit", request, cancellationToken);
        }

        public Task<List<WarehouseDetails>> GetWarehousesByVessel(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<WarehouseDetails>, object>("api/v1/PurchasingAPI/GetWarehousesByVessel", request, cancellationToken);
        }

        public Task<object> InitiateFlightItineraryEmail(object parameters, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/InitiateFlightItineraryEmail", parameters, cancellationToken);
        }

        public Task<string> InsertChildCompanies(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/PurchasingAPI/InsertChildCompanies", request, cancellationToken);
        }

        public Task<string> InsertParentCompany(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/PurchasingAPI/InsertParentCompany", request, cancellationToken);
        }

        public Task<bool?> MapCatalogueItemAndInventory(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool?, object>("api/v1/PurchasingAPI/MapCatalogueItemAndInventory", request, cancellationToken);
        }

        public Task<object> MapEntPurchaseSpareComponent(object req, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/MapEntPurchaseSpareComponent", req, cancellationToken);
        }

        public Task<bool> MapTOMCategoryListToRole(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/PurchasingAPI/MapTOMCategoryListToRole", request, cancellationToken);
        }

        public Task<bool> MapTOMRoleListToCategory(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/PurchasingAPI/MapTOMRoleListToCategory", request, cancellationToken);
        }

        public Task<bool> MapUserListToTOMRole(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/PurchasingAPI/MapUserListToTOMRole", request, cancellationToken);
        }

        public Task<string> ProcessIHMExtractExcelExport(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/PurchasingAPI/ProcessIHMExtractExcelExport", request, cancellationToken);
        }

        public Task<object> ReceiveCertForServiceOrders(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/ReceiveCertForServiceOrders", request, cancellationToken);
        }

        public Task<object> ReceiveCertificateForOrderLine(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/ReceiveCertificateForOrderLine", request, cancellationToken);
        }

        public Task<object> RemoveOrderLineItems(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/RemoveOrderLineItems", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> RequestAdditionalInfo(object req, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/PurchasingAPI/RequestAdditionalInfo", req, cancellationToken);
        }

        public Task<string> SaveCategoryDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/PurchasingAPI/SaveCategoryDetail", request, cancellationToken);
        }

        public Task<object> SaveChaseSetting(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/SaveChaseSetting", entity, cancellationToken);
        }

        public Task<object> SaveCompanyCertificate(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/SaveCompanyCertificate", request, cancellationToken);
        }

        public Task<bool> SaveCompanyCommodities(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/PurchasingAPI/SaveCompanyCommodities", request, cancellationToken);
        }

        public Task<object> SaveCompanyCompliance(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/SaveCompanyCompliance", request, cancellationToken);
        }

        public Task<bool> SaveCompanyContact(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/PurchasingAPI/SaveCompanyContact", entity, cancellationToken);
        }

        public Task<bool> SaveCompanyContracts(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/PurchasingAPI/SaveCompanyContracts", request, cancellationToken);
        }

        public Task<bool> SaveCompanyCurrency(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/PurchasingAPI/SaveCompanyCurrency", request, cancellationToken);
        }

        public Task<List<Lookup>> SaveCompanyDetails(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, object>("api/v1/PurchasingAPI/SaveCompanyDetails", entity, cancellationToken);
        }

        public Task<object> SaveCompanyDiscount(object req, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/SaveCompanyDiscount", req, cancellationToken);
        }

        public Task<bool> SaveCompanyPorts(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/PurchasingAPI/SaveCompanyPorts", request, cancellationToken);
        }

        public Task<object> SaveCompanyProcurementDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/SaveCompanyProcurementDetail", entity, cancellationToken);
        }

        public Task<bool> SaveDeliveryAddress(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/PurchasingAPI/SaveDeliveryAddress", entity, cancellationToken);
        }

        public Task<bool> SaveDocumentAuditLogForEntityComparator(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/PurchasingAPI/SaveDocumentAuditLogForEntityComparator", request, cancellationToken);
        }

        public Task<object> SaveEntSparePartDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/SaveEntSparePartDetail", request, cancellationToken);
        }

        public Task<object> SaveEntityMemoOrderNote(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/SaveEntityMemoOrderNote", request, cancellationToken);
        }

        public Task<object> SaveEntityOrderHeaderDetail(object req, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/SaveEntityOrderHeaderDetail", req, cancellationToken);
        }

        public Task<object> SaveEntityOrderTrackingDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/SaveEntityOrderTrackingDetail", request, cancellationToken);
        }

        public Task<object> SaveEntityService(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/SaveEntityService", request, cancellationToken);
        }

        public Task<object> SaveEntitySparePartDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/SaveEntitySparePartDetail", request, cancellationToken);
        }

        public Task<object> SaveEntityTechnicalDocument(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/SaveEntityTechnicalDocument", request, cancellationToken);
        }

        public Task<object> SaveFreightOrderTransportDetails(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/SaveFreightOrderTransportDetails", entity, cancellationToken);
        }

        public Task<object> SaveInvoiceAddress(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/SaveInvoiceAddress", request, cancellationToken);
        }

        public Task<bool> SaveMemoOrderNote(object memo, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/PurchasingAPI/SaveMemoOrderNote?memo={0}", cancellationToken, QueryString.Value(memo));
        }

        public Task<UpdateResponse<bool>> SaveOrderHeaderDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/PurchasingAPI/SaveOrderHeaderDetail", entity, cancellationToken);
        }

        public Task<object> SaveOrderMemoDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/SaveOrderMemoDetail", request, cancellationToken);
        }

        public Task<bool> SavePTOMPartTypeAndCategory(object parts, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/PurchasingAPI/SavePTOMPartTypeAndCategory?parts={0}", cancellationToken, QueryString.Value(parts));
        }

        public Task<object> SaveReceiptOfOrder(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/SaveReceiptOfOrder", request, cancellationToken);
        }

        public Task<bool> SaveSystemAreaTypeAndCategory(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/PurchasingAPI/SaveSystemAreaTypeAndCategory", request, cancellationToken);
        }

        public Task<string> SaveTOMRoleDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/PurchasingAPI/SaveTOMRoleDetail", entity, cancellationToken);
        }

        public Task<object> SaveTOMTypeDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/SaveTOMTypeDetail", entity, cancellationToken);
        }

        public Task<object> SaveTechnicalDocument(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/SaveTechnicalDocument", request, cancellationToken);
        }

        public Task<UpdateResponse<TechnicalDocument>> SaveTechnicalDocumentDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<TechnicalDocument>, object>("api/v1/PurchasingAPI/SaveTechnicalDocumentDetails", request, cancellationToken);
        }

        public Task<object> SearchEntityComponentPaged(object corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/SearchEntityComponentPaged", corePagedRequest, cancellationToken);
        }

        public Task<object> SearchEntityPurchaseOrderPaged(object ssp, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/SearchEntityPurchaseOrderPaged?ssp={0}", cancellationToken, QueryString.Value(ssp));
        }

        public Task<object> SearchEntitySparePartDetail(object temp, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/SearchEntitySparePartDetail?temp={0}", cancellationToken, QueryString.Value(temp));
        }

        public Task<object> SearchPTOMPartList(object requestObject, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/SearchPTOMPartList?requestObject={0}", cancellationToken, QueryString.Value(requestObject));
        }

        public Task<List<Lookup>> SearchProjectsByDescription(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, object>("api/v1/PurchasingAPI/SearchProjectsByDescription", request, cancellationToken);
        }

        public Task<object> SearchPurchaseOrdersPaged(object corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/SearchPurchaseOrdersPaged", corePagedRequest, cancellationToken);
        }

        public Task<bool> UpdateDeliverySummary(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/PurchasingAPI/UpdateDeliverySummary", entity, cancellationToken);
        }

        public Task<bool> UpdateEntInvComparatorDetail(object invoiceRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/PurchasingAPI/UpdateEntInvComparatorDetail", invoiceRequest, cancellationToken);
        }

        public Task<object> UpdateEntInvUnmatchedInvoice(object value, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/PurchasingAPI/UpdateEntInvUnmatchedInvoice?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<object> UpdateEntityDeliverySummary(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/UpdateEntityDeliverySummary", entity, cancellationToken);
        }

        public Task<object> UpdateOrderLinesDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/UpdateOrderLinesDetail", request, cancellationToken);
        }

        public Task<object> UpsertCompanyAssociate(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/UpsertCompanyAssociate", request, cancellationToken);
        }

        public Task<object> ValidateCatalogue(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/PurchasingAPI/ValidateCatalogue", request, cancellationToken);
        }
    }
}
