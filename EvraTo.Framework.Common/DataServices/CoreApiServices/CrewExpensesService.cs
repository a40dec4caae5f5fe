using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the CrewExpensesAPI web API at the address in appSettings["CrewExpensesService"].
    /// </summary>
    public class CrewExpensesService : WebApiService, ICrewExpensesService
    {
        public CrewExpensesService(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["CrewExpensesService"], requiresToken: true, token, logger)
        {
        }

        public Task<object> AddExpense(object saveRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewExpensesAPI/AddExpense", saveRequest, cancellationToken);
        }

        public Task<object> AddExpenseCategoryMappingDetails(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewExpensesAPI/AddExpenseCategoryMappingDetails", entity, cancellationToken);
        }

        public Task<object> AddImages(object document, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewExpensesAPI/AddImages?document={0}", cancellationToken, QueryString.Value(document));
        }

        public Task<object> ApproveCrewExpenseLineDetails(object requests, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewExpensesAPI/ApproveCrewExpenseLineDetails?requests={0}", cancellationToken, QueryString.Value(requests));
        }

        public Task<object> CorrectionRequiredExpenseDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewExpensesAPI/CorrectionRequiredExpenseDetails", request, cancellationToken);
        }

        public Task<object> DeleteCrewExpenseDetails(int expenseHeaderId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewExpensesAPI/DeleteCrewExpenseDetails?expenseHeaderId={0}", cancellationToken, QueryString.Value(expenseHeaderId));
        }

        public Task<object> DeleteImage(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewExpensesAPI/DeleteImage", entity, cancellationToken);
        }

        public Task<object> DownloadImageFromCloudStorageByExpenseImageId(int imageId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewExpensesAPI/DownloadImageFromCloudStorageByExpenseImageId?imageId={0}", cancellationToken, QueryString.Value(imageId));
        }

        public Task<object> GetCorrectionRequiredReasons(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewExpensesAPI/GetCorrectionRequiredReasons", cancellationToken);
        }

        public Task<object> GetCrewExpenseHeaderDetailsByHeaderId(int crewExpenseHeaderId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewExpensesAPI/GetCrewExpenseHeaderDetailsByHeaderId?crewExpenseHeaderId={0}", cancellationToken, QueryString.Value(crewExpenseHeaderId));
        }

        public Task<object> GetCrewExpenseLineDetailsByHeaderId(object expenseHeaderId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewExpensesAPI/GetCrewExpenseLineDetailsByHeaderId?expenseHeaderId={0}", cancellationToken, QueryString.Value(expenseHeaderId));
        }

        public Task<object> GetExpenseCategory(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewExpensesAPI/GetExpenseCategory", cancellationToken);
        }

        public Task<object> GetExpenseCategoryActivityMappingDetailsPaged(object req, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewExpensesAPI/GetExpenseCategoryActivityMappingDetailsPaged", req, cancellationToken);
        }

        public Task<object> GetExpenseDetailsPaged(PagedRequest request, List<int> requestHeaderIds, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewExpensesAPI/GetExpenseDetailsPaged", new { request, requestHeaderIds }, cancellationToken);
        }

        public Task<object> GetExpenseHeadersPaged(PagedRequest request, object searchParameters, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewExpensesAPI/GetExpenseHeadersPaged", new { request, searchParameters }, cancellationToken);
        }

        public Task<object> GetExpenseImagesByDetailId(int expenseDetailsId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewExpensesAPI/GetExpenseImagesByDetailId?expenseDetailsId={0}", cancellationToken, QueryString.Value(expenseDetailsId));
        }

        public Task<object> GetExpenseLinkedCrewsPaged(PagedRequest request, object request2, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewExpensesAPI/GetExpenseLinkedCrewsPaged", new { request, request2 }, cancellationToken);
        }

        public Task<object> GetExpenseStatus(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewExpensesAPI/GetExpenseStatus", cancellationToken);
        }

        public Task<object> GetExpensesAuditLogDetails(object sourceId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewExpensesAPI/GetExpensesAuditLogDetails?sourceId={0}", cancellationToken, QueryString.Value(sourceId));
        }

        public Task<object> GetMappedAccountCodeDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewExpensesAPI/GetMappedAccountCodeDetails", request, cancellationToken);
        }

        public Task<object> GetRejectionReasons(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewExpensesAPI/GetRejectionReasons", cancellationToken);
        }

        public Task<bool> PaidExpenses(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/CrewExpensesAPI/PaidExpenses", request, cancellationToken);
        }

        public Task<object> ProcessExpenseSendForPaymentAction(List<int> headerIds, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, List<int>>("api/v1/CrewExpensesAPI/ProcessExpenseSendForPaymentAction", headerIds, cancellationToken);
        }

        public Task<object> RejectExpenseDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewExpensesAPI/RejectExpenseDetails", request, cancellationToken);
        }

        public Task<object> SplitExpense(object saveRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewExpensesAPI/SplitExpense", saveRequest, cancellationToken);
        }

        public Task<object> UpdateExpenseCategoryMappingDetails(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewExpensesAPI/UpdateExpenseCategoryMappingDetails", entity, cancellationToken);
        }

        public Task<object> UpdateExpenseDetails(object details, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewExpensesAPI/UpdateExpenseDetails", details, cancellationToken);
        }

        public Task<object> UpdateExpenseHeader(object saveRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewExpensesAPI/UpdateExpenseHeader", saveRequest, cancellationToken);
        }

        public Task<object> UpdateImage(object crewExpenseDetailsAttachments, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewExpensesAPI/UpdateImage", crewExpenseDetailsAttachments, cancellationToken);
        }

        public Task<object> ValidateCrewExpenseLineDetails(object requests, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/CrewExpensesAPI/ValidateCrewExpenseLineDetails?requests={0}", cancellationToken, QueryString.Value(requests));
        }
    }
}
