using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;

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
        Task<object> AddExpense(object saveRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewExpensesAPI/AddExpenseCategoryMappingDetails
        /// </summary>
        Task<object> AddExpenseCategoryMappingDetails(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewExpensesAPI/AddImages
        /// </summary>
        Task<object> AddImages(object document, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewExpensesAPI/ApproveCrewExpenseLineDetails
        /// </summary>
        Task<object> ApproveCrewExpenseLineDetails(object requests, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewExpensesAPI/CorrectionRequiredExpenseDetails
        /// </summary>
        Task<object> CorrectionRequiredExpenseDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewExpensesAPI/DeleteCrewExpenseDetails
        /// </summary>
        Task<object> DeleteCrewExpenseDetails(int expenseHeaderId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewExpensesAPI/DeleteImage
        /// </summary>
        Task<object> DeleteImage(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewExpensesAPI/DownloadImageFromCloudStorageByExpenseImageId
        /// </summary>
        Task<object> DownloadImageFromCloudStorageByExpenseImageId(int imageId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewExpensesAPI/GetCorrectionRequiredReasons
        /// </summary>
        Task<object> GetCorrectionRequiredReasons(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewExpensesAPI/GetCrewExpenseHeaderDetailsByHeaderId
        /// </summary>
        Task<object> GetCrewExpenseHeaderDetailsByHeaderId(int crewExpenseHeaderId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewExpensesAPI/GetCrewExpenseLineDetailsByHeaderId
        /// </summary>
        Task<object> GetCrewExpenseLineDetailsByHeaderId(object expenseHeaderId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewExpensesAPI/GetExpenseCategory
        /// </summary>
        Task<object> GetExpenseCategory(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewExpensesAPI/GetExpenseCategoryActivityMappingDetailsPaged
        /// </summary>
        Task<object> GetExpenseCategoryActivityMappingDetailsPaged(object req, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewExpensesAPI/GetExpenseDetailsPaged
        /// </summary>
        Task<object> GetExpenseDetailsPaged(PagedRequest request, List<int> requestHeaderIds, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewExpensesAPI/GetExpenseHeadersPaged
        /// </summary>
        Task<object> GetExpenseHeadersPaged(PagedRequest request, object searchParameters, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewExpensesAPI/GetExpenseImagesByDetailId
        /// </summary>
        Task<object> GetExpenseImagesByDetailId(int expenseDetailsId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewExpensesAPI/GetExpenseLinkedCrewsPaged
        /// </summary>
        Task<object> GetExpenseLinkedCrewsPaged(PagedRequest request, object request2, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewExpensesAPI/GetExpenseStatus
        /// </summary>
        Task<object> GetExpenseStatus(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewExpensesAPI/GetExpensesAuditLogDetails
        /// </summary>
        Task<object> GetExpensesAuditLogDetails(object sourceId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewExpensesAPI/GetMappedAccountCodeDetails
        /// </summary>
        Task<object> GetMappedAccountCodeDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewExpensesAPI/GetRejectionReasons
        /// </summary>
        Task<object> GetRejectionReasons(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewExpensesAPI/PaidExpenses
        /// </summary>
        Task<bool> PaidExpenses(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewExpensesAPI/ProcessExpenseSendForPaymentAction
        /// </summary>
        Task<object> ProcessExpenseSendForPaymentAction(List<int> headerIds, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewExpensesAPI/RejectExpenseDetails
        /// </summary>
        Task<object> RejectExpenseDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewExpensesAPI/SplitExpense
        /// </summary>
        Task<object> SplitExpense(object saveRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewExpensesAPI/UpdateExpenseCategoryMappingDetails
        /// </summary>
        Task<object> UpdateExpenseCategoryMappingDetails(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewExpensesAPI/UpdateExpenseDetails
        /// </summary>
        Task<object> UpdateExpenseDetails(object details, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewExpensesAPI/UpdateExpenseHeader
        /// </summary>
        Task<object> UpdateExpenseHeader(object saveRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewExpensesAPI/UpdateImage
        /// </summary>
        Task<object> UpdateImage(object crewExpenseDetailsAttachments, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewExpensesAPI/ValidateCrewExpenseLineDetails
        /// </summary>
        Task<object> ValidateCrewExpenseLineDetails(object requests, CancellationToken cancellationToken);
    }
}
