using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.CompanyMaintainer;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.Shipsure.CommonOCR;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.MessageTypes;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.VesselVersionMaintainer.Request;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the ShipsureMaintainerAPI web API.
    /// </summary>
    public interface IShipsureMaintainerService
    {
        /// <summary>
        /// POST api/v1/ShipsureMaintainerAPI/AddEditCompanyNoteDetails
        /// </summary>
        Task<bool> AddEditCompanyNoteDetails(CompanyNotesRequest request);

        /// <summary>
        /// POST api/v1/ShipsureMaintainerAPI/CancelBankDetailsVettingRequest
        /// </summary>
        Task<UpdateResponse<bool>> CancelBankDetailsVettingRequest(object entity);

        /// <summary>
        /// POST api/v1/ShipsureMaintainerAPI/CancelOrCloseCompanyServices
        /// </summary>
        Task<bool> CancelOrCloseCompanyServices(CompanyServiceStatusChangeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ShipsureMaintainerAPI/CompanyDetailsByCmpId
        /// </summary>
        Task<CompanyRequestDetails> CompanyDetailsByCmpId(string destinationCompanyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ShipsureMaintainerAPI/DeleteAccountPayableGroups
        /// </summary>
        Task<UpdateResponse<bool>> DeleteAccountPayableGroups(object entity);

        /// <summary>
        /// POST api/v1/ShipsureMaintainerAPI/DeleteAdministrationSupplierInvoice
        /// </summary>
        Task<bool> DeleteAdministrationSupplierInvoice(List<CrewAdministrationSupplierDetails> administrationList);

        /// <summary>
        /// POST api/v1/ShipsureMaintainerAPI/DeleteBankDetails
        /// </summary>
        Task<UpdateResponse<bool>> DeleteBankDetails(VixAccountDetails entity);

        /// <summary>
        /// GET api/v1/ShipsureMaintainerAPI/DeleteCompanyDocumentsV2
        /// </summary>
        Task<APIUpdateResponse> DeleteCompanyDocumentsV2(string documentMetadataId);

        /// <summary>
        /// POST api/v1/ShipsureMaintainerAPI/EditDocumentDetails
        /// </summary>
        Task<APIUpdateResponse> EditDocumentDetails(EditDocumentRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ShipsureMaintainerAPI/GetAccountPayableGroups
        /// </summary>
        Task<List<AccountPayableGroup>> GetAccountPayableGroups();

        /// <summary>
        /// GET api/v1/ShipsureMaintainerAPI/GetAccountPayableGroupsForMap
        /// </summary>
        Task<List<AccountPayableGroupDetails>> GetAccountPayableGroupsForMap(string companyId);

        /// <summary>
        /// GET api/v1/ShipsureMaintainerAPI/GetAllAvailableClientCompanies
        /// </summary>
        Task<List<Lookup>> GetAllAvailableClientCompanies(object value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ShipsureMaintainerAPI/GetAllVettingCategory
        /// </summary>
        Task<List<Lookup>> GetAllVettingCategory(bool value);

        /// <summary>
        /// POST api/v1/ShipsureMaintainerAPI/GetApplicableDocType
        /// </summary>
        Task<List<ApplicableDocumentTypeResponseDTO>> GetApplicableDocType(ApplicableDocumentTypeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ShipsureMaintainerAPI/GetApplicationList
        /// </summary>
        Task<List<EvraTo.Framework.Common.Model.ShipsureMaintainer.VesselVersionMaintainer.Request.ApplicationDetails>> GetApplicationList();

        /// <summary>
        /// GET api/v1/ShipsureMaintainerAPI/GetAssignedCustomerDetailsByCompanyId
        /// </summary>
        Task<List<AssignedCustomersDetails>> GetAssignedCustomerDetailsByCompanyId(string companyId);

        /// <summary>
        /// GET api/v1/ShipsureMaintainerAPI/GetAvailableCategoriesForUser
        /// </summary>
        Task<List<Lookup>> GetAvailableCategoriesForUser(string selectedUserId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ShipsureMaintainerAPI/GetBankDetailForChildBankList
        /// </summary>
        Task<List<Lookup>> GetBankDetailForChildBankList(BankAccountRequest request);

        /// <summary>
        /// POST api/v1/ShipsureMaintainerAPI/GetBankDetailsByBadIdAndVRId
        /// </summary>
        Task<VixAccountDetails> GetBankDetailsByBadIdAndVRId(BankAccountRequest request);

        /// <summary>
        /// POST api/v1/ShipsureMaintainerAPI/GetBankDetailsByCompanyId
        /// </summary>
        Task<List<VixAccountDetails>> GetBankDetailsByCompanyId(BankAccountRequest request);

        /// <summary>
        /// POST api/v1/ShipsureMaintainerAPI/GetBillingAddressByCompanyId
        /// </summary>
        Task<BillingAddress> GetBillingAddressByCompanyId(BankAccountRequest request);

        /// <summary>
        /// GET api/v1/ShipsureMaintainerAPI/GetCASApprovedDetailsByCompanyId
        /// </summary>
        Task<CompanyOCRDetails> GetCASApprovedDetailsByCompanyId(string companyId);

        /// <summary>
        /// POST api/v1/ShipsureMaintainerAPI/GetChangeHistory
        /// </summary>
        Task<List<VixAccountDetails>> GetChangeHistory(BankAccountRequest request);

        /// <summary>
        /// GET api/v1/ShipsureMaintainerAPI/GetCmpContactTypes
        /// </summary>
        Task<List<CmpContactType>> GetCmpContactTypes(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ShipsureMaintainerAPI/GetCmpNotesByCmpId
        /// </summary>
        Task<IEnumerable<MDMCompanyNotesDetails>> GetCmpNotesByCmpId(object cmpId);

        /// <summary>
        /// GET api/v1/ShipsureMaintainerAPI/GetCompanyAccountPayableGroups
        /// </summary>
        Task<List<AccountPayableGroupDetails>> GetCompanyAccountPayableGroups(string companyId);

        /// <summary>
        /// GET api/v1/ShipsureMaintainerAPI/GetCompanyAddressByCoyCmpId
        /// </summary>
        Task<CompanyAddress> GetCompanyAddressByCoyCmpId(string cmpCoyId, string companyId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ShipsureMaintainerAPI/GetCompanyCurrencyListByCoyId
        /// </summary>
        Task<List<string>> GetCompanyCurrencyListByCoyId(object accountingCompanyId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ShipsureMaintainerAPI/GetCompanyDetailsById
        /// </summary>
        Task<CompanyResponse> GetCompanyDetailsById(string cmpId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ShipsureMaintainerAPI/GetCompanyDocumentList
        /// </summary>
        Task<List<DocumentDetailsDTO>> GetCompanyDocumentList(GetDocumentsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ShipsureMaintainerAPI/GetCompanyEntityDetails
        /// </summary>
        Task<CompanyEntityDetails> GetCompanyEntityDetails(string selectedSupplierId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ShipsureMaintainerAPI/GetCompanyPrimaryDetails
        /// </summary>
        Task<CompanyPrimaryDetailsResponse> GetCompanyPrimaryDetails(string companyId);

        /// <summary>
        /// POST api/v1/ShipsureMaintainerAPI/GetCompanyRejectionReasons
        /// </summary>
        Task<List<Lookup>> GetCompanyRejectionReasons(List<string> items, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ShipsureMaintainerAPI/GetCompanySearchResponseById
        /// </summary>
        Task<CompanySearchResponse> GetCompanySearchResponseById(string id);

        /// <summary>
        /// GET api/v1/ShipsureMaintainerAPI/GetCompanyServiceAndClientsMapping
        /// </summary>
        Task<List<Lookup>> GetCompanyServiceAndClientsMapping(string companyId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ShipsureMaintainerAPI/GetCompanyServices
        /// </summary>
        Task<List<CompanyService>> GetCompanyServices(string companyId, CancellationToken cancellationToken = default);

        /// <summary>
        /// GET api/v1/ShipsureMaintainerAPI/GetCompanyTypeDetailsByCompanyId
        /// </summary>
        Task<CompanyTypeDetails> GetCompanyTypeDetailsByCompanyId(string companyId);

        /// <summary>
        /// GET api/v1/ShipsureMaintainerAPI/GetCompanyTypeList
        /// </summary>
        Task<List<Lookup>> GetCompanyTypeList(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ShipsureMaintainerAPI/GetCompanyTypes
        /// </summary>
        Task<List<CompanyType>> GetCompanyTypes();

        /// <summary>
        /// GET api/v1/ShipsureMaintainerAPI/GetCompanyWithPaths
        /// </summary>
        Task<CompanyEntityDetails> GetCompanyWithPaths(string companyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ShipsureMaintainerAPI/GetCreditControlDetailsByCompanyId
        /// </summary>
        Task<CreditControlDetails> GetCreditControlDetailsByCompanyId(BankAccountRequest request);

        /// <summary>
        /// GET api/v1/ShipsureMaintainerAPI/GetCreditControlHistoryDetailsByCompanyId
        /// </summary>
        Task<List<CreditControlDetails>> GetCreditControlHistoryDetailsByCompanyId(string companyId);

        /// <summary>
        /// POST api/v1/ShipsureMaintainerAPI/GetCreditControlRequestDetailsByCompanyId
        /// </summary>
        Task<List<CreditControlDetails>> GetCreditControlRequestDetailsByCompanyId(CreditControlRequestDetails creditControlRequestDetails);

        /// <summary>
        /// GET api/v1/ShipsureMaintainerAPI/GetCrewAdministrationListByCompanyId
        /// </summary>
        Task<List<CrewAdministrationSupplierDetails>> GetCrewAdministrationListByCompanyId(string companyId);

        /// <summary>
        /// GET api/v1/ShipsureMaintainerAPI/GetDocumentCounts
        /// </summary>
        Task<List<DocumentStatusResponse>> GetDocumentCounts(object value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ShipsureMaintainerAPI/GetFNCrewTypes
        /// </summary>
        Task<List<Lookup>> GetFNCrewTypes();

        /// <summary>
        /// GET api/v1/ShipsureMaintainerAPI/GetIBANDetails
        /// </summary>
        Task<IBANValidateResponse> GetIBANDetails(string history);

        /// <summary>
        /// GET api/v1/ShipsureMaintainerAPI/GetMappedCategoriesForUser
        /// </summary>
        Task<List<Lookup>> GetMappedCategoriesForUser(string selectedUserId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ShipsureMaintainerAPI/GetOCRAssignedEmailAddressByCompanyId
        /// </summary>
        Task<List<EmailAddressDetails>> GetOCRAssignedEmailAddressByCompanyId(string companyId);

        /// <summary>
        /// GET api/v1/ShipsureMaintainerAPI/GetOCRBillingCompanyEmailAddressByCompanyId
        /// </summary>
        Task<List<EmailAddressDetails>> GetOCRBillingCompanyEmailAddressByCompanyId(string companyId);

        /// <summary>
        /// POST api/v1/ShipsureMaintainerAPI/GetOfficeListByType
        /// </summary>
        Task<List<Lookup>> GetOfficeListByType(List<CompanyTypeEnum> items, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ShipsureMaintainerAPI/GetServicesByCompanyIdV2
        /// </summary>
        Task<List<SearchCompanyServicesByCompanyIdResponse>> GetServicesByCompanyIdV2(string cmpId);

        /// <summary>
        /// GET api/v1/ShipsureMaintainerAPI/GetSubAccountPayableGroups
        /// </summary>
        Task<List<AccountPayableGroup>> GetSubAccountPayableGroups(string parentAccountPayableGroupId);

        /// <summary>
        /// GET api/v1/ShipsureMaintainerAPI/GetTableAttributesForInvoicing
        /// </summary>
        Task<List<TableAttribute>> GetTableAttributesForInvoicing(int t_ACC_TEMPORARY_INV_HDR);

        /// <summary>
        /// GET api/v1/ShipsureMaintainerAPI/GetTemplateListByCategoryId
        /// </summary>
        Task<List<VettingDefaultTemplate>> GetTemplateListByCategoryId(string categoryId);

        /// <summary>
        /// POST api/v1/ShipsureMaintainerAPI/GetVesselVersionList
        /// </summary>
        Task<IEnumerable<VesselVersionDetails>> GetVesselVersionList(VesselVersionSearchRequest request);

        /// <summary>
        /// GET api/v1/ShipsureMaintainerAPI/GetVettingAttributeDetailsByType
        /// </summary>
        Task<List<VettingAttributeDetails>> GetVettingAttributeDetailsByType(string value);

        /// <summary>
        /// GET api/v1/ShipsureMaintainerAPI/GetVettingAttributesByType
        /// </summary>
        Task<List<VettingAttributeDetails>> GetVettingAttributesByType(string value);

        /// <summary>
        /// GET api/v1/ShipsureMaintainerAPI/GetVettingCategories
        /// </summary>
        Task<List<VettingCategoryDetails>> GetVettingCategories();

        /// <summary>
        /// GET api/v1/ShipsureMaintainerAPI/GetVettingCategoryServices
        /// </summary>
        Task<List<VettingCategoryServiceResult>> GetVettingCategoryServices();

        /// <summary>
        /// GET api/v1/ShipsureMaintainerAPI/IsMakerAttached
        /// </summary>
        Task<bool> IsMakerAttached(string companyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ShipsureMaintainerAPI/MapCategoriesToUser
        /// </summary>
        Task<bool> MapCategoriesToUser(EvraTo.Framework.Common.Model.MapCategoriesToUserRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ShipsureMaintainerAPI/SaveAccountPayableGroups
        /// </summary>
        Task<AccountPayableGroupResult> SaveAccountPayableGroups(object entity);

        /// <summary>
        /// POST api/v1/ShipsureMaintainerAPI/SaveCmpSupplierClientMapping
        /// </summary>
        Task<UpdateResponse<bool>> SaveCmpSupplierClientMapping(CmpClientSupplierMappingRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ShipsureMaintainerAPI/SaveCompanyAccountPayableGroup
        /// </summary>
        Task<bool> SaveCompanyAccountPayableGroup(SaveCompanyAccountPayableRequest request);

        /// <summary>
        /// POST api/v1/ShipsureMaintainerAPI/SaveCompanyBankDetails
        /// </summary>
        Task<UpdateResponse<string>> SaveCompanyBankDetails(object entity);

        /// <summary>
        /// POST api/v1/ShipsureMaintainerAPI/SaveCompanyPaymentTerms
        /// </summary>
        Task<CompanyPayment> SaveCompanyPaymentTerms(CompanyPayment companyPayment);

        /// <summary>
        /// POST api/v1/ShipsureMaintainerAPI/SaveCompanyServicesV2
        /// </summary>
        Task<bool> SaveCompanyServicesV2(SaveCompanyServicesV2Request request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ShipsureMaintainerAPI/SaveCreditControlDetails
        /// </summary>
        Task<UpdateResponse<bool>> SaveCreditControlDetails(object entity);

        /// <summary>
        /// POST api/v1/ShipsureMaintainerAPI/SaveCrewAdministrationDetails
        /// </summary>
        Task<UpdateResponse<CrewAdministrationSupplierDetails>> SaveCrewAdministrationDetails(object entity);

        /// <summary>
        /// POST api/v1/ShipsureMaintainerAPI/SaveOcrAssignedCustomerDetails
        /// </summary>
        Task<UpdateResponse<string>> SaveOcrAssignedCustomerDetails(SaveOcrAssignedCustomerRequest request);

        /// <summary>
        /// POST api/v1/ShipsureMaintainerAPI/SaveOcrCompanyEmailAddress
        /// </summary>
        Task<UpdateResponse<string>> SaveOcrCompanyEmailAddress(SaveOcrEmailAddressRequest request);

        /// <summary>
        /// POST api/v1/ShipsureMaintainerAPI/SearchCompaniesPaged
        /// </summary>
        Task<PagedResponse<List<CompanySearchResponse>>> SearchCompaniesPaged(SearchCompaniesPagedRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ShipsureMaintainerAPI/SearchMultiCompaniesPaged
        /// </summary>
        Task<PagedResponse<List<CompanySearchResponse>>> SearchMultiCompaniesPaged(SearchMultiCompaniesPagedRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ShipsureMaintainerAPI/SearchRelatedCompaniesPaged
        /// </summary>
        Task<PagedResponse<List<RelatedCompanySearchResponse>>> SearchRelatedCompaniesPaged(SearchRelatedCompaniesPagedRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ShipsureMaintainerAPI/UploadDocument
        /// </summary>
        Task<APIUpdateResponse> UploadDocument(UploadDocumentRequest request);

        /// <summary>
        /// POST api/v1/ShipsureMaintainerAPI/ValidateIBANNumber
        /// </summary>
        Task<IBANValidateResponse> ValidateIBANNumber(IBANNoValidateRequest request);

        /// <summary>
        /// POST api/v1/ShipsureMaintainerAPI/ValidateIBANNumberAndUpdateSourceTable
        /// </summary>
        Task<IBANValidateResponse> ValidateIBANNumberAndUpdateSourceTable(IBANNoValidateRequest request);
    }
}
