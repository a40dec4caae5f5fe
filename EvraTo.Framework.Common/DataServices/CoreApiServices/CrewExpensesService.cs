/*
 * A client for crew expense claims: headers, line details, image attachments, category-to-account
 * mappings, status and reason lists, and payment steps. Each method fills a route under
 * api/v1/CrewExpensesAPI and calls the inherited Get or PostAsJSon against the address in the
 * CrewExpensesService app setting, with a token required. Ids go in the query string, and most
 * payloads go in a JSON body. Three paged calls wrap two arguments in an anonymous object so both
 * travel in one body. No state is kept, and each task is returned without awaiting.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServiceContracts;
using EvraTo.Framework.Common.DataServiceContracts.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.CrewExpenses;
using EvraTo.Framework.Common.Model.CrewNotifications;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the CrewExpensesAPI web API at the address in appSettings["CrewExpensesService"].
    /// </summary>
    public class CrewExpensesService : WebApiService, ICrewExpensesService
    {
        /// <summary>
        /// The setting key is CrewExpensesService even though the routes use CrewExpensesAPI. A
        /// missing key gives null from AppSettings, which is passed to the base unchanged.
        /// </summary>
        public CrewExpensesService(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["CrewExpensesService"], requiresToken: true, token, logger)
        {
        }

        public Task<ExpenseHeader> AddExpense(CrewExpenseHeaderRequest saveRequest, CancellationToken cancellationToken)
        {
            // AddExpense, SplitExpense and UpdateExpenseHeader all post a CrewExpenseHeaderRequest
            // and return an ExpenseHeader; only the route differs.
            return this.PostAsJSon<ExpenseHeader, CrewExpenseHeaderRequest>("api/v1/CrewExpensesAPI/AddExpense", saveRequest, cancellationToken);
        }

        public Task<SaveAccountCodeMappingResponse> AddExpenseCategoryMappingDetails(object entity, CancellationToken cancellationToken)
        {
            // The body is typed object, so any payload compiles, and the response is read as
            // SaveAccountCodeMappingResponse.
            return this.PostAsJSon<SaveAccountCodeMappingResponse, object>("api/v1/CrewExpensesAPI/AddExpenseCategoryMappingDetails", entity, cancellationToken);
        }

        public Task<CrewExpenseDetailsAttachments> AddImages(CrewExpenseDetailsAttachments document, CancellationToken cancellationToken)
        {
            // The same attachment type is sent and returned, so the reply can replace the caller's
            // copy.
            return this.PostAsJSon<CrewExpenseDetailsAttachments, CrewExpenseDetailsAttachments>("api/v1/CrewExpensesAPI/AddImages", document, cancellationToken);
        }

        public Task<CrewExpenseResult<List<CrewExpenseError>>> ApproveCrewExpenseLineDetails(object requests, CancellationToken cancellationToken)
        {
            // requests is an object placed in the query string of a GET, not in a body. The server
            // sees only what QueryString.Value makes of it.
            return this.Get<CrewExpenseResult<List<CrewExpenseError>>>("api/v1/CrewExpensesAPI/ApproveCrewExpenseLineDetails?requests={0}", cancellationToken, QueryString.Value(requests));
        }

        public Task<CrewExpenseResult<List<CrewExpenseError>>> CorrectionRequiredExpenseDetails(LineDetailActionReasonRequest request, CancellationToken cancellationToken)
        {
            // This takes the same request and result types as RejectExpenseDetails; the route
            // alone chooses the action.
            return this.PostAsJSon<CrewExpenseResult<List<CrewExpenseError>>, LineDetailActionReasonRequest>("api/v1/CrewExpensesAPI/CorrectionRequiredExpenseDetails", request, cancellationToken);
        }

        public Task<CrewExpenseResult<CrewExpenseHeaderRequest>> DeleteCrewExpenseDetails(int expenseHeaderId, CancellationToken cancellationToken)
        {
            // This is a delete issued as a GET with the header id in {0}. The result wraps a
            // CrewExpenseHeaderRequest.
            return this.Get<CrewExpenseResult<CrewExpenseHeaderRequest>>("api/v1/CrewExpensesAPI/DeleteCrewExpenseDetails?expenseHeaderId={0}", cancellationToken, QueryString.Value(expenseHeaderId));
        }

        public Task<CrewExpenseDetailsAttachments> DeleteImage(object entity, CancellationToken cancellationToken)
        {
            // Unlike DeleteCrewExpenseDetails, this posts its target as an object body.
            return this.PostAsJSon<CrewExpenseDetailsAttachments, object>("api/v1/CrewExpensesAPI/DeleteImage", entity, cancellationToken);
        }

        public Task<CrewExpenseDocumentDownloadResponse> DownloadImageFromCloudStorageByExpenseImageId(int imageId, CancellationToken cancellationToken)
        {
            // The image id goes in {0}, and the reply is deserialized as
            // CrewExpenseDocumentDownloadResponse.
            return this.Get<CrewExpenseDocumentDownloadResponse>("api/v1/CrewExpensesAPI/DownloadImageFromCloudStorageByExpenseImageId?imageId={0}", cancellationToken, QueryString.Value(imageId));
        }

        public Task<List<RejectionReason>> GetCorrectionRequiredReasons(CancellationToken cancellationToken)
        {
            // This returns the same RejectionReason type as GetRejectionReasons, but from a
            // separate route.
            return this.Get<List<RejectionReason>>("api/v1/CrewExpensesAPI/GetCorrectionRequiredReasons", cancellationToken);
        }

        public Task<CrewExpenseHeaderRequest> GetCrewExpenseHeaderDetailsByHeaderId(int crewExpenseHeaderId, CancellationToken cancellationToken)
        {
            // This returns the header as a CrewExpenseHeaderRequest, the same type that the add,
            // split and update calls post.
            return this.Get<CrewExpenseHeaderRequest>("api/v1/CrewExpensesAPI/GetCrewExpenseHeaderDetailsByHeaderId?crewExpenseHeaderId={0}", cancellationToken, QueryString.Value(crewExpenseHeaderId));
        }

        public Task<List<CrewExpenseDetails>> GetCrewExpenseLineDetailsByHeaderId(int expenseHeaderId, CancellationToken cancellationToken)
        {
            // The line details come back as CrewExpenseDetails, the type that UpdateExpenseDetails
            // accepts.
            return this.Get<List<CrewExpenseDetails>>("api/v1/CrewExpensesAPI/GetCrewExpenseLineDetailsByHeaderId?expenseHeaderId={0}", cancellationToken, QueryString.Value(expenseHeaderId));
        }

        public Task<List<CrewExpenseCategory>> GetExpenseCategory(CancellationToken cancellationToken)
        {
            return this.Get<List<CrewExpenseCategory>>("api/v1/CrewExpensesAPI/GetExpenseCategory", cancellationToken);
        }

        public Task<PagedResponse<List<ExpenseCategoryMappingDetails>>> GetExpenseCategoryActivityMappingDetailsPaged(object req, CancellationToken cancellationToken)
        {
            // The paging request is typed object and is posted as is, with no wrapper.
            return this.PostAsJSon<PagedResponse<List<ExpenseCategoryMappingDetails>>, object>("api/v1/CrewExpensesAPI/GetExpenseCategoryActivityMappingDetailsPaged", req, cancellationToken);
        }

        public Task<PagedResponse<List<ExpenseDetail>>> GetExpenseDetailsPaged(PagedRequest request, List<int> requestHeaderIds, CancellationToken cancellationToken)
        {
            // The anonymous object's member names come from the parameter names, so the body holds
            // request and requestHeaderIds. Renaming either parameter changes the JSON the server
            // must bind.
            return this.PostAsJSon<PagedResponse<List<ExpenseDetail>>, object>("api/v1/CrewExpensesAPI/GetExpenseDetailsPaged", new { request, requestHeaderIds }, cancellationToken);
        }

        public Task<PagedResponse<List<ExpenseHeader>>> GetExpenseHeadersPaged(PagedRequest request, HeaderItemSearchParameters searchParameters, CancellationToken cancellationToken)
        {
            // This wraps request and searchParameters the same way, and their names become the
            // body's member names.
            return this.PostAsJSon<PagedResponse<List<ExpenseHeader>>, object>("api/v1/CrewExpensesAPI/GetExpenseHeadersPaged", new { request, searchParameters }, cancellationToken);
        }

        public Task<List<CrewExpenseDetailsAttachments>> GetExpenseImagesByDetailId(int expenseDetailsId, CancellationToken cancellationToken)
        {
            // The detail id goes in {0}, and all attachments for that line come back as a list.
            return this.Get<List<CrewExpenseDetailsAttachments>>("api/v1/CrewExpensesAPI/GetExpenseImagesByDetailId?expenseDetailsId={0}", cancellationToken, QueryString.Value(expenseDetailsId));
        }

        public Task<PagedResponse<List<ExpenseLinkedCrewsResponse>>> GetExpenseLinkedCrewsPaged(PagedRequest request, object request2, CancellationToken cancellationToken)
        {
            // The body members are named request and request2, taken from the parameter names.
            // Renaming either one changes what the server receives.
            return this.PostAsJSon<PagedResponse<List<ExpenseLinkedCrewsResponse>>, object>("api/v1/CrewExpensesAPI/GetExpenseLinkedCrewsPaged", new { request, request2 }, cancellationToken);
        }

        public Task<List<CrewExpenseStatus>> GetExpenseStatus(CancellationToken cancellationToken)
        {
            return this.Get<List<CrewExpenseStatus>>("api/v1/CrewExpensesAPI/GetExpenseStatus", cancellationToken);
        }

        public Task<List<ExpensesAuditLogResponse>> GetExpensesAuditLogDetails(int sourceId, CancellationToken cancellationToken)
        {
            // sourceId is an int placed in {0}, and the audit rows come back as a list.
            return this.Get<List<ExpensesAuditLogResponse>>("api/v1/CrewExpensesAPI/GetExpensesAuditLogDetails?sourceId={0}", cancellationToken, QueryString.Value(sourceId));
        }

        public Task<List<MappedAccountCodeDetailsResponse>> GetMappedAccountCodeDetails(AccountCodeMappingSearchRequest request, CancellationToken cancellationToken)
        {
            // The search request is the whole body, and the mapped account codes come back as a
            // list.
            return this.PostAsJSon<List<MappedAccountCodeDetailsResponse>, AccountCodeMappingSearchRequest>("api/v1/CrewExpensesAPI/GetMappedAccountCodeDetails", request, cancellationToken);
        }

        public Task<List<RejectionReason>> GetRejectionReasons(CancellationToken cancellationToken)
        {
            return this.Get<List<RejectionReason>>("api/v1/CrewExpensesAPI/GetRejectionReasons", cancellationToken);
        }

        public Task<bool> PaidExpenses(PaidExpenseHeaderRequest request, CancellationToken cancellationToken)
        {
            // PaidExpenses and ProcessExpenseSendForPaymentAction both return a bool read from the
            // server; neither checks it here.
            return this.PostAsJSon<bool, PaidExpenseHeaderRequest>("api/v1/CrewExpensesAPI/PaidExpenses", request, cancellationToken);
        }

        public Task<bool> ProcessExpenseSendForPaymentAction(List<int> headerIds, CancellationToken cancellationToken)
        {
            // The header ids are posted as a bare list of ints with no wrapper object.
            return this.PostAsJSon<bool, List<int>>("api/v1/CrewExpensesAPI/ProcessExpenseSendForPaymentAction", headerIds, cancellationToken);
        }

        public Task<CrewExpenseResult<List<CrewExpenseError>>> RejectExpenseDetails(LineDetailActionReasonRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<CrewExpenseResult<List<CrewExpenseError>>, LineDetailActionReasonRequest>("api/v1/CrewExpensesAPI/RejectExpenseDetails", request, cancellationToken);
        }

        public Task<ExpenseHeader> SplitExpense(CrewExpenseHeaderRequest saveRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<ExpenseHeader, CrewExpenseHeaderRequest>("api/v1/CrewExpensesAPI/SplitExpense", saveRequest, cancellationToken);
        }

        public Task<SaveAccountCodeMappingResponse> UpdateExpenseCategoryMappingDetails(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<SaveAccountCodeMappingResponse, object>("api/v1/CrewExpensesAPI/UpdateExpenseCategoryMappingDetails", entity, cancellationToken);
        }

        /// <summary>
        /// The whole list of details is the body. Errors come back inside a CrewExpenseResult, the
        /// same result type that the approve, reject and validate calls use.
        /// </summary>
        public Task<CrewExpenseResult<List<CrewExpenseError>>> UpdateExpenseDetails(List<CrewExpenseDetails> details, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<CrewExpenseResult<List<CrewExpenseError>>, List<CrewExpenseDetails>>("api/v1/CrewExpensesAPI/UpdateExpenseDetails", details, cancellationToken);
        }

        public Task<ExpenseHeader> UpdateExpenseHeader(CrewExpenseHeaderRequest saveRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<ExpenseHeader, CrewExpenseHeaderRequest>("api/v1/CrewExpensesAPI/UpdateExpenseHeader", saveRequest, cancellationToken);
        }

        public Task<CrewExpenseDetailsAttachments> UpdateImage(CrewExpenseDetailsAttachments crewExpenseDetailsAttachments, CancellationToken cancellationToken)
        {
            // The same attachment type is sent and returned, as in AddImages.
            return this.PostAsJSon<CrewExpenseDetailsAttachments, CrewExpenseDetailsAttachments>("api/v1/CrewExpensesAPI/UpdateImage", crewExpenseDetailsAttachments, cancellationToken);
        }

        public Task<CrewExpenseResult<List<CrewExpenseError>>> ValidateCrewExpenseLineDetails(object requests, CancellationToken cancellationToken)
        {
            // Like ApproveCrewExpenseLineDetails, this puts an object into the query string of a
            // GET and returns the same error-list result.
            return this.Get<CrewExpenseResult<List<CrewExpenseError>>>("api/v1/CrewExpensesAPI/ValidateCrewExpenseLineDetails?requests={0}", cancellationToken, QueryString.Value(requests));
        }
    }
}
