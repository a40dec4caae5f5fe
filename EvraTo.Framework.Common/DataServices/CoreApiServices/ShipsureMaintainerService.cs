/*
 * Exposes each action of the ShipsureMaintainerAPI web API as one method that only forwards to the
 * WebApiService base and returns that call's Task unawaited. There is no local logic, caching,
 * validation or retry. Simple reads go through Get, with arguments packed into the route's query
 * string. Writes, lookups keyed by a request object, and list-valued inputs go through PostAsJSon,
 * which sends the argument as the JSON body. In both helpers the first generic argument is the
 * type the reply is read into. The constructor fixes the base address and the token requirement
 * once, so every method shares that setup and the caller owns awaiting and error handling.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.CompanyMaintainer;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.Shipsure.CommonOCR;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.MessageTypes;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.VesselVersionMaintainer.Request;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the ShipsureMaintainerAPI web API at the address in appSettings["ShipsureMaintainerService"].
    /// </summary>
    public class ShipsureMaintainerService : WebApiService, IShipsureMaintainerService
    {
        /// <summary>
        /// The base address is read from the ShipsureMaintainerService appSettings key once, here.
        /// A missing key makes the indexer return null, and that null is what the base receives.
        /// Because the value is captured at construction, a changed setting takes effect only for
        /// new instances. requiresToken is true and the given AccessToken is passed on, so every
        /// call made through this instance depends on that token.
        /// </summary>
        public ShipsureMaintainerService(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["ShipsureMaintainerService"], requiresToken: true, token, logger)
        {
        }

        public Task<bool> AddEditCompanyNoteDetails(CompanyNotesRequest request)
        {
            // The request is posted as the JSON body and the reply is read as a bool.
            // CancellationToken.None can never be signalled, so once started the call cannot be
            // cancelled by the caller. Every method here without a token parameter behaves the
            // same way.
            return this.PostAsJSon<bool, CompanyNotesRequest>("api/v1/ShipsureMaintainerAPI/AddEditCompanyNoteDetails", request, CancellationToken.None);
        }

        /// <summary>
        /// The parameter is typed object, so the body is whatever runtime type the caller passes.
        /// The compiler checks no shape, and a mismatch can only show up on the server side. The
        /// reply is an UpdateResponse wrapping a bool rather than a bare bool.
        /// </summary>
        public Task<UpdateResponse<bool>> CancelBankDetailsVettingRequest(object entity)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/ShipsureMaintainerAPI/CancelBankDetailsVettingRequest", entity, CancellationToken.None);
        }

        /// <summary>
        /// Unlike the methods above, this one forwards the caller's token, so the caller can
        /// abandon the request.
        /// </summary>
        public Task<bool> CancelOrCloseCompanyServices(CompanyServiceStatusChangeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, CompanyServiceStatusChangeRequest>("api/v1/ShipsureMaintainerAPI/CancelOrCloseCompanyServices", request, cancellationToken);
        }

        public Task<CompanyRequestDetails> CompanyDetailsByCmpId(string destinationCompanyId, CancellationToken cancellationToken)
        {
            // The {0} placeholder in the route pairs with the single QueryString.Value argument.
            // In this Get overload the token comes before the value arguments, so adding a query
            // value means appending after the token, not before it.
            return this.Get<CompanyRequestDetails>("api/v1/ShipsureMaintainerAPI/CompanyDetailsByCmpId?destinationCompanyId={0}", cancellationToken, QueryString.Value(destinationCompanyId));
        }

        public Task<UpdateResponse<bool>> DeleteAccountPayableGroups(object entity)
        {
            // Sent as a POST with an untyped body even though it deletes. The reply is
            // UpdateResponse of bool, matching the other bank and vetting write calls.
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/ShipsureMaintainerAPI/DeleteAccountPayableGroups", entity, CancellationToken.None);
        }

        public Task<bool> DeleteAdministrationSupplierInvoice(List<CrewAdministrationSupplierDetails> administrationList)
        {
            // The whole list is posted as one JSON array body. An empty list is still sent, and
            // what the server does with it is decided there.
            return this.PostAsJSon<bool, List<CrewAdministrationSupplierDetails>>("api/v1/ShipsureMaintainerAPI/DeleteAdministrationSupplierInvoice", administrationList, CancellationToken.None);
        }

        public Task<UpdateResponse<bool>> DeleteBankDetails(VixAccountDetails entity)
        {
            // Unlike CancelBankDetailsVettingRequest, this takes a typed VixAccountDetails, so the
            // body shape is checked at compile time.
            return this.PostAsJSon<UpdateResponse<bool>, VixAccountDetails>("api/v1/ShipsureMaintainerAPI/DeleteBankDetails", entity, CancellationToken.None);
        }

        public Task<APIUpdateResponse> DeleteCompanyDocumentsV2(string documentMetadataId)
        {
            // The delete is issued as a GET, with the id carried in the query string. This Get
            // overload takes no token, so the call cannot be cancelled.
            return this.Get<APIUpdateResponse>("api/v1/ShipsureMaintainerAPI/DeleteCompanyDocumentsV2?documentMetadataId={0}", QueryString.Value(documentMetadataId));
        }

        public Task<APIUpdateResponse> EditDocumentDetails(EditDocumentRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<APIUpdateResponse, EditDocumentRequest>("api/v1/ShipsureMaintainerAPI/EditDocumentDetails", request, cancellationToken);
        }

        public Task<List<AccountPayableGroup>> GetAccountPayableGroups()
        {
            // No query values and no token: only the route string is passed to Get.
            return this.Get<List<AccountPayableGroup>>("api/v1/ShipsureMaintainerAPI/GetAccountPayableGroups");
        }

        public Task<List<AccountPayableGroupDetails>> GetAccountPayableGroupsForMap(string companyId)
        {
            // The single companyId value fills the {0} placeholder through QueryString.Value, as
            // in the other one-value lookups.
            return this.Get<List<AccountPayableGroupDetails>>("api/v1/ShipsureMaintainerAPI/GetAccountPayableGroupsForMap?companyId={0}", QueryString.Value(companyId));
        }

        public Task<List<Lookup>> GetAllAvailableClientCompanies(object value, CancellationToken cancellationToken)
        {
            // value is typed object, so any runtime type can be put into the query string,
            // whatever QueryString.Value makes of it.
            return this.Get<List<Lookup>>("api/v1/ShipsureMaintainerAPI/GetAllAvailableClientCompanies?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<List<Lookup>> GetAllVettingCategory(bool value)
        {
            // A bool is passed straight to QueryString.Value, so the text form of true or false
            // ends up in the query.
            return this.Get<List<Lookup>>("api/v1/ShipsureMaintainerAPI/GetAllVettingCategory?value={0}", QueryString.Value(value));
        }

        public Task<List<ApplicableDocumentTypeResponseDTO>> GetApplicableDocType(ApplicableDocumentTypeRequest request, CancellationToken cancellationToken)
        {
            // A lookup sent as a POST: the filter travels in the JSON body instead of the query
            // string, and the caller's token is forwarded.
            return this.PostAsJSon<List<ApplicableDocumentTypeResponseDTO>, ApplicableDocumentTypeRequest>("api/v1/ShipsureMaintainerAPI/GetApplicableDocType", request, cancellationToken);
        }

        public Task<List<EvraTo.Framework.Common.Model.ShipsureMaintainer.VesselVersionMaintainer.Request.ApplicationDetails>> GetApplicationList()
        {
            // ApplicationDetails is fully qualified, so the result binds to the
            // VesselVersionMaintainer.Request type whatever other imported namespaces contain.
            return this.Get<List<EvraTo.Framework.Common.Model.ShipsureMaintainer.VesselVersionMaintainer.Request.ApplicationDetails>>("api/v1/ShipsureMaintainerAPI/GetApplicationList");
        }

        public Task<List<AssignedCustomersDetails>> GetAssignedCustomerDetailsByCompanyId(string companyId)
        {
            return this.Get<List<AssignedCustomersDetails>>("api/v1/ShipsureMaintainerAPI/GetAssignedCustomerDetailsByCompanyId?companyId={0}", QueryString.Value(companyId));
        }

        public Task<List<Lookup>> GetAvailableCategoriesForUser(string selectedUserId, CancellationToken cancellationToken)
        {
            // Paired with GetMappedCategoriesForUser and MapCategoriesToUser further down. All
            // three key on the selected user: this one reads what can still be assigned, that one
            // reads what is assigned, and MapCategoriesToUser writes the mapping.
            return this.Get<List<Lookup>>("api/v1/ShipsureMaintainerAPI/GetAvailableCategoriesForUser?selectedUserId={0}", cancellationToken, QueryString.Value(selectedUserId));
        }

        public Task<List<Lookup>> GetBankDetailForChildBankList(BankAccountRequest request)
        {
            // This and the next four bank, billing and history lookups all post a
            // BankAccountRequest body. The same request type carries the filter for each, and only
            // the route and the reply type differ.
            return this.PostAsJSon<List<Lookup>, BankAccountRequest>("api/v1/ShipsureMaintainerAPI/GetBankDetailForChildBankList", request, CancellationToken.None);
        }

        public Task<VixAccountDetails> GetBankDetailsByBadIdAndVRId(BankAccountRequest request)
        {
            // Returns a single VixAccountDetails, whereas GetBankDetailsByCompanyId and
            // GetChangeHistory return lists of the same type.
            return this.PostAsJSon<VixAccountDetails, BankAccountRequest>("api/v1/ShipsureMaintainerAPI/GetBankDetailsByBadIdAndVRId", request, CancellationToken.None);
        }

        public Task<List<VixAccountDetails>> GetBankDetailsByCompanyId(BankAccountRequest request)
        {
            return this.PostAsJSon<List<VixAccountDetails>, BankAccountRequest>("api/v1/ShipsureMaintainerAPI/GetBankDetailsByCompanyId", request, CancellationToken.None);
        }

        public Task<BillingAddress> GetBillingAddressByCompanyId(BankAccountRequest request)
        {
            // The billing address is fetched with the bank request type, so callers build a
            // BankAccountRequest even though no bank data is read.
            return this.PostAsJSon<BillingAddress, BankAccountRequest>("api/v1/ShipsureMaintainerAPI/GetBillingAddressByCompanyId", request, CancellationToken.None);
        }

        public Task<CompanyOCRDetails> GetCASApprovedDetailsByCompanyId(string companyId)
        {
            return this.Get<CompanyOCRDetails>("api/v1/ShipsureMaintainerAPI/GetCASApprovedDetailsByCompanyId?companyId={0}", QueryString.Value(companyId));
        }

        public Task<List<VixAccountDetails>> GetChangeHistory(BankAccountRequest request)
        {
            return this.PostAsJSon<List<VixAccountDetails>, BankAccountRequest>("api/v1/ShipsureMaintainerAPI/GetChangeHistory", request, CancellationToken.None);
        }

        public Task<List<CmpContactType>> GetCmpContactTypes(CancellationToken cancellationToken)
        {
            return this.Get<List<CmpContactType>>("api/v1/ShipsureMaintainerAPI/GetCmpContactTypes", cancellationToken);
        }

        public Task<IEnumerable<MDMCompanyNotesDetails>> GetCmpNotesByCmpId(object cmpId)
        {
            // The reply is read as IEnumerable instead of List. cmpId is typed object and goes
            // into the query through QueryString.Value.
            return this.Get<IEnumerable<MDMCompanyNotesDetails>>("api/v1/ShipsureMaintainerAPI/GetCmpNotesByCmpId?cmpId={0}", QueryString.Value(cmpId));
        }

        public Task<List<AccountPayableGroupDetails>> GetCompanyAccountPayableGroups(string companyId)
        {
            return this.Get<List<AccountPayableGroupDetails>>("api/v1/ShipsureMaintainerAPI/GetCompanyAccountPayableGroups?companyId={0}", QueryString.Value(companyId));
        }

        public Task<CompanyAddress> GetCompanyAddressByCoyCmpId(string cmpCoyId, string companyId, CancellationToken cancellationToken)
        {
            // Two placeholders: {0} pairs with cmpCoyId and {1} with companyId, by argument order.
            // Swapping the two QueryString.Value arguments would swap the query values sent.
            return this.Get<CompanyAddress>("api/v1/ShipsureMaintainerAPI/GetCompanyAddressByCoyCmpId?cmpCoyId={0}&companyId={1}", cancellationToken, QueryString.Value(cmpCoyId), QueryString.Value(companyId));
        }

        public Task<List<string>> GetCompanyCurrencyListByCoyId(object accountingCompanyId, CancellationToken cancellationToken)
        {
            // Reads a plain list of strings. The id is typed object, so its query text depends on
            // the runtime type passed in.
            return this.Get<List<string>>("api/v1/ShipsureMaintainerAPI/GetCompanyCurrencyListByCoyId?accountingCompanyId={0}", cancellationToken, QueryString.Value(accountingCompanyId));
        }

        public Task<CompanyResponse> GetCompanyDetailsById(string cmpId, CancellationToken cancellationToken)
        {
            return this.Get<CompanyResponse>("api/v1/ShipsureMaintainerAPI/GetCompanyDetailsById?cmpId={0}", cancellationToken, QueryString.Value(cmpId));
        }

        public Task<List<DocumentDetailsDTO>> GetCompanyDocumentList(GetDocumentsRequest request, CancellationToken cancellationToken)
        {
            // The document list filter is posted as a GetDocumentsRequest body. The result type is
            // the DocumentDetailsDTO list, not the document-status shape used by
            // GetDocumentCounts.
            return this.PostAsJSon<List<DocumentDetailsDTO>, GetDocumentsRequest>("api/v1/ShipsureMaintainerAPI/GetCompanyDocumentList", request, cancellationToken);
        }

        public Task<CompanyEntityDetails> GetCompanyEntityDetails(string selectedSupplierId, CancellationToken cancellationToken)
        {
            return this.Get<CompanyEntityDetails>("api/v1/ShipsureMaintainerAPI/GetCompanyEntityDetails?selectedSupplierId={0}", cancellationToken, QueryString.Value(selectedSupplierId));
        }

        public Task<CompanyPrimaryDetailsResponse> GetCompanyPrimaryDetails(string companyId)
        {
            return this.Get<CompanyPrimaryDetailsResponse>("api/v1/ShipsureMaintainerAPI/GetCompanyPrimaryDetails?companyId={0}", QueryString.Value(companyId));
        }

        public Task<List<Lookup>> GetCompanyRejectionReasons(List<string> items, CancellationToken cancellationToken)
        {
            // The list of strings is posted as the body and the reply is read as Lookup entries.
            return this.PostAsJSon<List<Lookup>, List<string>>("api/v1/ShipsureMaintainerAPI/GetCompanyRejectionReasons", items, cancellationToken);
        }

        public Task<CompanySearchResponse> GetCompanySearchResponseById(string id)
        {
            return this.Get<CompanySearchResponse>("api/v1/ShipsureMaintainerAPI/GetCompanySearchResponseById?id={0}", QueryString.Value(id));
        }

        public Task<List<Lookup>> GetCompanyServiceAndClientsMapping(string companyId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/ShipsureMaintainerAPI/GetCompanyServiceAndClientsMapping?companyId={0}", cancellationToken, QueryString.Value(companyId));
        }

        public Task<List<CompanyService>> GetCompanyServices(string companyId, CancellationToken cancellationToken = default)
        {
            // The token defaults to default, which equals CancellationToken.None, so callers may
            // omit it and get an uncancellable call.
            return this.Get<List<CompanyService>>("api/v1/ShipsureMaintainerAPI/GetCompanyServices?companyId={0}", cancellationToken, QueryString.Value(companyId));
        }

        public Task<CompanyTypeDetails> GetCompanyTypeDetailsByCompanyId(string companyId)
        {
            return this.Get<CompanyTypeDetails>("api/v1/ShipsureMaintainerAPI/GetCompanyTypeDetailsByCompanyId?companyId={0}", QueryString.Value(companyId));
        }

        public Task<List<Lookup>> GetCompanyTypeList(CancellationToken cancellationToken)
        {
            // Returns the company types as Lookup entries, whereas GetCompanyTypes below reads the
            // same route family into CompanyType objects. The two are separate server actions.
            return this.Get<List<Lookup>>("api/v1/ShipsureMaintainerAPI/GetCompanyTypeList", cancellationToken);
        }

        public Task<List<CompanyType>> GetCompanyTypes()
        {
            return this.Get<List<CompanyType>>("api/v1/ShipsureMaintainerAPI/GetCompanyTypes");
        }

        public Task<CompanyEntityDetails> GetCompanyWithPaths(string companyId, CancellationToken cancellationToken)
        {
            return this.Get<CompanyEntityDetails>("api/v1/ShipsureMaintainerAPI/GetCompanyWithPaths?companyId={0}", cancellationToken, QueryString.Value(companyId));
        }

        public Task<CreditControlDetails> GetCreditControlDetailsByCompanyId(BankAccountRequest request)
        {
            // Posts a BankAccountRequest like the bank lookups above and reads one
            // CreditControlDetails. The history and request variants below return lists of the
            // same type.
            return this.PostAsJSon<CreditControlDetails, BankAccountRequest>("api/v1/ShipsureMaintainerAPI/GetCreditControlDetailsByCompanyId", request, CancellationToken.None);
        }

        public Task<List<CreditControlDetails>> GetCreditControlHistoryDetailsByCompanyId(string companyId)
        {
            return this.Get<List<CreditControlDetails>>("api/v1/ShipsureMaintainerAPI/GetCreditControlHistoryDetailsByCompanyId?companyId={0}", QueryString.Value(companyId));
        }

        public Task<List<CreditControlDetails>> GetCreditControlRequestDetailsByCompanyId(CreditControlRequestDetails creditControlRequestDetails)
        {
            // The only credit-control read that takes its own request type,
            // CreditControlRequestDetails, posted as the body.
            return this.PostAsJSon<List<CreditControlDetails>, CreditControlRequestDetails>("api/v1/ShipsureMaintainerAPI/GetCreditControlRequestDetailsByCompanyId", creditControlRequestDetails, CancellationToken.None);
        }

        public Task<List<CrewAdministrationSupplierDetails>> GetCrewAdministrationListByCompanyId(string companyId)
        {
            return this.Get<List<CrewAdministrationSupplierDetails>>("api/v1/ShipsureMaintainerAPI/GetCrewAdministrationListByCompanyId?companyId={0}", QueryString.Value(companyId));
        }

        public Task<List<DocumentStatusResponse>> GetDocumentCounts(object value, CancellationToken cancellationToken)
        {
            // value is typed object and goes into the query string. The reply is a list of
            // DocumentStatusResponse.
            return this.Get<List<DocumentStatusResponse>>("api/v1/ShipsureMaintainerAPI/GetDocumentCounts?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<List<Lookup>> GetFNCrewTypes()
        {
            return this.Get<List<Lookup>>("api/v1/ShipsureMaintainerAPI/GetFNCrewTypes");
        }

        public Task<IBANValidateResponse> GetIBANDetails(string history)
        {
            // The single string argument, named history, is passed as the history query value and
            // the reply is read as an IBANValidateResponse.
            return this.Get<IBANValidateResponse>("api/v1/ShipsureMaintainerAPI/GetIBANDetails?history={0}", QueryString.Value(history));
        }

        public Task<List<Lookup>> GetMappedCategoriesForUser(string selectedUserId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/ShipsureMaintainerAPI/GetMappedCategoriesForUser?selectedUserId={0}", cancellationToken, QueryString.Value(selectedUserId));
        }

        public Task<List<EmailAddressDetails>> GetOCRAssignedEmailAddressByCompanyId(string companyId)
        {
            // This assigned-address read and the billing-company read below share the
            // EmailAddressDetails result type and differ only in route. SaveOcrCompanyEmailAddress
            // is the matching write.
            return this.Get<List<EmailAddressDetails>>("api/v1/ShipsureMaintainerAPI/GetOCRAssignedEmailAddressByCompanyId?companyId={0}", QueryString.Value(companyId));
        }

        public Task<List<EmailAddressDetails>> GetOCRBillingCompanyEmailAddressByCompanyId(string companyId)
        {
            return this.Get<List<EmailAddressDetails>>("api/v1/ShipsureMaintainerAPI/GetOCRBillingCompanyEmailAddressByCompanyId?companyId={0}", QueryString.Value(companyId));
        }

        public Task<List<Lookup>> GetOfficeListByType(List<CompanyTypeEnum> items, CancellationToken cancellationToken)
        {
            // The list of CompanyTypeEnum values is posted as the body, and the offices come back
            // as Lookup entries.
            return this.PostAsJSon<List<Lookup>, List<CompanyTypeEnum>>("api/v1/ShipsureMaintainerAPI/GetOfficeListByType", items, cancellationToken);
        }

        public Task<List<SearchCompanyServicesByCompanyIdResponse>> GetServicesByCompanyIdV2(string cmpId)
        {
            return this.Get<List<SearchCompanyServicesByCompanyIdResponse>>("api/v1/ShipsureMaintainerAPI/GetServicesByCompanyIdV2?cmpId={0}", QueryString.Value(cmpId));
        }

        public Task<List<AccountPayableGroup>> GetSubAccountPayableGroups(string parentAccountPayableGroupId)
        {
            // Reads the child groups of the given parent group id. GetAccountPayableGroups above
            // takes no id.
            return this.Get<List<AccountPayableGroup>>("api/v1/ShipsureMaintainerAPI/GetSubAccountPayableGroups?parentAccountPayableGroupId={0}", QueryString.Value(parentAccountPayableGroupId));
        }

        public Task<List<TableAttribute>> GetTableAttributesForInvoicing(int t_ACC_TEMPORARY_INV_HDR)
        {
            // The int argument is passed under the query name t_ACC_TEMPORARY_INV_HDR, exactly as
            // spelled in the route.
            return this.Get<List<TableAttribute>>("api/v1/ShipsureMaintainerAPI/GetTableAttributesForInvoicing?t_ACC_TEMPORARY_INV_HDR={0}", QueryString.Value(t_ACC_TEMPORARY_INV_HDR));
        }

        public Task<List<VettingDefaultTemplate>> GetTemplateListByCategoryId(string categoryId)
        {
            return this.Get<List<VettingDefaultTemplate>>("api/v1/ShipsureMaintainerAPI/GetTemplateListByCategoryId?categoryId={0}", QueryString.Value(categoryId));
        }

        public Task<IEnumerable<VesselVersionDetails>> GetVesselVersionList(VesselVersionSearchRequest request)
        {
            // A search posted as a VesselVersionSearchRequest body, with the reply read as
            // IEnumerable. No token is forwarded.
            return this.PostAsJSon<IEnumerable<VesselVersionDetails>, VesselVersionSearchRequest>("api/v1/ShipsureMaintainerAPI/GetVesselVersionList", request, CancellationToken.None);
        }

        public Task<List<VettingAttributeDetails>> GetVettingAttributeDetailsByType(string value)
        {
            // This and GetVettingAttributesByType take the same string and return the same type.
            // They differ only in the route they call.
            return this.Get<List<VettingAttributeDetails>>("api/v1/ShipsureMaintainerAPI/GetVettingAttributeDetailsByType?value={0}", QueryString.Value(value));
        }

        public Task<List<VettingAttributeDetails>> GetVettingAttributesByType(string value)
        {
            return this.Get<List<VettingAttributeDetails>>("api/v1/ShipsureMaintainerAPI/GetVettingAttributesByType?value={0}", QueryString.Value(value));
        }

        public Task<List<VettingCategoryDetails>> GetVettingCategories()
        {
            return this.Get<List<VettingCategoryDetails>>("api/v1/ShipsureMaintainerAPI/GetVettingCategories");
        }

        public Task<List<VettingCategoryServiceResult>> GetVettingCategoryServices()
        {
            return this.Get<List<VettingCategoryServiceResult>>("api/v1/ShipsureMaintainerAPI/GetVettingCategoryServices");
        }

        public Task<bool> IsMakerAttached(string companyId, CancellationToken cancellationToken)
        {
            // A GET whose whole reply is read as a bool. The caller's token is forwarded.
            return this.Get<bool>("api/v1/ShipsureMaintainerAPI/IsMakerAttached?companyId={0}", cancellationToken, QueryString.Value(companyId));
        }

        public Task<bool> MapCategoriesToUser(MapCategoriesToUserRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, MapCategoriesToUserRequest>("api/v1/ShipsureMaintainerAPI/MapCategoriesToUser", request, cancellationToken);
        }

        public Task<AccountPayableGroupResult> SaveAccountPayableGroups(object entity)
        {
            // Takes an untyped entity and reads an AccountPayableGroupResult rather than the
            // UpdateResponse used by most other saves.
            return this.PostAsJSon<AccountPayableGroupResult, object>("api/v1/ShipsureMaintainerAPI/SaveAccountPayableGroups", entity, CancellationToken.None);
        }

        public Task<UpdateResponse<bool>> SaveCmpSupplierClientMapping(CmpClientSupplierMappingRequest request, CancellationToken cancellationToken)
        {
            // Posts a typed mapping request and forwards the caller's token. The reply is an
            // UpdateResponse of bool.
            return this.PostAsJSon<UpdateResponse<bool>, CmpClientSupplierMappingRequest>("api/v1/ShipsureMaintainerAPI/SaveCmpSupplierClientMapping", request, cancellationToken);
        }

        public Task<bool> SaveCompanyAccountPayableGroup(SaveCompanyAccountPayableRequest request)
        {
            return this.PostAsJSon<bool, SaveCompanyAccountPayableRequest>("api/v1/ShipsureMaintainerAPI/SaveCompanyAccountPayableGroup", request, CancellationToken.None);
        }

        public Task<UpdateResponse<string>> SaveCompanyBankDetails(object entity)
        {
            return this.PostAsJSon<UpdateResponse<string>, object>("api/v1/ShipsureMaintainerAPI/SaveCompanyBankDetails", entity, CancellationToken.None);
        }

        public Task<CompanyPayment> SaveCompanyPaymentTerms(CompanyPayment companyPayment)
        {
            // The returned CompanyPayment is whatever the reply holds, read into the same type
            // that was sent. It is a separate object from the argument, not the argument itself.
            return this.PostAsJSon<CompanyPayment, CompanyPayment>("api/v1/ShipsureMaintainerAPI/SaveCompanyPaymentTerms", companyPayment, CancellationToken.None);
        }

        public Task<bool> SaveCompanyServicesV2(SaveCompanyServicesV2Request request, CancellationToken cancellationToken)
        {
            // A typed save request whose reply is a bare bool. The caller's token is forwarded,
            // unlike the untyped saves around it.
            return this.PostAsJSon<bool, SaveCompanyServicesV2Request>("api/v1/ShipsureMaintainerAPI/SaveCompanyServicesV2", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveCreditControlDetails(object entity)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/ShipsureMaintainerAPI/SaveCreditControlDetails", entity, CancellationToken.None);
        }

        public Task<UpdateResponse<CrewAdministrationSupplierDetails>> SaveCrewAdministrationDetails(object entity)
        {
            // The reply wraps a CrewAdministrationSupplierDetails, so the caller gets back the
            // saved record's data and not just a flag.
            return this.PostAsJSon<UpdateResponse<CrewAdministrationSupplierDetails>, object>("api/v1/ShipsureMaintainerAPI/SaveCrewAdministrationDetails", entity, CancellationToken.None);
        }

        public Task<UpdateResponse<string>> SaveOcrAssignedCustomerDetails(SaveOcrAssignedCustomerRequest request)
        {
            // The assigned-customer save and the email-address save below both read an
            // UpdateResponse of string.
            return this.PostAsJSon<UpdateResponse<string>, SaveOcrAssignedCustomerRequest>("api/v1/ShipsureMaintainerAPI/SaveOcrAssignedCustomerDetails", request, CancellationToken.None);
        }

        public Task<UpdateResponse<string>> SaveOcrCompanyEmailAddress(SaveOcrEmailAddressRequest request)
        {
            return this.PostAsJSon<UpdateResponse<string>, SaveOcrEmailAddressRequest>("api/v1/ShipsureMaintainerAPI/SaveOcrCompanyEmailAddress", request, CancellationToken.None);
        }

        public Task<PagedResponse<List<CompanySearchResponse>>> SearchCompaniesPaged(SearchCompaniesPagedRequest request, CancellationToken cancellationToken)
        {
            // The three paged searches post their request object and read a PagedResponse wrapping
            // a list. Paging values travel inside the request body, not the query string.
            return this.PostAsJSon<PagedResponse<List<CompanySearchResponse>>, SearchCompaniesPagedRequest>("api/v1/ShipsureMaintainerAPI/SearchCompaniesPaged", request, cancellationToken);
        }

        public Task<PagedResponse<List<CompanySearchResponse>>> SearchMultiCompaniesPaged(SearchMultiCompaniesPagedRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<CompanySearchResponse>>, SearchMultiCompaniesPagedRequest>("api/v1/ShipsureMaintainerAPI/SearchMultiCompaniesPaged", request, cancellationToken);
        }

        public Task<PagedResponse<List<RelatedCompanySearchResponse>>> SearchRelatedCompaniesPaged(SearchRelatedCompaniesPagedRequest request, CancellationToken cancellationToken)
        {
            // The only paged search whose items are RelatedCompanySearchResponse instead of
            // CompanySearchResponse.
            return this.PostAsJSon<PagedResponse<List<RelatedCompanySearchResponse>>, SearchRelatedCompaniesPagedRequest>("api/v1/ShipsureMaintainerAPI/SearchRelatedCompaniesPaged", request, cancellationToken);
        }

        public Task<APIUpdateResponse> UploadDocument(UploadDocumentRequest request)
        {
            // Posts the upload request as JSON. No token parameter, so the upload cannot be
            // cancelled by the caller.
            return this.PostAsJSon<APIUpdateResponse, UploadDocumentRequest>("api/v1/ShipsureMaintainerAPI/UploadDocument", request, CancellationToken.None);
        }

        public Task<IBANValidateResponse> ValidateIBANNumber(IBANNoValidateRequest request)
        {
            // This and ValidateIBANNumberAndUpdateSourceTable take the same request type and
            // return the same type. Choosing between them only selects which server route is
            // called.
            return this.PostAsJSon<IBANValidateResponse, IBANNoValidateRequest>("api/v1/ShipsureMaintainerAPI/ValidateIBANNumber", request, CancellationToken.None);
        }

        public Task<IBANValidateResponse> ValidateIBANNumberAndUpdateSourceTable(IBANNoValidateRequest request)
        {
            // Same request and reply as ValidateIBANNumber, sent to the route named for also
            // updating the source table.
            return this.PostAsJSon<IBANValidateResponse, IBANNoValidateRequest>("api/v1/ShipsureMaintainerAPI/ValidateIBANNumberAndUpdateSourceTable", request, CancellationToken.None);
        }
    }
}
