using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.DataServiceContracts;
using EvraTo.Framework.Common.DataServiceContracts.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts;
using EvraTo.Framework.Common.Model.CrewExpenses;
using EvraTo.Framework.Common.Model.CrewNotifications;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the CrewExpensesAPI web API.
    /// </summary>
    public interface ICrewExpensesService
    {
        /// <summary>
        /// POST api/v1/CrewExpensesAPI/AddExpense
        /// </summary>
        Task<ExpenseHeader> AddExpense(CrewExpenseHeaderRequest saveRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewExpensesAPI/AddExpenseCategoryMappingDetails
        /// </summary>
        Task<SaveAccountCodeMappingResponse> AddExpenseCategoryMappingDetails(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewExpensesAPI/AddImages
        /// </summary>
        Task<CrewExpenseDetailsAttachments> AddImages(CrewExpenseDetailsAttachments document, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewExpensesAPI/ApproveCrewExpenseLineDetails
        /// </summary>
        Task<CrewExpenseResult<List<CrewExpenseError>>> ApproveCrewExpenseLineDetails(object requests, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewExpensesAPI/CorrectionRequiredExpenseDetails
        /// </summary>
        Task<CrewExpenseResult<List<CrewExpenseError>>> CorrectionRequiredExpenseDetails(LineDetailActionReasonRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewExpensesAPI/DeleteCrewExpenseDetails
        /// </summary>
        Task<CrewExpenseResult<CrewExpenseHeaderRequest>> DeleteCrewExpenseDetails(int expenseHeaderId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewExpensesAPI/DeleteImage
        /// </summary>
        Task<CrewExpenseDetailsAttachments> DeleteImage(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewExpensesAPI/DownloadImageFromCloudStorageByExpenseImageId
        /// </summary>
        Task<CrewExpenseDocumentDownloadResponse> DownloadImageFromCloudStorageByExpenseImageId(int imageId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewExpensesAPI/GetCorrectionRequiredReasons
        /// </summary>
        Task<List<RejectionReason>> GetCorrectionRequiredReasons(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewExpensesAPI/GetCrewExpenseHeaderDetailsByHeaderId
        /// </summary>
        Task<CrewExpenseHeaderRequest> GetCrewExpenseHeaderDetailsByHeaderId(int crewExpenseHeaderId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewExpensesAPI/GetCrewExpenseLineDetailsByHeaderId
        /// </summary>
        Task<List<CrewExpenseDetails>> GetCrewExpenseLineDetailsByHeaderId(int expenseHeaderId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewExpensesAPI/GetExpenseCategory
        /// </summary>
        Task<List<CrewExpenseCategory>> GetExpenseCategory(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewExpensesAPI/GetExpenseCategoryActivityMappingDetailsPaged
        /// </summary>
        Task<PagedResponse<List<ExpenseCategoryMappingDetails>>> GetExpenseCategoryActivityMappingDetailsPaged(object req, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewExpensesAPI/GetExpenseDetailsPaged
        /// </summary>
        Task<PagedResponse<List<ExpenseDetail>>> GetExpenseDetailsPaged(PagedRequest request, List<int> requestHeaderIds, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewExpensesAPI/GetExpenseHeadersPaged
        /// </summary>
        Task<PagedResponse<List<ExpenseHeader>>> GetExpenseHeadersPaged(PagedRequest request, HeaderItemSearchParameters searchParameters, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewExpensesAPI/GetExpenseImagesByDetailId
        /// </summary>
        Task<List<CrewExpenseDetailsAttachments>> GetExpenseImagesByDetailId(int expenseDetailsId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewExpensesAPI/GetExpenseLinkedCrewsPaged
        /// </summary>
        Task<PagedResponse<List<ExpenseLinkedCrewsResponse>>> GetExpenseLinkedCrewsPaged(PagedRequest request, object request2, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewExpensesAPI/GetExpenseStatus
        /// </summary>
        Task<List<CrewExpenseStatus>> GetExpenseStatus(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewExpensesAPI/GetExpensesAuditLogDetails
        /// </summary>
        Task<List<ExpensesAuditLogResponse>> GetExpensesAuditLogDetails(int sourceId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewExpensesAPI/GetMappedAccountCodeDetails
        /// </summary>
        Task<List<MappedAccountCodeDetailsResponse>> GetMappedAccountCodeDetails(AccountCodeMappingSearchRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewExpensesAPI/GetRejectionReasons
        /// </summary>
        Task<List<RejectionReason>> GetRejectionReasons(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewExpensesAPI/PaidExpenses
        /// </summary>
        Task<bool> PaidExpenses(PaidExpenseHeaderRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewExpensesAPI/ProcessExpenseSendForPaymentAction
        /// </summary>
        Task<bool> ProcessExpenseSendForPaymentAction(List<int> headerIds, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewExpensesAPI/RejectExpenseDetails
        /// </summary>
        Task<CrewExpenseResult<List<CrewExpenseError>>> RejectExpenseDetails(LineDetailActionReasonRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewExpensesAPI/SplitExpense
        /// </summary>
        Task<ExpenseHeader> SplitExpense(CrewExpenseHeaderRequest saveRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewExpensesAPI/UpdateExpenseCategoryMappingDetails
        /// </summary>
        Task<SaveAccountCodeMappingResponse> UpdateExpenseCategoryMappingDetails(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewExpensesAPI/UpdateExpenseDetails
        /// </summary>
        Task<CrewExpenseResult<List<CrewExpenseError>>> UpdateExpenseDetails(List<CrewExpenseDetails> details, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewExpensesAPI/UpdateExpenseHeader
        /// </summary>
        Task<ExpenseHeader> UpdateExpenseHeader(CrewExpenseHeaderRequest saveRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewExpensesAPI/UpdateImage
        /// </summary>
        Task<CrewExpenseDetailsAttachments> UpdateImage(CrewExpenseDetailsAttachments crewExpenseDetailsAttachments, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewExpensesAPI/ValidateCrewExpenseLineDetails
        /// </summary>
        Task<CrewExpenseResult<List<CrewExpenseError>>> ValidateCrewExpenseLineDetails(object requests, CancellationToken cancellationToken);
    }
}
