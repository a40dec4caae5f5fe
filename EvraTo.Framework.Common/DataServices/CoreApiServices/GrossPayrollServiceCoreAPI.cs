/*
 * Maps each gross payroll operation one-to-one onto a route under api/v1/GrossPayrollAPI, on the
 * service whose address the constructor reads from appSettings. Each method either calls the
 * inherited Get with a query template and its values, or builds its path with string.Format and
 * calls PostAsJSon with a JSON body. Every scalar bound for a query goes through QueryString.Value
 * first. No method awaits: it returns the base's task as is or, in five report, payslip and bank
 * file methods, the task that NotificationService.Follow returns for it. The class has no fields,
 * so instances share nothing beyond what the base keeps.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Contracts.Custom.ZENNOZA;
using EvraTo.Contracts.DtoClasses.CrewServiceOnBoardTypes;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.DataServices.Shared.Utility;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the GrossPayrollAPI web API at the address in appSettings["GrossPayrollServiceCoreAPI"].
    /// </summary>
    public class GrossPayrollServiceCoreAPI : WebApiService, IGrossPayrollServiceCoreAPI
    {
        /// <summary>
        /// Reads appSettings["GrossPayrollServiceCoreAPI"] on every construction and passes it to
        /// WebApiService along with requiresToken true, the access token and the logger. A missing
        /// key reaches the base as null.
        /// </summary>
        public GrossPayrollServiceCoreAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["GrossPayrollServiceCoreAPI"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// The list is the JSON body, and both flags go only in the query: value fills {0} and
        /// isFromCrewOffsignerScreen fills {1}. The path is formatted here before PostAsJSon sees
        /// it.
        /// </summary>
        public Task<bool> AddEditCrewAccumulators(List<PayrollPeriodTransactionDetail> entityList, bool value, bool isFromCrewOffsignerScreen, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, List<PayrollPeriodTransactionDetail>>(string.Format("api/v1/GrossPayrollAPI/AddEditCrewAccumulators?value={0}&isFromCrewOffsignerScreen={1}", QueryString.Value(value), QueryString.Value(isFromCrewOffsignerScreen)), entityList, cancellationToken);
        }

        /// <summary>
        /// Same body and query shape as AddEditCrewAccumulators, but posted to the _MV route, so
        /// the two calls share no server endpoint.
        /// </summary>
        public Task<bool> AddEditCrewAccumulators_MV(List<PayrollPeriodTransactionDetail> entityList, bool value, bool isFromCrewOffsignerScreen, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, List<PayrollPeriodTransactionDetail>>(string.Format("api/v1/GrossPayrollAPI/AddEditCrewAccumulators_MV?value={0}&isFromCrewOffsignerScreen={1}", QueryString.Value(value), QueryString.Value(isFromCrewOffsignerScreen)), entityList, cancellationToken);
        }

        /// <summary>
        /// Posts the pay period ids as a bare JSON array and reads back a single bool.
        /// </summary>
        public Task<bool> ApprovePeriodTransaction(List<string> requestedPayIds, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, List<string>>("api/v1/GrossPayrollAPI/ApprovePeriodTransaction", requestedPayIds, cancellationToken);
        }

        /// <summary>
        /// value is typed object, so any runtime type reaches QueryString.Value. The template with
        /// {0} and the converted value are handed to Get separately instead of being formatted
        /// here.
        /// </summary>
        public Task<bool> ApprovedPayrollCrewFromValidationProcess(object value, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/GrossPayrollAPI/ApprovedPayrollCrewFromValidationProcess?value={0}", cancellationToken, QueryString.Value(value));
        }

        /// <summary>
        /// entity is typed object, so whatever runtime type the caller passes is what gets
        /// serialized as the body.
        /// </summary>
        public Task<bool> CheckCanSaveClientSetup(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/GrossPayrollAPI/CheckCanSaveClientSetup", entity, cancellationToken);
        }

        /// <summary>
        /// GET with two query values in order: fileIdentifier fills {0} and payrollPeriodId fills
        /// {1}. Both are strings, so swapped arguments would swap them in the query.
        /// </summary>
        public Task<bool> CheckIfAllotmentFileImported(string fileIdentifier, string payrollPeriodId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/GrossPayrollAPI/CheckIfAllotmentFileImported?fileIdentifier={0}&payrollPeriodId={1}", cancellationToken, QueryString.Value(fileIdentifier), QueryString.Value(payrollPeriodId));
        }

        /// <summary>
        /// Single-value GET in which payId fills the {0} slot of the template.
        /// </summary>
        public Task<bool> CheckInitialBalancesNotSubmittedByMaster(string payId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/GrossPayrollAPI/CheckInitialBalancesNotSubmittedByMaster?payId={0}", cancellationToken, QueryString.Value(payId));
        }

        /// <summary>
        /// Posts the pay ids as a JSON array. The response list is whatever the server returns, and
        /// nothing here checks it against the input count.
        /// </summary>
        public Task<List<PreviousPayPeriodResponse>> CheckPreviousPayPeriodClosed(List<string> payIds, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PreviousPayPeriodResponse>, List<string>>("api/v1/GrossPayrollAPI/CheckPreviousPayPeriodClosed", payIds, cancellationToken);
        }

        /// <summary>
        /// The close requests form the body, while value travels in the query, formatted into the
        /// path with string.Format before posting.
        /// </summary>
        public Task<List<Lookup>> ClosePayrollPeriodsBatch(List<PayrollPeriodRequest> closeRequest, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, List<PayrollPeriodRequest>>(string.Format("api/v1/GrossPayrollAPI/ClosePayrollPeriodsBatch?value={0}", QueryString.Value(value)), closeRequest, cancellationToken);
        }

        /// <summary>
        /// Mirror of ClosePayrollPeriodsBatch on the _MV route, with the same body type and value
        /// query parameter.
        /// </summary>
        public Task<List<Lookup>> ClosePayrollPeriodsBatch_MV(List<PayrollPeriodRequest> closeRequest, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, List<PayrollPeriodRequest>>(string.Format("api/v1/GrossPayrollAPI/ClosePayrollPeriodsBatch_MV?value={0}", QueryString.Value(value)), closeRequest, cancellationToken);
        }

        /// <summary>
        /// Posts an object-typed entity and reads an UpdateResponse wrapping a bool.
        /// </summary>
        public Task<UpdateResponse<bool>> ContributionSave(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/GrossPayrollAPI/ContributionSave", entity, cancellationToken);
        }

        /// <summary>
        /// Posts fund request details and reads a CreateInvoiceProcessResponse, the same response
        /// type that CreateInvoiceFromCrewAllotments reads.
        /// </summary>
        public Task<CreateInvoiceProcessResponse> CreateFundRequestsProcess(List<FundRequestDetail> fundRequests, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<CreateInvoiceProcessResponse, List<FundRequestDetail>>("api/v1/GrossPayrollAPI/CreateFundRequestsProcess", fundRequests, cancellationToken);
        }

        /// <summary>
        /// The body is a single PostCrewAllotmentsRequest, and the result type matches
        /// CreateFundRequestsProcess.
        /// </summary>
        public Task<CreateInvoiceProcessResponse> CreateInvoiceFromCrewAllotments(PostCrewAllotmentsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<CreateInvoiceProcessResponse, PostCrewAllotmentsRequest>("api/v1/GrossPayrollAPI/CreateInvoiceFromCrewAllotments", request, cancellationToken);
        }

        /// <summary>
        /// Timesheet ids are posted as a JSON array rather than placed in the query, so their
        /// number does not lengthen the URL.
        /// </summary>
        public Task<bool> DeleteCrewFromTimesheet(List<string> timesheetIds, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, List<string>>("api/v1/GrossPayrollAPI/DeleteCrewFromTimesheet", timesheetIds, cancellationToken);
        }

        /// <summary>
        /// Posts the allotment id list as the body and reads a bool; PushAllotmentToAPSBatch posts
        /// the same kind of list.
        /// </summary>
        public Task<bool> DeleteFundRequestDetail(List<string> ptaIdsList, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, List<string>>("api/v1/GrossPayrollAPI/DeleteFundRequestDetail", ptaIdsList, cancellationToken);
        }

        /// <summary>
        /// Posts payslip ids and reads the reply as a single string, not as raw bytes.
        /// </summary>
        public Task<string> DownloadMultiplePayslipsInZip(List<string> payEttIds, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, List<string>>("api/v1/GrossPayrollAPI/DownloadMultiplePayslipsInZip", payEttIds, cancellationToken);
        }

        /// <summary>
        /// payId is typed object here, where several other methods take a string, and it still
        /// passes through QueryString.Value into {0}.
        /// </summary>
        public Task<string> ExportCALNEVIOSeniorityRateFileTemplateBatch(object payId, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/GrossPayrollAPI/ExportCALNEVIOSeniorityRateFileTemplateBatch?payId={0}", cancellationToken, QueryString.Value(payId));
        }

        /// <summary>
        /// Posts pay ids and reads a List&lt;Lookup&gt; rather than a single string result.
        /// </summary>
        public Task<List<Lookup>> ExportInitialPayrollBalanceBatch(List<string> requestedPayids, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, List<string>>("api/v1/GrossPayrollAPI/ExportInitialPayrollBalanceBatch", requestedPayids, cancellationToken);
        }

        /// <summary>
        /// GET with the object-typed payId in {0}; the reply is read as a string.
        /// </summary>
        public Task<string> ExportPayrollBulkAdjustmentMultiTypeTemplateBatch(object payId, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/GrossPayrollAPI/ExportPayrollBulkAdjustmentMultiTypeTemplateBatch?payId={0}", cancellationToken, QueryString.Value(payId));
        }

        /// <summary>
        /// Same as ExportPayrollBulkAdjustmentMultiTypeTemplateBatch but on the _MV route.
        /// </summary>
        public Task<string> ExportPayrollBulkAdjustmentMultiTypeTemplateBatch_MV(object payId, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/GrossPayrollAPI/ExportPayrollBulkAdjustmentMultiTypeTemplateBatch_MV?payId={0}", cancellationToken, QueryString.Value(payId));
        }

        /// <summary>
        /// payId fills {0} and payScaleItemId fills {1}. Because both are strings, swapping the
        /// arguments at a call site swaps them in the query with no compile error.
        /// </summary>
        public Task<string> ExportPayrollBulkAdjustmentTemplateBatch(string payId, string payScaleItemId, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/GrossPayrollAPI/ExportPayrollBulkAdjustmentTemplateBatch?payId={0}&payScaleItemId={1}", cancellationToken, QueryString.Value(payId), QueryString.Value(payScaleItemId));
        }

        /// <summary>
        /// _MV counterpart of ExportPayrollBulkAdjustmentTemplateBatch, with the same two string
        /// query values in the same order.
        /// </summary>
        public Task<string> ExportPayrollBulkAdjustmentTemplateBatch_MV(string payId, string payScaleItemId, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/GrossPayrollAPI/ExportPayrollBulkAdjustmentTemplateBatch_MV?payId={0}&payScaleItemId={1}", cancellationToken, QueryString.Value(payId), QueryString.Value(payScaleItemId));
        }

        /// <summary>
        /// Posts the bank file requests as a JSON array. Unlike PreviewBankFileBatch, it returns
        /// the task directly without NotificationService.Follow.
        /// </summary>
        public Task<string> GenerateBankFileBatch(List<GenerateBankFileRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, List<GenerateBankFileRequest>>("api/v1/GrossPayrollAPI/GenerateBankFileBatch", request, cancellationToken);
        }

        public Task<string> GenerateGuernseyReport(string payId, CancellationToken cancellationToken)
        {
            // The GET task goes into NotificationService.Follow, and the task that call returns is
            // what the caller awaits.
            return NotificationService.Follow(this.Get<string>("api/v1/GrossPayrollAPI/GenerateGuernseyReport?payId={0}", cancellationToken, QueryString.Value(payId)));
        }

        /// <summary>
        /// Posts the payslip requests and routes the resulting task through
        /// NotificationService.Follow before returning it.
        /// </summary>
        public Task<List<string>> GeneratePaySlip(List<PayrollPayslipRequest> request, CancellationToken cancellationToken)
        {
            return NotificationService.Follow(this.PostAsJSon<List<string>, List<PayrollPayslipRequest>>("api/v1/GrossPayrollAPI/GeneratePaySlip", request, cancellationToken));
        }

        /// <summary>
        /// Takes the request as object, unlike GeneratePaySlip's typed list, and also returns
        /// through NotificationService.Follow.
        /// </summary>
        public Task<List<string>> GeneratePaySlip_MV(object request, CancellationToken cancellationToken)
        {
            return NotificationService.Follow(this.PostAsJSon<List<string>, object>("api/v1/GrossPayrollAPI/GeneratePaySlip_MV", request, cancellationToken));
        }

        /// <summary>
        /// Posts allotment requests and reads a List&lt;Lookup&gt;.
        /// </summary>
        public Task<List<Lookup>> GeneratePayrollAllotmentsExcelBatch(List<AllotmentRequest> allotmentRequests, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, List<AllotmentRequest>>("api/v1/GrossPayrollAPI/GeneratePayrollAllotmentsExcelBatch", allotmentRequests, cancellationToken);
        }

        /// <summary>
        /// A single request object is the body, and the reply is read as a string.
        /// </summary>
        public Task<string> GeneratePayrollExcelTemplateBatch(PayrollExcelRequest payrollExcelRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, PayrollExcelRequest>("api/v1/GrossPayrollAPI/GeneratePayrollExcelTemplateBatch", payrollExcelRequest, cancellationToken);
        }

        /// <summary>
        /// sendToMaster is written into the query with string.Format before posting, and the
        /// request list is the body.
        /// </summary>
        public Task<List<Lookup>> GeneratePayrollPortageExcelBatch(List<PayrollPeriodRequest> payrollExcelRequest, bool sendToMaster, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, List<PayrollPeriodRequest>>(string.Format("api/v1/GrossPayrollAPI/GeneratePayrollPortageExcelBatch?sendToMaster={0}", QueryString.Value(sendToMaster)), payrollExcelRequest, cancellationToken);
        }

        /// <summary>
        /// Unlike GeneratePayrollPortageExcelBatch, this _MV call sends no sendToMaster value at
        /// all.
        /// </summary>
        public Task<List<Lookup>> GeneratePayrollPortageExcelBatch_MV(List<PayrollPeriodRequest> payrollExcelRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, List<PayrollPeriodRequest>>("api/v1/GrossPayrollAPI/GeneratePayrollPortageExcelBatch_MV", payrollExcelRequest, cancellationToken);
        }

        /// <summary>
        /// GETs a report through NotificationService.Follow, with the object-typed payId filling
        /// {0}.
        /// </summary>
        public Task<string> GeneratePayrollSummaryReport_MV(object payId, CancellationToken cancellationToken)
        {
            return NotificationService.Follow(this.Get<string>("api/v1/GrossPayrollAPI/GeneratePayrollSummaryReport_MV?payId={0}", cancellationToken, QueryString.Value(payId)));
        }

        /// <summary>
        /// Posts the export request and reads a string.
        /// </summary>
        public Task<string> GeneratePayrollTransactionExcelByPayPeriodBatch(PayrollTransactionSummaryExportRequest payrollTransactionSummaryExportRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, PayrollTransactionSummaryExportRequest>("api/v1/GrossPayrollAPI/GeneratePayrollTransactionExcelByPayPeriodBatch", payrollTransactionSummaryExportRequest, cancellationToken);
        }

        /// <summary>
        /// The body is the monthly export request. This call and the by-pay-period export differ
        /// only in route and request type.
        /// </summary>
        public Task<string> GeneratePayrollTransactionExcelByVesselBatch(MonthlyPayrollTransactionSummaryExportRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, MonthlyPayrollTransactionSummaryExportRequest>("api/v1/GrossPayrollAPI/GeneratePayrollTransactionExcelByVesselBatch", request, cancellationToken);
        }

        /// <summary>
        /// Posts the client report request and reads a PayrollReportBatchResponse;
        /// GenerateReportSummaryOfEarningsBatch uses the same types on another route.
        /// </summary>
        public Task<PayrollReportBatchResponse> GenerateReportMonthAnalysisBatch(PayrollClientReportRequest reportRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PayrollReportBatchResponse, PayrollClientReportRequest>("api/v1/GrossPayrollAPI/GenerateReportMonthAnalysisBatch", reportRequest, cancellationToken);
        }

        /// <summary>
        /// Same request and response types as GenerateReportMonthAnalysisBatch.
        /// </summary>
        public Task<PayrollReportBatchResponse> GenerateReportSummaryOfEarningsBatch(PayrollClientReportRequest reportRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PayrollReportBatchResponse, PayrollClientReportRequest>("api/v1/GrossPayrollAPI/GenerateReportSummaryOfEarningsBatch", reportRequest, cancellationToken);
        }

        /// <summary>
        /// Posts the template request, and the reply is read as a string.
        /// </summary>
        public Task<string> GenerateTimesheetExcelTemplate(GenerateTimesheetExcelTemplateRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, GenerateTimesheetExcelTemplateRequest>("api/v1/GrossPayrollAPI/GenerateTimesheetExcelTemplate", request, cancellationToken);
        }

        /// <summary>
        /// Posts the history request and reads a list of AccumulatorHistoryResponse entries.
        /// </summary>
        public Task<List<AccumulatorHistoryResponse>> GetAccumulatorHistoryForCrew(AccumulationHistoryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<AccumulatorHistoryResponse>, AccumulationHistoryRequest>("api/v1/GrossPayrollAPI/GetAccumulatorHistoryForCrew", request, cancellationToken);
        }

        /// <summary>
        /// _MV route with the same request and response types as GetAccumulatorHistoryForCrew.
        /// </summary>
        public Task<List<AccumulatorHistoryResponse>> GetAccumulatorHistoryForCrew_MV(AccumulationHistoryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<AccumulatorHistoryResponse>, AccumulationHistoryRequest>("api/v1/GrossPayrollAPI/GetAccumulatorHistoryForCrew_MV", request, cancellationToken);
        }

        /// <summary>
        /// Parameterless GET whose reply is read as List&lt;Lookup&gt;.
        /// </summary>
        public Task<List<Lookup>> GetActivityScheduleTemplate(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/GrossPayrollAPI/GetActivityScheduleTemplate", cancellationToken);
        }

        /// <summary>
        /// The parameter named token here is the cancellation token, not the AccessToken given to
        /// the base; clientId fills {0}.
        /// </summary>
        public Task<List<PayScaleItemDetail>> GetAdjustmentPayscaleItems(string clientId, CancellationToken token)
        {
            return this.Get<List<PayScaleItemDetail>>("api/v1/GrossPayrollAPI/GetAdjustmentPayscaleItems?clientId={0}", token, QueryString.Value(clientId));
        }

        /// <summary>
        /// clientId fills {0} and the bool value fills {1} in the GET template.
        /// </summary>
        public Task<List<ManualAdjustmentResponse>> GetAdjustmentsByClientId(string clientId, bool value, CancellationToken cancellationToken)
        {
            return this.Get<List<ManualAdjustmentResponse>>("api/v1/GrossPayrollAPI/GetAdjustmentsByClientId?clientId={0}&value={1}", cancellationToken, QueryString.Value(clientId), QueryString.Value(value));
        }

        /// <summary>
        /// Posts the paged vessel search and reads a PagedResponse wrapping the vessel list.
        /// </summary>
        public Task<PagedResponse<List<VesselDetails>>> GetAllVesselsLookup(CorePagedRequest<VesselSearchItem> searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<VesselDetails>>, CorePagedRequest<VesselSearchItem>>("api/v1/GrossPayrollAPI/GetAllVesselsLookup", searchRequest, cancellationToken);
        }

        /// <summary>
        /// Paging and search criteria travel together in one CorePagedRequest body.
        /// </summary>
        public Task<PagedResponse<List<CrewPostAllotmentDetails>>> GetAllotmentDetailsForPayCenter(CorePagedRequest<SearchAllotmentDetailsForPayCenterRequest> corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<CrewPostAllotmentDetails>>, CorePagedRequest<SearchAllotmentDetailsForPayCenterRequest>>("api/v1/GrossPayrollAPI/GetAllotmentDetailsForPayCenter", corePagedRequest, cancellationToken);
        }

        /// <summary>
        /// Paging goes in the body as a PagedRequest, while payId rides in the query, formatted
        /// here before posting.
        /// </summary>
        public Task<PagedResponse<List<CrewPostAllotmentDetails>>> GetAllotmentDetailsForPost(PagedRequest request, string payId, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<CrewPostAllotmentDetails>>, PagedRequest>(string.Format("api/v1/GrossPayrollAPI/GetAllotmentDetailsForPost?payId={0}", QueryString.Value(payId)), request, cancellationToken);
        }

        /// <summary>
        /// Parameterless GET whose reply is read as List&lt;Lookup&gt;.
        /// </summary>
        public Task<List<Lookup>> GetAllowancePayScaleLookup(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/GrossPayrollAPI/GetAllowancePayScaleLookup", cancellationToken);
        }

        /// <summary>
        /// allowanceHeaderId is the only query value, in {0}.
        /// </summary>
        public Task<List<PayAllowanceTemplateDetail>> GetAllowanceTemplateDetailsByAlhId(string allowanceHeaderId, CancellationToken cancellationToken)
        {
            return this.Get<List<PayAllowanceTemplateDetail>>("api/v1/GrossPayrollAPI/GetAllowanceTemplateDetailsByAlhId?allowanceHeaderId={0}", cancellationToken, QueryString.Value(allowanceHeaderId));
        }

        /// <summary>
        /// Three query values in order: allowanceDescription fills {0}, fetchStatus {1} and
        /// allowanceHeaderIdForEdit {2}. fetchStatus is nullable, and how null is rendered is left
        /// to QueryString.Value.
        /// </summary>
        public Task<List<PayAllowanceTemplateHeader>> GetAllowanceTemplateHeader(string allowanceDescription, StatusFilter? fetchStatus, string allowanceHeaderIdForEdit, CancellationToken cancellationToken)
        {
            return this.Get<List<PayAllowanceTemplateHeader>>("api/v1/GrossPayrollAPI/GetAllowanceTemplateHeader?allowanceDescription={0}&fetchStatus={1}&allowanceHeaderIdForEdit={2}", cancellationToken, QueryString.Value(allowanceDescription), QueryString.Value(fetchStatus), QueryString.Value(allowanceHeaderIdForEdit));
        }

        /// <summary>
        /// Parameterless GET with the same element type as GetMappedSigningCompaniesDetail, which
        /// also sends a cenId.
        /// </summary>
        public Task<List<PayCenterSignCompanyDetail>> GetAvailableSigningCompaniesDetail(CancellationToken cancellationToken)
        {
            return this.Get<List<PayCenterSignCompanyDetail>>("api/v1/GrossPayrollAPI/GetAvailableSigningCompaniesDetail", cancellationToken);
        }

        /// <summary>
        /// Posts a BackDateDetailsRequest and reads one BackDateDetailsResponse.
        /// </summary>
        public Task<BackDateDetailsResponse> GetBackDateDetails(BackDateDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<BackDateDetailsResponse, BackDateDetailsRequest>("api/v1/GrossPayrollAPI/GetBackDateDetails", request, cancellationToken);
        }

        /// <summary>
        /// Parameterless GET of the bulk adjustment configuration list.
        /// </summary>
        public Task<List<BulkAdjustmentConfig>> GetBulkAdjustmentConfig(CancellationToken cancellationToken)
        {
            return this.Get<List<BulkAdjustmentConfig>>("api/v1/GrossPayrollAPI/GetBulkAdjustmentConfig", cancellationToken);
        }

        /// <summary>
        /// Unpaged form; GetChartDetailAccountListPaged wraps the same request type in
        /// CorePagedRequest.
        /// </summary>
        public Task<List<ChartDetailAccountResponse>> GetChartDetailAccountList(ChartDetailAccountRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ChartDetailAccountResponse>, ChartDetailAccountRequest>("api/v1/GrossPayrollAPI/GetChartDetailAccountList", request, cancellationToken);
        }

        /// <summary>
        /// Paged form of GetChartDetailAccountList, with the list carried inside PagedResponse.
        /// </summary>
        public Task<PagedResponse<List<ChartDetailAccountResponse>>> GetChartDetailAccountListPaged(CorePagedRequest<ChartDetailAccountRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<ChartDetailAccountResponse>>, CorePagedRequest<ChartDetailAccountRequest>>("api/v1/GrossPayrollAPI/GetChartDetailAccountListPaged", request, cancellationToken);
        }

        /// <summary>
        /// clientId fills {0}, and the reply is a list of mapping entries.
        /// </summary>
        public Task<List<ClientAccumulatorMappingDetail>> GetClientAccumulatorMappingById(string clientId, CancellationToken cancellationToken)
        {
            return this.Get<List<ClientAccumulatorMappingDetail>>("api/v1/GrossPayrollAPI/GetClientAccumulatorMappingById?clientId={0}", cancellationToken, QueryString.Value(clientId));
        }

        /// <summary>
        /// Reads one ClientContributionDetails object for the clientId in {0}.
        /// </summary>
        public Task<ClientContributionDetails> GetClientContributionDetails(string clientId, CancellationToken cancellationToken)
        {
            return this.Get<ClientContributionDetails>("api/v1/GrossPayrollAPI/GetClientContributionDetails?clientId={0}", cancellationToken, QueryString.Value(clientId));
        }

        /// <summary>
        /// The query key here is clientIdentifier, not clientId; its value fills {0}.
        /// </summary>
        public Task<ClientSetUpDetail> GetClientSetUpDetail(string clientIdentifier, CancellationToken cancellationToken)
        {
            return this.Get<ClientSetUpDetail>("api/v1/GrossPayrollAPI/GetClientSetUpDetail?clientIdentifier={0}", cancellationToken, QueryString.Value(clientIdentifier));
        }

        /// <summary>
        /// Paged client setup search posted as a CorePagedRequest carrying a ClientSetUpListFilter.
        /// </summary>
        public Task<PagedResponse<List<ClientSetUpResponse>>> GetClientSetUpListPaged(CorePagedRequest<ClientSetUpListFilter> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<ClientSetUpResponse>>, CorePagedRequest<ClientSetUpListFilter>>("api/v1/GrossPayrollAPI/GetClientSetUpListPaged", request, cancellationToken);
        }

        /// <summary>
        /// Returns the same type as GetVesselDetailsByClientId, but this route's query key is
        /// clientId.
        /// </summary>
        public Task<List<ClientVesselDetail>> GetClientVesselDetailsByClientId(string clientId, CancellationToken cancellationToken)
        {
            return this.Get<List<ClientVesselDetail>>("api/v1/GrossPayrollAPI/GetClientVesselDetailsByClientId?clientId={0}", cancellationToken, QueryString.Value(clientId));
        }

        /// <summary>
        /// The query key is written pPCId, exactly as the parameter is.
        /// </summary>
        public Task<List<CrewContractualEarningDetails>> GetContractualDetailsById(string pPCId, CancellationToken cancellationToken)
        {
            return this.Get<List<CrewContractualEarningDetails>>("api/v1/GrossPayrollAPI/GetContractualDetailsById?pPCId={0}", cancellationToken, QueryString.Value(pPCId));
        }

        /// <summary>
        /// Parameterless GET read as a list of ContributionTypeResponse.
        /// </summary>
        public Task<List<ContributionTypeResponse>> GetContributionPayscaleItems(CancellationToken cancellationToken)
        {
            return this.Get<List<ContributionTypeResponse>>("api/v1/GrossPayrollAPI/GetContributionPayscaleItems", cancellationToken);
        }

        /// <summary>
        /// cenId fills {0}; GetCostCenterHeaderDetails uses the same key and return type on another
        /// route.
        /// </summary>
        public Task<CostCenterDetail> GetCostCenterDetailById(string cenId, CancellationToken cancellationToken)
        {
            return this.Get<CostCenterDetail>("api/v1/GrossPayrollAPI/GetCostCenterDetailById?cenId={0}", cancellationToken, QueryString.Value(cenId));
        }

        /// <summary>
        /// Same query key and return type as GetCostCenterDetailById.
        /// </summary>
        public Task<CostCenterDetail> GetCostCenterHeaderDetails(string cenId, CancellationToken cancellationToken)
        {
            return this.Get<CostCenterDetail>("api/v1/GrossPayrollAPI/GetCostCenterHeaderDetails?cenId={0}", cancellationToken, QueryString.Value(cenId));
        }

        /// <summary>
        /// Reads a bare int from the reply; only the cancellation token is passed.
        /// </summary>
        public Task<int> GetCostCenterNextSequenceNo(CancellationToken cancellationToken)
        {
            return this.Get<int>("api/v1/GrossPayrollAPI/GetCostCenterNextSequenceNo", cancellationToken);
        }

        /// <summary>
        /// Posts the filter as the body, though the result is a plain list rather than a paged
        /// response.
        /// </summary>
        public Task<List<CostCenterDetail>> GetCostCenterSideDetailsList(ClientSetUpListFilter searchFilter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CostCenterDetail>, ClientSetUpListFilter>("api/v1/GrossPayrollAPI/GetCostCenterSideDetailsList", searchFilter, cancellationToken);
        }

        /// <summary>
        /// Posts the crew detail request; the _MV variant takes the same request type.
        /// </summary>
        public Task<List<CrewAccumulatorDetail>> GetCrewAccumulatorDetails(PayrollCrewDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrewAccumulatorDetail>, PayrollCrewDetailRequest>("api/v1/GrossPayrollAPI/GetCrewAccumulatorDetails", request, cancellationToken);
        }

        /// <summary>
        /// _MV counterpart with identical request and response types.
        /// </summary>
        public Task<List<CrewAccumulatorDetail>> GetCrewAccumulatorDetails_MV(PayrollCrewDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrewAccumulatorDetail>, PayrollCrewDetailRequest>("api/v1/GrossPayrollAPI/GetCrewAccumulatorDetails_MV", request, cancellationToken);
        }

        /// <summary>
        /// Fetches a single allotment by the ptaId in {0}; GetCrewAllotmentDetailList fetches
        /// several by posting ids.
        /// </summary>
        public Task<CrewAllotmentBankDetails> GetCrewAllotmentDetail(string ptaId, CancellationToken cancellationToken)
        {
            return this.Get<CrewAllotmentBankDetails>("api/v1/GrossPayrollAPI/GetCrewAllotmentDetail?ptaId={0}", cancellationToken, QueryString.Value(ptaId));
        }

        /// <summary>
        /// Batch form of GetCrewAllotmentDetail: the ids go in the body, so any number can be sent
        /// in one call.
        /// </summary>
        public Task<List<CrewAllotmentBankDetails>> GetCrewAllotmentDetailList(List<string> allotmentIds, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrewAllotmentBankDetails>, List<string>>("api/v1/GrossPayrollAPI/GetCrewAllotmentDetailList", allotmentIds, cancellationToken);
        }

        /// <summary>
        /// Posts an AllotmentSummaryRequest and reads one header response object.
        /// </summary>
        public Task<CrewAllotmentDetailsResponse> GetCrewAllotmentHeaderDetails(AllotmentSummaryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<CrewAllotmentDetailsResponse, AllotmentSummaryRequest>("api/v1/GrossPayrollAPI/GetCrewAllotmentHeaderDetails", request, cancellationToken);
        }

        /// <summary>
        /// Posts the tracker search. The five allowance tracker calls below and
        /// GetTimesheetApprovalPendingSummary post the same request type.
        /// </summary>
        public Task<List<CrewAllowanceTrackingDetails>> GetCrewAllowanceSummaryTrackingDetails(CrewAllowanceTrackerSearchRequest searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrewAllowanceTrackingDetails>, CrewAllowanceTrackerSearchRequest>("api/v1/GrossPayrollAPI/GetCrewAllowanceSummaryTrackingDetails", searchRequest, cancellationToken);
        }

        /// <summary>
        /// Returns the same element type as GetCrewAllowanceSummaryTrackingDetails, from a separate
        /// route.
        /// </summary>
        public Task<List<CrewAllowanceTrackingDetails>> GetCrewAllowanceTrackerEarningsDeductionDetails(CrewAllowanceTrackerSearchRequest searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrewAllowanceTrackingDetails>, CrewAllowanceTrackerSearchRequest>("api/v1/GrossPayrollAPI/GetCrewAllowanceTrackerEarningsDeductionDetails", searchRequest, cancellationToken);
        }

        /// <summary>
        /// Reads pay scale column definitions, with the same types as
        /// GetCrewAllowanceTrackerPayscaleColumns.
        /// </summary>
        public Task<List<CrewAllowanceTrackerPayscaleColumns>> GetCrewAllowanceTrackerEarningsDeductionsPayscaleColumns(CrewAllowanceTrackerSearchRequest searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrewAllowanceTrackerPayscaleColumns>, CrewAllowanceTrackerSearchRequest>("api/v1/GrossPayrollAPI/GetCrewAllowanceTrackerEarningsDeductionsPayscaleColumns", searchRequest, cancellationToken);
        }

        /// <summary>
        /// Same request and response types as the earnings and deductions column call above.
        /// </summary>
        public Task<List<CrewAllowanceTrackerPayscaleColumns>> GetCrewAllowanceTrackerPayscaleColumns(CrewAllowanceTrackerSearchRequest searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrewAllowanceTrackerPayscaleColumns>, CrewAllowanceTrackerSearchRequest>("api/v1/GrossPayrollAPI/GetCrewAllowanceTrackerPayscaleColumns", searchRequest, cancellationToken);
        }

        /// <summary>
        /// Reads summary rows rather than per-crew tracking details.
        /// </summary>
        public Task<List<CrewAllowanceTrackerSummary>> GetCrewAllowanceTrackerSummary(CrewAllowanceTrackerSearchRequest searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrewAllowanceTrackerSummary>, CrewAllowanceTrackerSearchRequest>("api/v1/GrossPayrollAPI/GetCrewAllowanceTrackerSummary", searchRequest, cancellationToken);
        }

        /// <summary>
        /// Tracking details whose element type is shared with the summary-tracking and
        /// earnings-and-deduction detail calls.
        /// </summary>
        public Task<List<CrewAllowanceTrackingDetails>> GetCrewAllowanceTrackingDetails(CrewAllowanceTrackerSearchRequest searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrewAllowanceTrackingDetails>, CrewAllowanceTrackerSearchRequest>("api/v1/GrossPayrollAPI/GetCrewAllowanceTrackingDetails", searchRequest, cancellationToken);
        }

        /// <summary>
        /// Paged list posted as a CorePagedRequest&lt;PayrollSummaryRequest&gt;, the request type
        /// several other paged summary calls here also use.
        /// </summary>
        public Task<PagedResponse<List<CrewEarningDeductionSummaryResponse>>> GetCrewAwaitingForReviewListPaged(CorePagedRequest<PayrollSummaryRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<CrewEarningDeductionSummaryResponse>>, CorePagedRequest<PayrollSummaryRequest>>("api/v1/GrossPayrollAPI/GetCrewAwaitingForReviewListPaged", request, cancellationToken);
        }

        /// <summary>
        /// The _MV form is not paged: it takes PayrollSummaryRequest_MV and returns a plain list.
        /// </summary>
        public Task<List<CrewEarningDeductionSummaryResponse>> GetCrewAwaitingForReviewList_MV(PayrollSummaryRequest_MV requestObject, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrewEarningDeductionSummaryResponse>, PayrollSummaryRequest_MV>("api/v1/GrossPayrollAPI/GetCrewAwaitingForReviewList_MV", requestObject, cancellationToken);
        }

        /// <summary>
        /// Takes PayrollCrewDetailRequest, while the _MV variant takes
        /// PayrollMultiserviceCrewDetailRequest.
        /// </summary>
        public Task<CrewBalanceSummaryDetails> GetCrewBalanceSummaryDetails(PayrollCrewDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<CrewBalanceSummaryDetails, PayrollCrewDetailRequest>("api/v1/GrossPayrollAPI/GetCrewBalanceSummaryDetails", request, cancellationToken);
        }

        /// <summary>
        /// Differs from GetCrewBalanceSummaryDetails in request type as well as route, but reads
        /// the same response type.
        /// </summary>
        public Task<CrewBalanceSummaryDetails> GetCrewBalanceSummaryDetails_MV(PayrollMultiserviceCrewDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<CrewBalanceSummaryDetails, PayrollMultiserviceCrewDetailRequest>("api/v1/GrossPayrollAPI/GetCrewBalanceSummaryDetails_MV", request, cancellationToken);
        }

        /// <summary>
        /// Posts the wage scale request and reads a list of contract pay scale entries.
        /// </summary>
        public Task<List<CrewContractPayScaleDetails>> GetCrewContractPayScaleDetails(CrewContractWageScaleRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrewContractPayScaleDetails>, CrewContractWageScaleRequest>("api/v1/GrossPayrollAPI/GetCrewContractPayScaleDetails", request, cancellationToken);
        }

        /// <summary>
        /// The parameter is spelled requset and is only passed through as the body.
        /// </summary>
        public Task<List<CrewPayscaleTransactionDetail>> GetCrewEarningDetailList(PayrollSummaryRequest requset, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrewPayscaleTransactionDetail>, PayrollSummaryRequest>("api/v1/GrossPayrollAPI/GetCrewEarningDetailList", requset, cancellationToken);
        }

        /// <summary>
        /// Posts summary criteria and reads crew summary rows.
        /// </summary>
        public Task<List<PayrollCrewSummaryResponse>> GetCrewForBulkAdjustment(PayrollSummaryRequest requestParameter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PayrollCrewSummaryResponse>, PayrollSummaryRequest>("api/v1/GrossPayrollAPI/GetCrewForBulkAdjustment", requestParameter, cancellationToken);
        }

        /// <summary>
        /// Criteria go in the body and ppcId in the query, formatted here; the two _MV variants
        /// below split their inputs the same way.
        /// </summary>
        public Task<List<CrewEarningDeductionSummaryResponse>> GetCrewForEditOpeningBalance(PayrollSummaryRequest requestObject, string ppcId, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrewEarningDeductionSummaryResponse>, PayrollSummaryRequest>(string.Format("api/v1/GrossPayrollAPI/GetCrewForEditOpeningBalance?ppcId={0}", QueryString.Value(ppcId)), requestObject, cancellationToken);
        }

        /// <summary>
        /// Same body and ppcId query as GetCrewForEditOpeningBalance_MV, on a route with ByCrewId
        /// in its name.
        /// </summary>
        public Task<List<CrewEarningDeductionSummaryResponse>> GetCrewForEditOpeningBalanceByCrewId_MV(PayrollSummaryRequest requestObject, string ppcId, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrewEarningDeductionSummaryResponse>, PayrollSummaryRequest>(string.Format("api/v1/GrossPayrollAPI/GetCrewForEditOpeningBalanceByCrewId_MV?ppcId={0}", QueryString.Value(ppcId)), requestObject, cancellationToken);
        }

        /// <summary>
        /// _MV counterpart of GetCrewForEditOpeningBalance with the same inputs.
        /// </summary>
        public Task<List<CrewEarningDeductionSummaryResponse>> GetCrewForEditOpeningBalance_MV(PayrollSummaryRequest requestObject, string ppcId, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrewEarningDeductionSummaryResponse>, PayrollSummaryRequest>(string.Format("api/v1/GrossPayrollAPI/GetCrewForEditOpeningBalance_MV?ppcId={0}", QueryString.Value(ppcId)), requestObject, cancellationToken);
        }

        /// <summary>
        /// Sends no ppcId, unlike the _MV variant, which adds one to the query.
        /// </summary>
        public Task<List<CrewEarningDeductionSummaryResponse>> GetCrewForEditStaticInput(PayrollSummaryRequest requestObject, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrewEarningDeductionSummaryResponse>, PayrollSummaryRequest>("api/v1/GrossPayrollAPI/GetCrewForEditStaticInput", requestObject, cancellationToken);
        }

        /// <summary>
        /// Adds ppcId to the query, which GetCrewForEditStaticInput does not send.
        /// </summary>
        public Task<List<CrewEarningDeductionSummaryResponse>> GetCrewForEditStaticInput_MV(PayrollSummaryRequest requestObject, string ppcId, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrewEarningDeductionSummaryResponse>, PayrollSummaryRequest>(string.Format("api/v1/GrossPayrollAPI/GetCrewForEditStaticInput_MV?ppcId={0}", QueryString.Value(ppcId)), requestObject, cancellationToken);
        }

        /// <summary>
        /// Posts the summary request; three initial-balance list routes share this request and
        /// response type.
        /// </summary>
        public Task<List<CrewEarningDeductionSummaryResponse>> GetCrewInitialBalanceByCrewIdList_MV(PayrollSummaryRequest parameter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrewEarningDeductionSummaryResponse>, PayrollSummaryRequest>("api/v1/GrossPayrollAPI/GetCrewInitialBalanceByCrewIdList_MV", parameter, cancellationToken);
        }

        /// <summary>
        /// Same request and response types as the _MV initial balance calls.
        /// </summary>
        public Task<List<CrewEarningDeductionSummaryResponse>> GetCrewInitialBalanceList(PayrollSummaryRequest parameter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrewEarningDeductionSummaryResponse>, PayrollSummaryRequest>("api/v1/GrossPayrollAPI/GetCrewInitialBalanceList", parameter, cancellationToken);
        }

        /// <summary>
        /// _MV counterpart of GetCrewInitialBalanceList with identical types.
        /// </summary>
        public Task<List<CrewEarningDeductionSummaryResponse>> GetCrewInitialBalanceList_MV(PayrollSummaryRequest parameter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrewEarningDeductionSummaryResponse>, PayrollSummaryRequest>("api/v1/GrossPayrollAPI/GetCrewInitialBalanceList_MV", parameter, cancellationToken);
        }

        /// <summary>
        /// payId fills {0}, and the reply is read as a list of invalid allotment details.
        /// </summary>
        public Task<List<CrewInvalidAllotmentDetail>> GetCrewInvalidAllotment(string payId, CancellationToken cancellationToken)
        {
            return this.Get<List<CrewInvalidAllotmentDetail>>("api/v1/GrossPayrollAPI/GetCrewInvalidAllotment?payId={0}", cancellationToken, QueryString.Value(payId));
        }

        /// <summary>
        /// Paged leave summary posted as CorePagedRequest&lt;CrewLeaveSummaryRequest&gt;.
        /// </summary>
        public Task<PagedResponse<List<CrewLeaveSummaryResponse>>> GetCrewLeaveSummaryPaged(CorePagedRequest<CrewLeaveSummaryRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<CrewLeaveSummaryResponse>>, CorePagedRequest<CrewLeaveSummaryRequest>>("api/v1/GrossPayrollAPI/GetCrewLeaveSummaryPaged", request, cancellationToken);
        }

        /// <summary>
        /// payId fills {0}; the reply elements are CrewProfileDetailResponse.
        /// </summary>
        public Task<List<CrewProfileDetailResponse>> GetCrewMissingContractList(string payId, CancellationToken cancellationToken)
        {
            return this.Get<List<CrewProfileDetailResponse>>("api/v1/GrossPayrollAPI/GetCrewMissingContractList?payId={0}", cancellationToken, QueryString.Value(payId));
        }

        /// <summary>
        /// Posts the search request; GetPayrollCrewAllowanceDetailsByCrewId posts the same request
        /// type.
        /// </summary>
        public Task<List<CrewMultiServicePayrollDetail>> GetCrewMultiServicePayrollDetail(SearchCrewMultiServicePayrollDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrewMultiServicePayrollDetail>, SearchCrewMultiServicePayrollDetailRequest>("api/v1/GrossPayrollAPI/GetCrewMultiServicePayrollDetail", request, cancellationToken);
        }

        /// <summary>
        /// Posts the search and reads the inputs detail list.
        /// </summary>
        public Task<List<CrewPayrollPeriodInputsDetail>> GetCrewPayrollPeriodInputsDetails(SearchCrewPayrollPeriodInputsDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrewPayrollPeriodInputsDetail>, SearchCrewPayrollPeriodInputsDetailsRequest>("api/v1/GrossPayrollAPI/GetCrewPayrollPeriodInputsDetails", request, cancellationToken);
        }

        /// <summary>
        /// Paged form; the _MV and _NS variants below are unpaged and take their own request types.
        /// </summary>
        public Task<PagedResponse<List<PayrollCrewSummaryResponse>>> GetCrewPayrollSummaryListPaged(CorePagedRequest<PayrollSummaryRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<PayrollCrewSummaryResponse>>, CorePagedRequest<PayrollSummaryRequest>>("api/v1/GrossPayrollAPI/GetCrewPayrollSummaryListPaged", request, cancellationToken);
        }

        /// <summary>
        /// Takes PayrollSummaryRequest_MV and returns an unpaged list.
        /// </summary>
        public Task<List<PayrollCrewSummaryResponse>> GetCrewPayrollSummaryList_MV(PayrollSummaryRequest_MV request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PayrollCrewSummaryResponse>, PayrollSummaryRequest_MV>("api/v1/GrossPayrollAPI/GetCrewPayrollSummaryList_MV", request, cancellationToken);
        }

        /// <summary>
        /// Takes PayrollSummaryRequest_NS, the same type GetProcessedPayrollCrewSummaryList posts.
        /// </summary>
        public Task<List<PayrollCrewSummaryResponse>> GetCrewPayrollSummaryList_NS(PayrollSummaryRequest_NS request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PayrollCrewSummaryResponse>, PayrollSummaryRequest_NS>("api/v1/GrossPayrollAPI/GetCrewPayrollSummaryList_NS", request, cancellationToken);
        }

        /// <summary>
        /// ptkId fills {0}; GetTimesheetTrackerMissingCrew and RollbackTimesheet use the same key.
        /// </summary>
        public Task<List<CrewTimesheetTrackerDetails>> GetCrewTimesheetTrackerDetails(string ptkId, CancellationToken cancellationToken)
        {
            return this.Get<List<CrewTimesheetTrackerDetails>>("api/v1/GrossPayrollAPI/GetCrewTimesheetTrackerDetails?ptkId={0}", cancellationToken, QueryString.Value(ptkId));
        }

        /// <summary>
        /// isopen goes in the query, written before posting, and the request object is the body.
        /// </summary>
        public Task<List<CrewTransactionResponse>> GetCrewTransaction(CrewTransactionRequest request, bool isopen, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrewTransactionResponse>, CrewTransactionRequest>(string.Format("api/v1/GrossPayrollAPI/GetCrewTransaction?isopen={0}", QueryString.Value(isopen)), request, cancellationToken);
        }

        /// <summary>
        /// payId fills {0}; the element type is shared with GetSummaryOfAccountsList.
        /// </summary>
        public Task<List<SummaryOfAccountsResponse>> GetDetailsForPostToAccount(string payId, CancellationToken cancellationToken)
        {
            return this.Get<List<SummaryOfAccountsResponse>>("api/v1/GrossPayrollAPI/GetDetailsForPostToAccount?payId={0}", cancellationToken, QueryString.Value(payId));
        }

        /// <summary>
        /// Posts the import request; GetImportAllotmentValidationErrors posts the same type to
        /// another route.
        /// </summary>
        public Task<List<AllotmentValidationResponse>> GetDuplicateAllotmentsWhileImport(ImportCrewAllotmentRequest importAllotmentFile, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<AllotmentValidationResponse>, ImportCrewAllotmentRequest>("api/v1/GrossPayrollAPI/GetDuplicateAllotmentsWhileImport", importAllotmentFile, cancellationToken);
        }

        /// <summary>
        /// The route and method name keep the spelling Duplicte; the same list type is both sent
        /// and returned.
        /// </summary>
        public Task<List<BulkAdjustmentMultiTypeTransactionDetails>> GetDuplicteTransactionDetailsForImport_MV(List<BulkAdjustmentMultiTypeTransactionDetails> crewDetailList, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<BulkAdjustmentMultiTypeTransactionDetails>, List<BulkAdjustmentMultiTypeTransactionDetails>>("api/v1/GrossPayrollAPI/GetDuplicteTransactionDetailsForImport_MV", crewDetailList, cancellationToken);
        }

        /// <summary>
        /// Posts the payscale search and reads timesheet payscale rows.
        /// </summary>
        public Task<List<CrewTimesheetPayscaleDetail>> GetDynamicTimesheetPayscale(SearchDynamicTimesheetPayscaleRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrewTimesheetPayscaleDetail>, SearchDynamicTimesheetPayscaleRequest>("api/v1/GrossPayrollAPI/GetDynamicTimesheetPayscale", request, cancellationToken);
        }

        /// <summary>
        /// wagescaleId fills {0}.
        /// </summary>
        public Task<List<PayRollPayScaleItemDetail>> GetEarningsAndContributionByWagescaleId(string wagescaleId, CancellationToken cancellationToken)
        {
            return this.Get<List<PayRollPayScaleItemDetail>>("api/v1/GrossPayrollAPI/GetEarningsAndContributionByWagescaleId?wagescaleId={0}", cancellationToken, QueryString.Value(wagescaleId));
        }

        /// <summary>
        /// Export-side counterpart to the import validation calls, posting an
        /// ExportCrewAllotmentRequest.
        /// </summary>
        public Task<List<AllotmentValidationResponse>> GetExportAllotmentValidationErrors(ExportCrewAllotmentRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<AllotmentValidationResponse>, ExportCrewAllotmentRequest>("api/v1/GrossPayrollAPI/GetExportAllotmentValidationErrors", request, cancellationToken);
        }

        /// <summary>
        /// GET with pecId in {0}; the _MV variant posts a request object instead.
        /// </summary>
        public Task<List<PayrollAuditLogResponse>> GetExtraCrewAuditLogById(string pecId, CancellationToken cancellationToken)
        {
            return this.Get<List<PayrollAuditLogResponse>>("api/v1/GrossPayrollAPI/GetExtraCrewAuditLogById?pecId={0}", cancellationToken, QueryString.Value(pecId));
        }

        /// <summary>
        /// Unlike GetExtraCrewAuditLogById, this sends its criteria as a body.
        /// </summary>
        public Task<List<PayrollAuditLogResponse>> GetExtraCrewAuditLogById_MV(SearchMVExtraCrewAuditLogByIdRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PayrollAuditLogResponse>, SearchMVExtraCrewAuditLogByIdRequest>("api/v1/GrossPayrollAPI/GetExtraCrewAuditLogById_MV", request, cancellationToken);
        }

        /// <summary>
        /// The object-typed payId fills {0}, and the reply is read as column headers.
        /// </summary>
        public Task<List<PayrollColumnHeader>> GetExtraCrewColumnHeaders(object payId, CancellationToken cancellationToken)
        {
            return this.Get<List<PayrollColumnHeader>>("api/v1/GrossPayrollAPI/GetExtraCrewColumnHeaders?payId={0}", cancellationToken, QueryString.Value(payId));
        }

        /// <summary>
        /// Posts the extra crew summary request and reads transaction summaries.
        /// </summary>
        public Task<List<ExtraCrewTransactionSummaryResponse>> GetExtraCrewForEditStaticInput_MV(ExtraCrewSummaryRequest requestObject, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ExtraCrewTransactionSummaryResponse>, ExtraCrewSummaryRequest>("api/v1/GrossPayrollAPI/GetExtraCrewForEditStaticInput_MV", requestObject, cancellationToken);
        }

        /// <summary>
        /// Posts the input detail request; the _MV variant differs only in route.
        /// </summary>
        public Task<List<ExtraCrewPayrollPeriodInputsDetail>> GetExtraCrewInputsDetailsById(ExtraCrewInputDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ExtraCrewPayrollPeriodInputsDetail>, ExtraCrewInputDetailRequest>("api/v1/GrossPayrollAPI/GetExtraCrewInputsDetailsById", request, cancellationToken);
        }

        /// <summary>
        /// _MV counterpart with identical types.
        /// </summary>
        public Task<List<ExtraCrewPayrollPeriodInputsDetail>> GetExtraCrewInputsDetailsById_MV(ExtraCrewInputDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ExtraCrewPayrollPeriodInputsDetail>, ExtraCrewInputDetailRequest>("api/v1/GrossPayrollAPI/GetExtraCrewInputsDetailsById_MV", request, cancellationToken);
        }

        /// <summary>
        /// Posts the summary request and reads extra crew summary rows.
        /// </summary>
        public Task<List<PayrollExtraCrewSummaryResponse>> GetExtraCrewPayrollSummaryList_MV(ExtraCrewSummaryRequest fetchExtraCrewSummaryRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PayrollExtraCrewSummaryResponse>, ExtraCrewSummaryRequest>("api/v1/GrossPayrollAPI/GetExtraCrewPayrollSummaryList_MV", fetchExtraCrewSummaryRequest, cancellationToken);
        }

        /// <summary>
        /// Reads transaction details of the same type as GetPayrollCrewTransactionById, from an
        /// extra crew route.
        /// </summary>
        public Task<List<PayrollCrewTransactionDetail>> GetExtraCrewTransactionById(ExtraCrewSummaryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PayrollCrewTransactionDetail>, ExtraCrewSummaryRequest>("api/v1/GrossPayrollAPI/GetExtraCrewTransactionById", request, cancellationToken);
        }

        /// <summary>
        /// _MV counterpart with the same request and result types.
        /// </summary>
        public Task<List<PayrollCrewTransactionDetail>> GetExtraCrewTransactionById_MV(ExtraCrewSummaryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PayrollCrewTransactionDetail>, ExtraCrewSummaryRequest>("api/v1/GrossPayrollAPI/GetExtraCrewTransactionById_MV", request, cancellationToken);
        }

        /// <summary>
        /// Parameterless GET of a lookup list.
        /// </summary>
        public Task<List<Lookup>> GetFrequency(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/GrossPayrollAPI/GetFrequency", cancellationToken);
        }

        /// <summary>
        /// Parameterless GET read as a list of FundRequestStatus.
        /// </summary>
        public Task<List<FundRequestStatus>> GetFundRequestStatuses(CancellationToken cancellationToken)
        {
            return this.Get<List<FundRequestStatus>>("api/v1/GrossPayrollAPI/GetFundRequestStatuses", cancellationToken);
        }

        /// <summary>
        /// Same request type as GetDuplicateAllotmentsWhileImport, with results read as validation
        /// responses.
        /// </summary>
        public Task<List<AllotmentValidationResponse>> GetImportAllotmentValidationErrors(ImportCrewAllotmentRequest importAllotmentFile, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<AllotmentValidationResponse>, ImportCrewAllotmentRequest>("api/v1/GrossPayrollAPI/GetImportAllotmentValidationErrors", importAllotmentFile, cancellationToken);
        }

        /// <summary>
        /// Posts contract parameters; the _MV variant is the same call on its own route.
        /// </summary>
        public Task<List<InvalidCrewContractResponse>> GetInvalidCrewContractDetails(List<CrewContractParameter> items, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InvalidCrewContractResponse>, List<CrewContractParameter>>("api/v1/GrossPayrollAPI/GetInvalidCrewContractDetails", items, cancellationToken);
        }

        /// <summary>
        /// _MV counterpart with identical types.
        /// </summary>
        public Task<List<InvalidCrewContractResponse>> GetInvalidCrewContractDetails_MV(List<CrewContractParameter> items, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InvalidCrewContractResponse>, List<CrewContractParameter>>("api/v1/GrossPayrollAPI/GetInvalidCrewContractDetails_MV", items, cancellationToken);
        }

        /// <summary>
        /// cenId fills {0}, as in the cost center GETs.
        /// </summary>
        public Task<List<PayCenterSignCompanyDetail>> GetMappedSigningCompaniesDetail(string cenId, CancellationToken cancellationToken)
        {
            return this.Get<List<PayCenterSignCompanyDetail>>("api/v1/GrossPayrollAPI/GetMappedSigningCompaniesDetail?cenId={0}", cancellationToken, QueryString.Value(cenId));
        }

        /// <summary>
        /// No user id is passed by this method; only the PagedRequest is posted.
        /// </summary>
        public Task<PagedResponse<List<Lookup>>> GetMappedVesselsByUserIdPaged(PagedRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<Lookup>>, PagedRequest>("api/v1/GrossPayrollAPI/GetMappedVesselsByUserIdPaged", request, cancellationToken);
        }

        /// <summary>
        /// Posts a crew count request. The _MV variant GETs by payPeriodId instead, and the _NS
        /// variant posts the same request type.
        /// </summary>
        public Task<List<MismatchedCrewDetails>> GetMismatchedCrewDetails(PayrollCrewCountRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<MismatchedCrewDetails>, PayrollCrewCountRequest>("api/v1/GrossPayrollAPI/GetMismatchedCrewDetails", request, cancellationToken);
        }

        /// <summary>
        /// Sends only payPeriodId as a query value, unlike its POST-based siblings.
        /// </summary>
        public Task<List<MismatchedCrewDetails>> GetMismatchedCrewDetails_MV(string payPeriodId, CancellationToken cancellationToken)
        {
            return this.Get<List<MismatchedCrewDetails>>("api/v1/GrossPayrollAPI/GetMismatchedCrewDetails_MV?payPeriodId={0}", cancellationToken, QueryString.Value(payPeriodId));
        }

        /// <summary>
        /// Same request type as GetMismatchedCrewDetails, on the _NS route.
        /// </summary>
        public Task<List<MismatchedCrewDetails>> GetMismatchedCrewDetails_NS(PayrollCrewCountRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<MismatchedCrewDetails>, PayrollCrewCountRequest>("api/v1/GrossPayrollAPI/GetMismatchedCrewDetails_NS", request, cancellationToken);
        }

        /// <summary>
        /// isActiveOnly fills {0}; the token parameter is the cancellation token.
        /// </summary>
        public Task<List<MovementTypeDetail>> GetMovementTypes(bool isActiveOnly, CancellationToken token)
        {
            return this.Get<List<MovementTypeDetail>>("api/v1/GrossPayrollAPI/GetMovementTypes?isActiveOnly={0}", token, QueryString.Value(isActiveOnly));
        }

        /// <summary>
        /// payId goes in the query and crewList in the body as a JSON array of strings.
        /// </summary>
        public Task<List<NonApprovedCrewDetailResponse>> GetNonApprovedCrewDetails(object payId, List<string> crewList, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<NonApprovedCrewDetailResponse>, List<string>>(string.Format("api/v1/GrossPayrollAPI/GetNonApprovedCrewDetails?payId={0}", QueryString.Value(payId)), crewList, cancellationToken);
        }

        /// <summary>
        /// The enum value goes through QueryString.Value into {0}.
        /// </summary>
        public Task<List<Lookup>> GetObAttributeType(OnboardAttributeLookupCode transactionType, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/GrossPayrollAPI/GetObAttributeType?transactionType={0}", cancellationToken, QueryString.Value(transactionType));
        }

        /// <summary>
        /// Paged off-signer list posted with PayrollSummaryRequest criteria.
        /// </summary>
        public Task<PagedResponse<List<OffSignerCrewDetailResponse>>> GetOffSignerCrewListPaged(CorePagedRequest<PayrollSummaryRequest> searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<OffSignerCrewDetailResponse>>, CorePagedRequest<PayrollSummaryRequest>>("api/v1/GrossPayrollAPI/GetOffSignerCrewListPaged", searchRequest, cancellationToken);
        }

        /// <summary>
        /// selectedMenu is the body, while selectedMonth and the nullable selectedTransactionStatus
        /// are formatted into the query as {0} and {1}.
        /// </summary>
        public Task<CrewOnboardTransactionDetails> GetOnboardTransactionsList(PayrollMenuHierarchyItem selectedMenu, DateTime selectedMonth, PayrollOBTransactionStatus? selectedTransactionStatus, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<CrewOnboardTransactionDetails, PayrollMenuHierarchyItem>(string.Format("api/v1/GrossPayrollAPI/GetOnboardTransactionsList?selectedMonth={0}&selectedTransactionStatus={1}", QueryString.Value(selectedMonth), QueryString.Value(selectedTransactionStatus)), selectedMenu, cancellationToken);
        }

        /// <summary>
        /// Paged summary posted as CorePagedRequest&lt;PayrollSummaryRequest&gt;.
        /// </summary>
        public Task<PagedResponse<List<CrewEarningDeductionSummaryResponse>>> GetOpenPayrollCrewEarningDeductionSummaryPaged(CorePagedRequest<PayrollSummaryRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<CrewEarningDeductionSummaryResponse>>, CorePagedRequest<PayrollSummaryRequest>>("api/v1/GrossPayrollAPI/GetOpenPayrollCrewEarningDeductionSummaryPaged", request, cancellationToken);
        }

        /// <summary>
        /// Unpaged _MV form taking PayrollSummaryRequest_MV.
        /// </summary>
        public Task<List<CrewEarningDeductionSummaryResponse>> GetOpenPayrollCrewEarningDeductionSummary_MV(PayrollSummaryRequest_MV requestObject, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrewEarningDeductionSummaryResponse>, PayrollSummaryRequest_MV>("api/v1/GrossPayrollAPI/GetOpenPayrollCrewEarningDeductionSummary_MV", requestObject, cancellationToken);
        }

        /// <summary>
        /// Posts ExtraCrewSummaryRequest and reads extra crew transaction summaries.
        /// </summary>
        public Task<List<ExtraCrewTransactionSummaryResponse>> GetOpenPayrollExtraCrewEarningDeductionSummary_MV(ExtraCrewSummaryRequest fetchExtraCrewSummaryRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ExtraCrewTransactionSummaryResponse>, ExtraCrewSummaryRequest>("api/v1/GrossPayrollAPI/GetOpenPayrollExtraCrewEarningDeductionSummary_MV", fetchExtraCrewSummaryRequest, cancellationToken);
        }

        /// <summary>
        /// clientId fills {0}; the reply is read as OpenPayrollRequest, the same type
        /// OpenPayrollPeriod returns.
        /// </summary>
        public Task<OpenPayrollRequest> GetOpenPayrollPeriod(string clientId, CancellationToken cancellationToken)
        {
            return this.Get<OpenPayrollRequest>("api/v1/GrossPayrollAPI/GetOpenPayrollPeriod?clientId={0}", cancellationToken, QueryString.Value(clientId));
        }

        /// <summary>
        /// The menu item is the body, and selectedMonth goes in the query.
        /// </summary>
        public Task<List<OverallPayrollAllotmentCountDetails>> GetOverallPayCenterAllotmentCount(PayrollMenuHierarchyItem selectedMenu, DateTime selectedMonth, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<OverallPayrollAllotmentCountDetails>, PayrollMenuHierarchyItem>(string.Format("api/v1/GrossPayrollAPI/GetOverallPayCenterAllotmentCount?selectedMonth={0}", QueryString.Value(selectedMonth)), selectedMenu, cancellationToken);
        }

        public Task<PagedResponse<List<CrewPostAllotmentDetails>>> GetOverallPayCenterAllotmentDetails(PagedRequest request, PayrollMenuHierarchyItem payrollMenuHierarchyItem, DateTime? fromDate, string fundRequestStatus, CancellationToken cancellationToken)
        {
            // fromDate, which may be null, fills {0} and fundRequestStatus fills {1}. The body is
            // an anonymous object whose member names come from the variables request and
            // payrollMenuHierarchyItem, so renaming either parameter changes the body the server
            // receives.
            return this.PostAsJSon<PagedResponse<List<CrewPostAllotmentDetails>>, object>(string.Format("api/v1/GrossPayrollAPI/GetOverallPayCenterAllotmentDetails?fromDate={0}&fundRequestStatus={1}", QueryString.Value(fromDate), QueryString.Value(fundRequestStatus)), new { request, payrollMenuHierarchyItem }, cancellationToken);
        }

        public Task<OverallPayrollStatusVesselCount> GetOverallPayrollStatusVesselCount(PayrollMenuHierarchyItem selectedMenu, DateTime seletedMonth, CancellationToken cancellationToken)
        {
            // The query key is spelled seletedMonth, matching the parameter, and the menu item is
            // the body.
            return this.PostAsJSon<OverallPayrollStatusVesselCount, PayrollMenuHierarchyItem>(string.Format("api/v1/GrossPayrollAPI/GetOverallPayrollStatusVesselCount?seletedMonth={0}", QueryString.Value(seletedMonth)), selectedMenu, cancellationToken);
        }

        /// <summary>
        /// Same pattern as GetOverallPayCenterAllotmentCount but reads a single
        /// OverallPayrollAllotmentCount.
        /// </summary>
        public Task<OverallPayrollAllotmentCount> GetOverallShipManOfficeAllotmentCount(PayrollMenuHierarchyItem selectedMenu, DateTime selectedMonth, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<OverallPayrollAllotmentCount, PayrollMenuHierarchyItem>(string.Format("api/v1/GrossPayrollAPI/GetOverallShipManOfficeAllotmentCount?selectedMonth={0}", QueryString.Value(selectedMonth)), selectedMenu, cancellationToken);
        }

        public Task<PagedResponse<List<CrewPostAllotmentDetails>>> GetOverallShipManOfficeAllotmentDetails(PagedRequest request, PayrollMenuHierarchyItem payrollMenuHierarchyItem, DateTime? fromDate, DashboardAllotmentStatusTracker allotmentStage, CancellationToken cancellationToken)
        {
            // Like GetOverallPayCenterAllotmentDetails, the body is an anonymous object named
            // after the parameters; the second query value here is the allotmentStage enum.
            return this.PostAsJSon<PagedResponse<List<CrewPostAllotmentDetails>>, object>(string.Format("api/v1/GrossPayrollAPI/GetOverallShipManOfficeAllotmentDetails?fromDate={0}&allotmentStage={1}", QueryString.Value(fromDate), QueryString.Value(allotmentStage)), new { request, payrollMenuHierarchyItem }, cancellationToken);
        }

        /// <summary>
        /// Posts the request object as the body; only that object is sent.
        /// </summary>
        public Task<List<OverdueContractResponse>> GetOverdueContractDetails(OverdueContractRequest payIdsRequestObject, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<OverdueContractResponse>, OverdueContractRequest>("api/v1/GrossPayrollAPI/GetOverdueContractDetails", payIdsRequestObject, cancellationToken);
        }

        /// <summary>
        /// Posts summary criteria; the _MV variant takes the same PayrollSummaryRequest.
        /// </summary>
        public Task<List<PayrollCrewIncludeExcludeDetail>> GetPRIncludeExcludeCrewList(PayrollSummaryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PayrollCrewIncludeExcludeDetail>, PayrollSummaryRequest>("api/v1/GrossPayrollAPI/GetPRIncludeExcludeCrewList", request, cancellationToken);
        }

        /// <summary>
        /// _MV counterpart with identical types.
        /// </summary>
        public Task<List<PayrollCrewIncludeExcludeDetail>> GetPRIncludeExcludeCrewList_MV(PayrollSummaryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PayrollCrewIncludeExcludeDetail>, PayrollSummaryRequest>("api/v1/GrossPayrollAPI/GetPRIncludeExcludeCrewList_MV", request, cancellationToken);
        }

        /// <summary>
        /// Posts a crew count request and reads an include/exclude summary; the _NS variant shares
        /// both types.
        /// </summary>
        public Task<IncludeExcludeCrewSummaryDetail> GetPRIncludeExcludeCrewSummary(PayrollCrewCountRequest countRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<IncludeExcludeCrewSummaryDetail, PayrollCrewCountRequest>("api/v1/GrossPayrollAPI/GetPRIncludeExcludeCrewSummary", countRequest, cancellationToken);
        }

        /// <summary>
        /// _NS counterpart with identical types.
        /// </summary>
        public Task<IncludeExcludeCrewSummaryDetail> GetPRIncludeExcludeCrewSummary_NS(PayrollCrewCountRequest countRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<IncludeExcludeCrewSummaryDetail, PayrollCrewCountRequest>("api/v1/GrossPayrollAPI/GetPRIncludeExcludeCrewSummary_NS", countRequest, cancellationToken);
        }

        public Task<List<PayrollCrewIncludeExcludeDetail>> GetPRIncludeExcludePpcIdList(string payId, bool? @default, CancellationToken cancellationToken)
        {
            return this.Get<List<PayrollCrewIncludeExcludeDetail>>("api/v1/GrossPayrollAPI/GetPRIncludeExcludePpcIdList?payId={0}&default={1}", cancellationToken, QueryString.Value(payId), QueryString.Value(@default));
        }

        /// <summary>
        /// Unlike GetPRIncludeExcludeCrewSummary, which posts a count request, this GETs by the
        /// object-typed payId alone.
        /// </summary>
        public Task<IncludeExcludeCrewSummaryDetail> GetPRLIncludeExcludeCrewSummary_MV(object payId, CancellationToken cancellationToken)
        {
            return this.Get<IncludeExcludeCrewSummaryDetail>("api/v1/GrossPayrollAPI/GetPRLIncludeExcludeCrewSummary_MV?payId={0}", cancellationToken, QueryString.Value(payId));
        }

        /// <summary>
        /// Paged list posted as CorePagedRequest&lt;PayrollSummaryRequest&gt;.
        /// </summary>
        public Task<PagedResponse<List<PayrollCrewIncludeExcludeDetail>>> GetPRLPermanentlyExcludeCrewList(CorePagedRequest<PayrollSummaryRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<PayrollCrewIncludeExcludeDetail>>, CorePagedRequest<PayrollSummaryRequest>>("api/v1/GrossPayrollAPI/GetPRLPermanentlyExcludeCrewList", request, cancellationToken);
        }

        /// <summary>
        /// contractId fills {0}, and the reply is a plain string.
        /// </summary>
        public Task<string> GetPayNameForOffsignedCrewByContractId(string contractId, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/GrossPayrollAPI/GetPayNameForOffsignedCrewByContractId?contractId={0}", cancellationToken, QueryString.Value(contractId));
        }

        /// <summary>
        /// Posts the pay period request and reads a list of PayPeriodDetails.
        /// </summary>
        public Task<List<PayPeriodDetails>> GetPayPeriodDetails(PayPeriodDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PayPeriodDetails>, PayPeriodDetailRequest>("api/v1/GrossPayrollAPI/GetPayPeriodDetails", request, cancellationToken);
        }

        /// <summary>
        /// Parameterless GET read as a list of strings.
        /// </summary>
        public Task<List<string>> GetPayScaleFormulaItems(CancellationToken cancellationToken)
        {
            return this.Get<List<string>>("api/v1/GrossPayrollAPI/GetPayScaleFormulaItems", cancellationToken);
        }

        /// <summary>
        /// Parameterless GET of lookups; GetPayScaleItemsBySearch is the filtered POST form.
        /// </summary>
        public Task<List<Lookup>> GetPayScaleItems(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/GrossPayrollAPI/GetPayScaleItems", cancellationToken);
        }

        /// <summary>
        /// Posts the search request and reads detailed pay scale item responses rather than
        /// lookups.
        /// </summary>
        public Task<List<PayScaleItemResponse>> GetPayScaleItemsBySearch(PayScaleItemRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PayScaleItemResponse>, PayScaleItemRequest>("api/v1/GrossPayrollAPI/GetPayScaleItemsBySearch", request, cancellationToken);
        }

        /// <summary>
        /// Parameterless GET whose element type is shared with GetAdjustmentsByClientId.
        /// </summary>
        public Task<List<ManualAdjustmentResponse>> GetPayScalesForAccountMapping(CancellationToken cancellationToken)
        {
            return this.Get<List<ManualAdjustmentResponse>>("api/v1/GrossPayrollAPI/GetPayScalesForAccountMapping", cancellationToken);
        }

        /// <summary>
        /// Posts the audit log request; the other audit log calls return the same element type.
        /// </summary>
        public Task<List<PayrollAuditLogResponse>> GetPayrollAuditLogById(PayrollAuditLogByIdRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PayrollAuditLogResponse>, PayrollAuditLogByIdRequest>("api/v1/GrossPayrollAPI/GetPayrollAuditLogById", request, cancellationToken);
        }

        /// <summary>
        /// Parameterless GET of templates as lookups.
        /// </summary>
        public Task<List<Lookup>> GetPayrollBankTemplate(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/GrossPayrollAPI/GetPayrollBankTemplate", cancellationToken);
        }

        /// <summary>
        /// clientId fills {0}; the four configuration calls below use the same query but read
        /// different template types.
        /// </summary>
        public Task<BulkAdjustmentTemplate> GetPayrollBulkAdjustmentExcelConfiguration(string clientId, CancellationToken cancellationToken)
        {
            return this.Get<BulkAdjustmentTemplate>("api/v1/GrossPayrollAPI/GetPayrollBulkAdjustmentExcelConfiguration?clientId={0}", cancellationToken, QueryString.Value(clientId));
        }

        /// <summary>
        /// Reads a BulkAdjustmentTemplateMV, with MV in the middle of the method name rather than
        /// as a suffix.
        /// </summary>
        public Task<BulkAdjustmentTemplateMV> GetPayrollBulkAdjustmentMVExcelConfiguration(string clientId, CancellationToken cancellationToken)
        {
            return this.Get<BulkAdjustmentTemplateMV>("api/v1/GrossPayrollAPI/GetPayrollBulkAdjustmentMVExcelConfiguration?clientId={0}", cancellationToken, QueryString.Value(clientId));
        }

        /// <summary>
        /// Reads a BulkAdjustmentTemplateMVMultiType.
        /// </summary>
        public Task<BulkAdjustmentTemplateMVMultiType> GetPayrollBulkAdjustmentMVMultiTypeExcelConfiguration(string clientId, CancellationToken cancellationToken)
        {
            return this.Get<BulkAdjustmentTemplateMVMultiType>("api/v1/GrossPayrollAPI/GetPayrollBulkAdjustmentMVMultiTypeExcelConfiguration?clientId={0}", cancellationToken, QueryString.Value(clientId));
        }

        /// <summary>
        /// Reads a BulkAdjustmentTemplateMultiType.
        /// </summary>
        public Task<BulkAdjustmentTemplateMultiType> GetPayrollBulkAdjustmentMultiTypeExcelConfiguration(string clientId, CancellationToken cancellationToken)
        {
            return this.Get<BulkAdjustmentTemplateMultiType>("api/v1/GrossPayrollAPI/GetPayrollBulkAdjustmentMultiTypeExcelConfiguration?clientId={0}", cancellationToken, QueryString.Value(clientId));
        }

        /// <summary>
        /// Reads a SeniorityRateFile configuration, named with the same CALNEVIO prefix as the
        /// seniority export and import calls.
        /// </summary>
        public Task<SeniorityRateFile> GetPayrollCALNEVIOSeniorityRateExcelConfiguration(string clientId, CancellationToken cancellationToken)
        {
            return this.Get<SeniorityRateFile>("api/v1/GrossPayrollAPI/GetPayrollCALNEVIOSeniorityRateExcelConfiguration?clientId={0}", cancellationToken, QueryString.Value(clientId));
        }

        /// <summary>
        /// Posts the client lookup search; no user id is added here.
        /// </summary>
        public Task<List<PayrollClientLookupResponse>> GetPayrollClientByUser(PayrollClientLookupSearchRequest searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PayrollClientLookupResponse>, PayrollClientLookupSearchRequest>("api/v1/GrossPayrollAPI/GetPayrollClientByUser", searchRequest, cancellationToken);
        }

        /// <summary>
        /// Posts a header request; the _MV variant GETs by clientId instead.
        /// </summary>
        public Task<ClientSetUpResponse> GetPayrollClientHeaderDetail(PayrollClientHeaderRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<ClientSetUpResponse, PayrollClientHeaderRequest>("api/v1/GrossPayrollAPI/GetPayrollClientHeaderDetail", request, cancellationToken);
        }

        /// <summary>
        /// clientId fills {0}, and the response type is the same as the POST variant's.
        /// </summary>
        public Task<ClientSetUpResponse> GetPayrollClientHeaderDetail_MV(string clientId, CancellationToken cancellationToken)
        {
            return this.Get<ClientSetUpResponse>("api/v1/GrossPayrollAPI/GetPayrollClientHeaderDetail_MV?clientId={0}", cancellationToken, QueryString.Value(clientId));
        }

        /// <summary>
        /// Lookup is written with its full namespace in both the return type and the Get type
        /// argument, and the two must match for the returned task types to agree.
        /// </summary>
        public Task<List<EvraTo.DataServices.Shared.Contracts.Common.Lookup>> GetPayrollClientList(CancellationToken cancellationToken)
        {
            return this.Get<List<EvraTo.DataServices.Shared.Contracts.Common.Lookup>>("api/v1/GrossPayrollAPI/GetPayrollClientList", cancellationToken);
        }

        /// <summary>
        /// Paged client list keyed by a menu item inside CorePagedRequest.
        /// </summary>
        public Task<PagedResponse<List<ClientSetUpResponse>>> GetPayrollClientPagedList(CorePagedRequest<PayrollMenuHierarchyItem> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<ClientSetUpResponse>>, CorePagedRequest<PayrollMenuHierarchyItem>>("api/v1/GrossPayrollAPI/GetPayrollClientPagedList", request, cancellationToken);
        }

        public Task<PagedResponse<List<ClientVesselLookupDetail>>> GetPayrollClientVessels(PayrollClientVesselSearchFilter filter, PagedRequest pageRequest, CancellationToken cancellationToken)
        {
            // The anonymous body has members filter and pageRequest, named after the parameters.
            return this.PostAsJSon<PagedResponse<List<ClientVesselLookupDetail>>, object>("api/v1/GrossPayrollAPI/GetPayrollClientVessels", new { filter, pageRequest }, cancellationToken);
        }

        /// <summary>
        /// Posts the column header request; GetExtraCrewColumnHeaders reads the same element type
        /// by payId.
        /// </summary>
        public Task<List<PayrollColumnHeader>> GetPayrollColumnHeaders(PayrollColumnHeaderRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PayrollColumnHeader>, PayrollColumnHeaderRequest>("api/v1/GrossPayrollAPI/GetPayrollColumnHeaders", request, cancellationToken);
        }

        /// <summary>
        /// Parameterless GET of statuses as lookups.
        /// </summary>
        public Task<List<Lookup>> GetPayrollConfigurableStatuses(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/GrossPayrollAPI/GetPayrollConfigurableStatuses", cancellationToken);
        }

        /// <summary>
        /// ppcId fills {0}.
        /// </summary>
        public Task<List<CrewPayrollAllotmentDetails>> GetPayrollCrewAllotmentSummary(string ppcId, CancellationToken cancellationToken)
        {
            return this.Get<List<CrewPayrollAllotmentDetails>>("api/v1/GrossPayrollAPI/GetPayrollCrewAllotmentSummary?ppcId={0}", cancellationToken, QueryString.Value(ppcId));
        }

        /// <summary>
        /// Posts the multi-service search request and reads allowance responses.
        /// </summary>
        public Task<List<PayrollCrewAllowanceResponse>> GetPayrollCrewAllowanceDetailsByCrewId(SearchCrewMultiServicePayrollDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PayrollCrewAllowanceResponse>, SearchCrewMultiServicePayrollDetailRequest>("api/v1/GrossPayrollAPI/GetPayrollCrewAllowanceDetailsByCrewId", request, cancellationToken);
        }

        /// <summary>
        /// contractId fills {0}, and the reply is one PayrollCrewContractDetails.
        /// </summary>
        public Task<PayrollCrewContractDetails> GetPayrollCrewContractDetails(string contractId, CancellationToken cancellationToken)
        {
            return this.Get<PayrollCrewContractDetails>("api/v1/GrossPayrollAPI/GetPayrollCrewContractDetails?contractId={0}", cancellationToken, QueryString.Value(contractId));
        }

        /// <summary>
        /// Posts PayrollCrewDetailRequest, the request type shared with the transaction and
        /// accumulator calls.
        /// </summary>
        public Task<List<PayrollCrewServiceDetail>> GetPayrollCrewServiceById(PayrollCrewDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PayrollCrewServiceDetail>, PayrollCrewDetailRequest>("api/v1/GrossPayrollAPI/GetPayrollCrewServiceById", request, cancellationToken);
        }

        /// <summary>
        /// Posts PayrollCrewDetailRequest; the _MV variant takes
        /// PayrollMultiserviceCrewDetailRequest.
        /// </summary>
        public Task<List<PayrollCrewTransactionDetail>> GetPayrollCrewTransactionById(PayrollCrewDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PayrollCrewTransactionDetail>, PayrollCrewDetailRequest>("api/v1/GrossPayrollAPI/GetPayrollCrewTransactionById", request, cancellationToken);
        }

        /// <summary>
        /// The request type differs from the non-MV form, while the response type is the same.
        /// </summary>
        public Task<List<PayrollCrewTransactionDetail>> GetPayrollCrewTransactionById_MV(PayrollMultiserviceCrewDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PayrollCrewTransactionDetail>, PayrollMultiserviceCrewDetailRequest>("api/v1/GrossPayrollAPI/GetPayrollCrewTransactionById_MV", request, cancellationToken);
        }

        /// <summary>
        /// Same request and response types as GetPayrollCrewTransactionById, on a by-pay-scale
        /// route.
        /// </summary>
        public Task<List<PayrollCrewTransactionDetail>> GetPayrollCrewTransactionByPayScaleId(PayrollCrewDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PayrollCrewTransactionDetail>, PayrollCrewDetailRequest>("api/v1/GrossPayrollAPI/GetPayrollCrewTransactionByPayScaleId", request, cancellationToken);
        }

        /// <summary>
        /// Posts the validation request and reads validation details.
        /// </summary>
        public Task<List<PayrollCrewValidationDetails>> GetPayrollCrewValidationDetails(PayrollCrewValidationRequest searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PayrollCrewValidationDetails>, PayrollCrewValidationRequest>("api/v1/GrossPayrollAPI/GetPayrollCrewValidationDetails", searchRequest, cancellationToken);
        }

        /// <summary>
        /// clientId fills {0}, and the reply is read as an EarningDeductionTemplate.
        /// </summary>
        public Task<EarningDeductionTemplate> GetPayrollExcelConfiguration(string clientId, CancellationToken cancellationToken)
        {
            return this.Get<EarningDeductionTemplate>("api/v1/GrossPayrollAPI/GetPayrollExcelConfiguration?clientId={0}", cancellationToken, QueryString.Value(clientId));
        }

        /// <summary>
        /// The enum goes through QueryString.Value into {0}.
        /// </summary>
        public Task<List<PayrollExportTemplateDetail>> GetPayrollExportTemplateDetails(ExportTemplateTypes exportTemplateType, CancellationToken cancellationToken)
        {
            return this.Get<List<PayrollExportTemplateDetail>>("api/v1/GrossPayrollAPI/GetPayrollExportTemplateDetails?exportTemplateType={0}", cancellationToken, QueryString.Value(exportTemplateType));
        }

        /// <summary>
        /// Posts one menu item and reads a list of menu items.
        /// </summary>
        public Task<List<PayrollMenuHierarchyItem>> GetPayrollMenuTree(PayrollMenuHierarchyItem entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PayrollMenuHierarchyItem>, PayrollMenuHierarchyItem>("api/v1/GrossPayrollAPI/GetPayrollMenuTree", entity, cancellationToken);
        }

        /// <summary>
        /// Paged pending transactions posted with PayrollSummaryRequest criteria.
        /// </summary>
        public Task<PagedResponse<List<PayrollSummaryResponse>>> GetPayrollOnboardPendingTransactionPaged(CorePagedRequest<PayrollSummaryRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<PayrollSummaryResponse>>, CorePagedRequest<PayrollSummaryRequest>>("api/v1/GrossPayrollAPI/GetPayrollOnboardPendingTransactionPaged", request, cancellationToken);
        }

        /// <summary>
        /// clientId fills {0} and the int year fills {1}; GetPayrollYearsById reads a list of ints
        /// by clientId.
        /// </summary>
        public Task<List<PayrollPeriodHeader>> GetPayrollPeriodHeader(string clientId, int year, CancellationToken cancellationToken)
        {
            return this.Get<List<PayrollPeriodHeader>>("api/v1/GrossPayrollAPI/GetPayrollPeriodHeader?clientId={0}&year={1}", cancellationToken, QueryString.Value(clientId), QueryString.Value(year));
        }

        /// <summary>
        /// payId fills {0}; the reply uses the audit log element type.
        /// </summary>
        public Task<List<PayrollAuditLogResponse>> GetPayrollProcessHistory(string payId, CancellationToken cancellationToken)
        {
            return this.Get<List<PayrollAuditLogResponse>>("api/v1/GrossPayrollAPI/GetPayrollProcessHistory?payId={0}", cancellationToken, QueryString.Value(payId));
        }

        /// <summary>
        /// Same types as GetOverallPayrollStatusVesselCount, but the query key here is
        /// selectedMonth.
        /// </summary>
        public Task<OverallPayrollStatusVesselCount> GetPayrollStatusOffSignerCount(PayrollMenuHierarchyItem selectedMenu, DateTime selectedMonth, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<OverallPayrollStatusVesselCount, PayrollMenuHierarchyItem>(string.Format("api/v1/GrossPayrollAPI/GetPayrollStatusOffSignerCount?selectedMonth={0}", QueryString.Value(selectedMonth)), selectedMenu, cancellationToken);
        }

        /// <summary>
        /// Paged summary list posted as CorePagedRequest&lt;PayrollSummaryRequest&gt;.
        /// </summary>
        public Task<PagedResponse<List<PayrollSummaryResponse>>> GetPayrollSummaryPagedList(CorePagedRequest<PayrollSummaryRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<PayrollSummaryResponse>>, CorePagedRequest<PayrollSummaryRequest>>("api/v1/GrossPayrollAPI/GetPayrollSummaryPagedList", request, cancellationToken);
        }

        /// <summary>
        /// The object-typed payId goes in {0}; the _MV form differs only in route.
        /// </summary>
        public Task<List<PayrollTrackerDetail>> GetPayrollTracker(object payId, CancellationToken cancellationToken)
        {
            return this.Get<List<PayrollTrackerDetail>>("api/v1/GrossPayrollAPI/GetPayrollTracker?payId={0}", cancellationToken, QueryString.Value(payId));
        }

        /// <summary>
        /// _MV counterpart of GetPayrollTracker.
        /// </summary>
        public Task<List<PayrollTrackerDetail>> GetPayrollTracker_MV(object payId, CancellationToken cancellationToken)
        {
            return this.Get<List<PayrollTrackerDetail>>("api/v1/GrossPayrollAPI/GetPayrollTracker_MV?payId={0}", cancellationToken, QueryString.Value(payId));
        }

        /// <summary>
        /// The query key is cliId, unlike the clientId most other client calls use.
        /// </summary>
        public Task<List<ValidationMaster>> GetPayrollValidations(string cliId, CancellationToken cancellationToken)
        {
            return this.Get<List<ValidationMaster>>("api/v1/GrossPayrollAPI/GetPayrollValidations?cliId={0}", cancellationToken, QueryString.Value(cliId));
        }

        /// <summary>
        /// clientId fills {0}, and the reply is read as a list of ints.
        /// </summary>
        public Task<List<int>> GetPayrollYearsById(string clientId, CancellationToken cancellationToken)
        {
            return this.Get<List<int>>("api/v1/GrossPayrollAPI/GetPayrollYearsById?clientId={0}", cancellationToken, QueryString.Value(clientId));
        }

        /// <summary>
        /// Posts a mapping request; the two GETs below fetch mappings by clientId on separate
        /// routes.
        /// </summary>
        public Task<List<PayScaleAccountMappingDetail>> GetPayscaleAccountCodeMapping(PayscaleAccountMappingRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PayScaleAccountMappingDetail>, PayscaleAccountMappingRequest>("api/v1/GrossPayrollAPI/GetPayscaleAccountCodeMapping", request, cancellationToken);
        }

        /// <summary>
        /// Same query key and result type as GetPayscaleAccountMappingByClientId.
        /// </summary>
        public Task<List<PayScaleAccountMappingDetail>> GetPayscaleAccountMapping(string clientId, CancellationToken cancellationToken)
        {
            return this.Get<List<PayScaleAccountMappingDetail>>("api/v1/GrossPayrollAPI/GetPayscaleAccountMapping?clientId={0}", cancellationToken, QueryString.Value(clientId));
        }

        /// <summary>
        /// Same inputs as GetPayscaleAccountMapping, on its own route.
        /// </summary>
        public Task<List<PayScaleAccountMappingDetail>> GetPayscaleAccountMappingByClientId(string clientId, CancellationToken cancellationToken)
        {
            return this.Get<List<PayScaleAccountMappingDetail>>("api/v1/GrossPayrollAPI/GetPayscaleAccountMappingByClientId?clientId={0}", cancellationToken, QueryString.Value(clientId));
        }

        /// <summary>
        /// psnId fills {0}; the reply is one PayScaleItemDetail, the type SavePayscaleItemDetail
        /// posts.
        /// </summary>
        public Task<PayScaleItemDetail> GetPayscaleItemDetailById(string psnId, CancellationToken cancellationToken)
        {
            return this.Get<PayScaleItemDetail>("api/v1/GrossPayrollAPI/GetPayscaleItemDetailById?psnId={0}", cancellationToken, QueryString.Value(psnId));
        }

        /// <summary>
        /// clientId fills {0}; the paged call below posts paging with the same clientId in its
        /// query.
        /// </summary>
        public Task<CrewPendingPushToAPSHeaderDetails> GetPendingAllotmentsPushToAPSHeader(string clientId, CancellationToken cancellationToken)
        {
            return this.Get<CrewPendingPushToAPSHeaderDetails>("api/v1/GrossPayrollAPI/GetPendingAllotmentsPushToAPSHeader?clientId={0}", cancellationToken, QueryString.Value(clientId));
        }

        /// <summary>
        /// Paging goes in the body, and clientId in the query, formatted here.
        /// </summary>
        public Task<PagedResponse<List<CrewPendingPushToAPSAllotmentDetails>>> GetPendingAllotmentsPushToAPSPaged(PagedRequest request, string clientId, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<CrewPendingPushToAPSAllotmentDetails>>, PagedRequest>(string.Format("api/v1/GrossPayrollAPI/GetPendingAllotmentsPushToAPSPaged?clientId={0}", QueryString.Value(clientId)), request, cancellationToken);
        }

        /// <summary>
        /// Paging and search criteria travel in one CorePagedRequest body.
        /// </summary>
        public Task<PagedResponse<List<BankFileDetail>>> GetPendingBankFileForNonAPS(CorePagedRequest<SearchPendingBankFileForNonAPSRequest> corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<BankFileDetail>>, CorePagedRequest<SearchPendingBankFileForNonAPSRequest>>("api/v1/GrossPayrollAPI/GetPendingBankFileForNonAPS", corePagedRequest, cancellationToken);
        }

        /// <summary>
        /// Three string query values in order: vesselId fills {0}, payId {1} and serviceIds {2}.
        /// serviceIds is one string, so several ids arrive as a single value.
        /// </summary>
        public Task<List<PendingSyncOnboardCrew>> GetPendingCrewForSync(string vesselId, string payId, string serviceIds, CancellationToken cancellationToken)
        {
            return this.Get<List<PendingSyncOnboardCrew>>("api/v1/GrossPayrollAPI/GetPendingCrewForSync?vesselId={0}&payId={1}&serviceIds={2}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(payId), QueryString.Value(serviceIds));
        }

        /// <summary>
        /// Paged and takes PayrollSummaryRequest_NS; the next method shares both types.
        /// </summary>
        public Task<PagedResponse<List<CrewEarningDeductionSummaryResponse>>> GetPermanentEmploymentCrewSummaryListPaged(CorePagedRequest<PayrollSummaryRequest_NS> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<CrewEarningDeductionSummaryResponse>>, CorePagedRequest<PayrollSummaryRequest_NS>>("api/v1/GrossPayrollAPI/GetPermanentEmploymentCrewSummaryListPaged", request, cancellationToken);
        }

        /// <summary>
        /// Same request and response types as the summary list above, on its own route.
        /// </summary>
        public Task<PagedResponse<List<CrewEarningDeductionSummaryResponse>>> GetPermanentEmploymentPayrollListPaged(CorePagedRequest<PayrollSummaryRequest_NS> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<CrewEarningDeductionSummaryResponse>>, CorePagedRequest<PayrollSummaryRequest_NS>>("api/v1/GrossPayrollAPI/GetPermanentEmploymentPayrollListPaged", request, cancellationToken);
        }

        /// <summary>
        /// Parameterless GET of templates as lookups.
        /// </summary>
        public Task<List<Lookup>> GetPortageTemplate(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/GrossPayrollAPI/GetPortageTemplate", cancellationToken);
        }

        /// <summary>
        /// Paged preview details posted as CorePagedRequest&lt;PreviewPayslipDetailsRequest&gt;.
        /// </summary>
        public Task<PagedResponse<List<PreviewPayslipDetailsResponse>>> GetPreviewPayslipDetailsPaged(CorePagedRequest<PreviewPayslipDetailsRequest> pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<PreviewPayslipDetailsResponse>>, CorePagedRequest<PreviewPayslipDetailsRequest>>("api/v1/GrossPayrollAPI/GetPreviewPayslipDetailsPaged", pagedRequest, cancellationToken);
        }

        /// <summary>
        /// The object-typed payId goes in {0}.
        /// </summary>
        public Task<PreviewPayslipHeaderResponse> GetPreviewPayslipHeader(object payId, CancellationToken cancellationToken)
        {
            return this.Get<PreviewPayslipHeaderResponse>("api/v1/GrossPayrollAPI/GetPreviewPayslipHeader?payId={0}", cancellationToken, QueryString.Value(payId));
        }

        /// <summary>
        /// The PrlAttributeDefTableName enum value goes through QueryString.Value into {0}.
        /// </summary>
        public Task<List<Lookup>> GetPrlAttributeDefinition(PrlAttributeDefTableName payScaleItemAvailableAttributes, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/GrossPayrollAPI/GetPrlAttributeDefinition?payScaleItemAvailableAttributes={0}", cancellationToken, QueryString.Value(payScaleItemAvailableAttributes));
        }

        /// <summary>
        /// emailFeatureLookup is typed object and fills {0}.
        /// </summary>
        public Task<List<Lookup>> GetPrlAttributeLookupTypeList(object emailFeatureLookup, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/GrossPayrollAPI/GetPrlAttributeLookupTypeList?emailFeatureLookup={0}", cancellationToken, QueryString.Value(emailFeatureLookup));
        }

        /// <summary>
        /// invoiceHeaderId fills {0}; the reply type is spelled ClientDetailReponse.
        /// </summary>
        public Task<ClientDetailReponse> GetPrlClientDetailsByInhId(string invoiceHeaderId, CancellationToken cancellationToken)
        {
            return this.Get<ClientDetailReponse>("api/v1/GrossPayrollAPI/GetPrlClientDetailsByInhId?invoiceHeaderId={0}", cancellationToken, QueryString.Value(invoiceHeaderId));
        }

        /// <summary>
        /// Posts PayrollSummaryRequest_NS, the same type GetCrewPayrollSummaryList_NS posts.
        /// </summary>
        public Task<List<PayrollCrewSummaryResponse>> GetProcessedPayrollCrewSummaryList(PayrollSummaryRequest_NS request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PayrollCrewSummaryResponse>, PayrollSummaryRequest_NS>("api/v1/GrossPayrollAPI/GetProcessedPayrollCrewSummaryList", request, cancellationToken);
        }

        /// <summary>
        /// activityScheduleTemplateId fills {0}.
        /// </summary>
        public Task<List<ScheduleActivitiesDetail>> GetScheduleActivitiesDetail(string activityScheduleTemplateId, CancellationToken cancellationToken)
        {
            return this.Get<List<ScheduleActivitiesDetail>>("api/v1/GrossPayrollAPI/GetScheduleActivitiesDetail?activityScheduleTemplateId={0}", cancellationToken, QueryString.Value(activityScheduleTemplateId));
        }

        /// <summary>
        /// Posts the validation request and reads only a count response.
        /// </summary>
        public Task<ServiceValidationCountResponse> GetServiceValidationErrorCount(ServiceValidationRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<ServiceValidationCountResponse, ServiceValidationRequest>("api/v1/GrossPayrollAPI/GetServiceValidationErrorCount", request, cancellationToken);
        }

        public Task<PagedResponse<List<ServiceValidationResponse>>> GetServiceValidationErrors(ServiceValidationRequest validationRequest, PagedRequest request, CancellationToken cancellationToken)
        {
            // Anonymous body whose members validationRequest and request are named after the
            // parameters; the count call above posts ServiceValidationRequest alone.
            return this.PostAsJSon<PagedResponse<List<ServiceValidationResponse>>, object>("api/v1/GrossPayrollAPI/GetServiceValidationErrors", new { validationRequest, request }, cancellationToken);
        }

        /// <summary>
        /// Posts summary criteria and reads account summaries.
        /// </summary>
        public Task<List<SummaryOfAccountsResponse>> GetSummaryOfAccountsList(PayrollSummaryRequest requset, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<SummaryOfAccountsResponse>, PayrollSummaryRequest>("api/v1/GrossPayrollAPI/GetSummaryOfAccountsList", requset, cancellationToken);
        }

        /// <summary>
        /// Same request type, read as earnings summaries.
        /// </summary>
        public Task<List<SummaryOfEarningsResponse>> GetSummaryOfEarningsList(PayrollSummaryRequest requset, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<SummaryOfEarningsResponse>, PayrollSummaryRequest>("api/v1/GrossPayrollAPI/GetSummaryOfEarningsList", requset, cancellationToken);
        }

        /// <summary>
        /// coyId fills {0}.
        /// </summary>
        public Task<SupplierDetailsResponse> GetSupplierDetails(string coyId, CancellationToken cancellationToken)
        {
            return this.Get<SupplierDetailsResponse>("api/v1/GrossPayrollAPI/GetSupplierDetails?coyId={0}", cancellationToken, QueryString.Value(coyId));
        }

        /// <summary>
        /// The element type is written with its full namespace, and the same name appears in the
        /// PostAsJSon type argument so the task types match.
        /// </summary>
        public Task<List<EvraTo.DataServices.ShipSure.DAL.SP.TimesheetApprovalPendingSummary>> GetTimesheetApprovalPendingSummary(CrewAllowanceTrackerSearchRequest searchRequst, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EvraTo.DataServices.ShipSure.DAL.SP.TimesheetApprovalPendingSummary>, CrewAllowanceTrackerSearchRequest>("api/v1/GrossPayrollAPI/GetTimesheetApprovalPendingSummary", searchRequst, cancellationToken);
        }

        /// <summary>
        /// ptkId fills {0}; SaveTimesheetTrackerMissingCrew posts the same element type.
        /// </summary>
        public Task<List<TimesheetTrackerMissingCrewDetails>> GetTimesheetTrackerMissingCrew(string ptkId, CancellationToken cancellationToken)
        {
            return this.Get<List<TimesheetTrackerMissingCrewDetails>>("api/v1/GrossPayrollAPI/GetTimesheetTrackerMissingCrew?ptkId={0}", cancellationToken, QueryString.Value(ptkId));
        }

        /// <summary>
        /// Posts the tracker search and reads vessel rows; the summary call below uses the same
        /// request.
        /// </summary>
        public Task<List<TimesheetTrackerSearchResponse>> GetTimesheetTrackerVesselDetails(TimesheetTrackerSearchRequest searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<TimesheetTrackerSearchResponse>, TimesheetTrackerSearchRequest>("api/v1/GrossPayrollAPI/GetTimesheetTrackerVesselDetails", searchRequest, cancellationToken);
        }

        /// <summary>
        /// Same request type, read as vessel summaries.
        /// </summary>
        public Task<List<TimesheetTrackerVesselSummary>> GetTimesheetTrackerVesselSummary(TimesheetTrackerSearchRequest searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<TimesheetTrackerVesselSummary>, TimesheetTrackerSearchRequest>("api/v1/GrossPayrollAPI/GetTimesheetTrackerVesselSummary", searchRequest, cancellationToken);
        }

        /// <summary>
        /// Parameterless GET of travel pay payscale details.
        /// </summary>
        public Task<List<TravelPayPayscaleDetails>> GetTravelPayLookupList(CancellationToken cancellationToken)
        {
            return this.Get<List<TravelPayPayscaleDetails>>("api/v1/GrossPayrollAPI/GetTravelPayLookupList", cancellationToken);
        }

        /// <summary>
        /// payPeriodId fills {0}.
        /// </summary>
        public Task<List<PayrollCrewTransactionDetail>> GetVesEarningDeductionSummary(string payPeriodId, CancellationToken cancellationToken)
        {
            return this.Get<List<PayrollCrewTransactionDetail>>("api/v1/GrossPayrollAPI/GetVesEarningDeductionSummary?payPeriodId={0}", cancellationToken, QueryString.Value(payPeriodId));
        }

        /// <summary>
        /// vesselManagementId fills {0}.
        /// </summary>
        public Task<VesselManagementDetailForClient> GetVesselDetailForClientSetup(string vesselManagementId, CancellationToken cancellationToken)
        {
            return this.Get<VesselManagementDetailForClient>("api/v1/GrossPayrollAPI/GetVesselDetailForClientSetup?vesselManagementId={0}", cancellationToken, QueryString.Value(vesselManagementId));
        }

        /// <summary>
        /// Query key clientIdentifier; GetClientVesselDetailsByClientId returns the same type under
        /// the key clientId.
        /// </summary>
        public Task<List<ClientVesselDetail>> GetVesselDetailsByClientId(string clientIdentifier, CancellationToken cancellationToken)
        {
            return this.Get<List<ClientVesselDetail>>("api/v1/GrossPayrollAPI/GetVesselDetailsByClientId?clientIdentifier={0}", cancellationToken, QueryString.Value(clientIdentifier));
        }

        /// <summary>
        /// cancellationToken defaults to default, which is CancellationToken.None, so a caller that
        /// omits it cannot cancel the call through this argument.
        /// </summary>
        public Task<PortageSignedStampDetails> GetVesselMasterAndSignedDate(string payId, CancellationToken cancellationToken = default)
        {
            return this.Get<PortageSignedStampDetails>("api/v1/GrossPayrollAPI/GetVesselMasterAndSignedDate?payId={0}", cancellationToken, QueryString.Value(payId));
        }

        /// <summary>
        /// The object-typed allowanceHeaderId fills {0}, whereas GetAllowanceTemplateDetailsByAlhId
        /// takes it as a string.
        /// </summary>
        public Task<List<Lookup>> GetVesselNamesByAllowanceId(object allowanceHeaderId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/GrossPayrollAPI/GetVesselNamesByAllowanceId?allowanceHeaderId={0}", cancellationToken, QueryString.Value(allowanceHeaderId));
        }

        /// <summary>
        /// Posts the import request and reads a string.
        /// </summary>
        public Task<string> ImportCALNEVIOSeniorityRateFileTemplateBatch(ImportPayrollSeniorityRateRequest importFile, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, ImportPayrollSeniorityRateRequest>("api/v1/GrossPayrollAPI/ImportCALNEVIOSeniorityRateFileTemplateBatch", importFile, cancellationToken);
        }

        /// <summary>
        /// Posts the allotment import; the validation and duplicate checks are separate calls
        /// taking the same request type.
        /// </summary>
        public Task<string> ImportCrewAllotmentDetailsBatch(ImportCrewAllotmentRequest importFile, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, ImportCrewAllotmentRequest>("api/v1/GrossPayrollAPI/ImportCrewAllotmentDetailsBatch", importFile, cancellationToken);
        }

        /// <summary>
        /// Posts an ImportPayrollTemplate body and reads a string.
        /// </summary>
        public Task<string> ImportCrewPayrollDetailsBatch(ImportPayrollTemplate importFile, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, ImportPayrollTemplate>("api/v1/GrossPayrollAPI/ImportCrewPayrollDetailsBatch", importFile, cancellationToken);
        }

        /// <summary>
        /// Posts the external adjustment request; ValidateExternalAdjustments posts the same type.
        /// </summary>
        public Task<string> ImportExternalAdjustmentTransactionsBatch(ExternalBulkAdjustmentTransactionRequest queuingRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, ExternalBulkAdjustmentTransactionRequest>("api/v1/GrossPayrollAPI/ImportExternalAdjustmentTransactionsBatch", queuingRequest, cancellationToken);
        }

        /// <summary>
        /// Posts the balance details; ExportInitialPayrollBalanceBatch is the matching export by
        /// pay ids.
        /// </summary>
        public Task<string> ImportInitialPayrollBalanceBatch(InitialPayrollBalanceDetails importBalanceFile, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, InitialPayrollBalanceDetails>("api/v1/GrossPayrollAPI/ImportInitialPayrollBalanceBatch", importBalanceFile, cancellationToken);
        }

        /// <summary>
        /// The _MV variant below posts the same ImportBulkAdjustmentRequest type.
        /// </summary>
        public Task<string> ImportPayrollBulkAdjustmentBatch(ImportBulkAdjustmentRequest importFile, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, ImportBulkAdjustmentRequest>("api/v1/GrossPayrollAPI/ImportPayrollBulkAdjustmentBatch", importFile, cancellationToken);
        }

        /// <summary>
        /// _MV counterpart with identical types.
        /// </summary>
        public Task<string> ImportPayrollBulkAdjustmentBatch_MV(ImportBulkAdjustmentRequest importFile, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, ImportBulkAdjustmentRequest>("api/v1/GrossPayrollAPI/ImportPayrollBulkAdjustmentBatch_MV", importFile, cancellationToken);
        }

        /// <summary>
        /// Multi-type import; its _MV counterpart follows with the same request type.
        /// </summary>
        public Task<string> ImportPayrollBulkAdjustmentMultiTypeBatch(ImportBulkAdjustmentMultiTypeRequest importFile, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, ImportBulkAdjustmentMultiTypeRequest>("api/v1/GrossPayrollAPI/ImportPayrollBulkAdjustmentMultiTypeBatch", importFile, cancellationToken);
        }

        /// <summary>
        /// _MV counterpart with identical types.
        /// </summary>
        public Task<string> ImportPayrollBulkAdjustmentMultiTypeBatch_MV(ImportBulkAdjustmentMultiTypeRequest importFile, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, ImportBulkAdjustmentMultiTypeRequest>("api/v1/GrossPayrollAPI/ImportPayrollBulkAdjustmentMultiTypeBatch_MV", importFile, cancellationToken);
        }

        /// <summary>
        /// Posts the timesheet rows and reads them back inside an UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<List<CrewTimesheetTrackerDetails>>> ImportTimesheetDetails(List<CrewTimesheetTrackerDetails> listToImport, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<CrewTimesheetTrackerDetails>>, List<CrewTimesheetTrackerDetails>>("api/v1/GrossPayrollAPI/ImportTimesheetDetails", listToImport, cancellationToken);
        }

        /// <summary>
        /// The mismatched crew list is the body, and payId goes in the query.
        /// </summary>
        public Task<bool> IncludeAndExcludeTimesheetCrewFromPayroll(List<MismatchedCrewDetails> request, string payId, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, List<MismatchedCrewDetails>>(string.Format("api/v1/GrossPayrollAPI/IncludeAndExcludeTimesheetCrewFromPayroll?payId={0}", QueryString.Value(payId)), request, cancellationToken);
        }

        /// <summary>
        /// Posts an object-typed entity and reads an OpenPayrollRequest; the _MV variant has the
        /// same signature.
        /// </summary>
        public Task<OpenPayrollRequest> OpenPayrollPeriod(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<OpenPayrollRequest, object>("api/v1/GrossPayrollAPI/OpenPayrollPeriod", entity, cancellationToken);
        }

        /// <summary>
        /// _MV counterpart of OpenPayrollPeriod.
        /// </summary>
        public Task<OpenPayrollRequest> OpenPayrollPeriod_MV(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<OpenPayrollRequest, object>("api/v1/GrossPayrollAPI/OpenPayrollPeriod_MV", entity, cancellationToken);
        }

        /// <summary>
        /// Posts the request and reads an UpdateResponse wrapping one Lookup.
        /// </summary>
        public Task<UpdateResponse<Lookup>> PostToAccount(PostToAccountRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<Lookup>, PostToAccountRequest>("api/v1/GrossPayrollAPI/PostToAccount", request, cancellationToken);
        }

        public Task<List<string>> PreviewBankFileBatch(List<GenerateBankFileRequest> request, CancellationToken cancellationToken)
        {
            // Posts the same request type as GenerateBankFileBatch but reads a list of strings and
            // returns through NotificationService.Follow.
            return NotificationService.Follow(this.PostAsJSon<List<string>, List<GenerateBankFileRequest>>("api/v1/GrossPayrollAPI/PreviewBankFileBatch", request, cancellationToken));
        }

        /// <summary>
        /// Posts the process request and reads a List&lt;Lookup&gt;; the _MV form uses
        /// PayrollProcessRequest_MV.
        /// </summary>
        public Task<List<Lookup>> ProcessPayrollBatch(PayrollProcessRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, PayrollProcessRequest>("api/v1/GrossPayrollAPI/ProcessPayrollBatch", request, cancellationToken);
        }

        /// <summary>
        /// Differs from ProcessPayrollBatch in request type and route only.
        /// </summary>
        public Task<List<Lookup>> ProcessPayrollBatch_MV(PayrollProcessRequest_MV request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, PayrollProcessRequest_MV>("api/v1/GrossPayrollAPI/ProcessPayrollBatch_MV", request, cancellationToken);
        }

        /// <summary>
        /// Posts allotment ids and reads a string.
        /// </summary>
        public Task<string> PushAllotmentToAPSBatch(List<string> ptaIdsList, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, List<string>>("api/v1/GrossPayrollAPI/PushAllotmentToAPSBatch", ptaIdsList, cancellationToken);
        }

        /// <summary>
        /// Sent as a GET with ppcId in {0}, though the reply is an UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<SaveExtraCrewResponse>> RemoveExtraCrewFromPayroll(string ppcId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<SaveExtraCrewResponse>>("api/v1/GrossPayrollAPI/RemoveExtraCrewFromPayroll?ppcId={0}", cancellationToken, QueryString.Value(ppcId));
        }

        /// <summary>
        /// The _MV form is keyed by pecId rather than ppcId.
        /// </summary>
        public Task<UpdateResponse<SaveExtraCrewResponse>> RemoveExtraCrewFromPayroll_MV(string pecId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<SaveExtraCrewResponse>>("api/v1/GrossPayrollAPI/RemoveExtraCrewFromPayroll_MV?pecId={0}", cancellationToken, QueryString.Value(pecId));
        }

        /// <summary>
        /// Posts revision requests and reads a bool.
        /// </summary>
        public Task<bool> RequestForRevisionOfCrewAllowances(List<CrewAllowanceRevisionRequest> requests, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, List<CrewAllowanceRevisionRequest>>("api/v1/GrossPayrollAPI/RequestForRevisionOfCrewAllowances", requests, cancellationToken);
        }

        public Task<string> ResetCrewInPayrollBatch(string payId, List<CrewServiceDetails> crewList, List<string> excludeCrewPpcIdList, bool resetPayPeriod, CancellationToken cancellationToken)
        {
            // payId fills {0} and resetPayPeriod {1} in the query. The body is an anonymous object
            // whose members crewList and excludeCrewPpcIdList take their names from the
            // parameters.
            return this.PostAsJSon<string, object>(string.Format("api/v1/GrossPayrollAPI/ResetCrewInPayrollBatch?payId={0}&resetPayPeriod={1}", QueryString.Value(payId), QueryString.Value(resetPayPeriod)), new { crewList, excludeCrewPpcIdList }, cancellationToken);
        }

        /// <summary>
        /// offsignerPpcId fills {0}; the element type is written with its full namespace in both
        /// places.
        /// </summary>
        public Task<List<EvraTo.DataServices.ShipSure.DAL.TypedViewClasses.ProcSsftpPRLRollbackCrewProjectionRow>> RollBackCrewByTranHeaderId(string offsignerPpcId, CancellationToken cancellationToken)
        {
            return this.Get<List<EvraTo.DataServices.ShipSure.DAL.TypedViewClasses.ProcSsftpPRLRollbackCrewProjectionRow>>("api/v1/GrossPayrollAPI/RollBackCrewByTranHeaderId?offsignerPpcId={0}", cancellationToken, QueryString.Value(offsignerPpcId));
        }

        /// <summary>
        /// The plural form posts the id list as the body rather than using the query.
        /// </summary>
        public Task<List<EvraTo.DataServices.ShipSure.DAL.TypedViewClasses.PROCPRLRollbackCrewMVResultRow>> RollBackCrewByTranHeaderIds_MV(List<string> offsignerPPCIds, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EvraTo.DataServices.ShipSure.DAL.TypedViewClasses.PROCPRLRollbackCrewMVResultRow>, List<string>>("api/v1/GrossPayrollAPI/RollBackCrewByTranHeaderIds_MV", offsignerPPCIds, cancellationToken);
        }

        /// <summary>
        /// GET with ptkId in {0}, read as UpdateResponse&lt;bool&gt;.
        /// </summary>
        public Task<UpdateResponse<bool>> RollbackTimesheet(string ptkId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/GrossPayrollAPI/RollbackTimesheet?ptkId={0}", cancellationToken, QueryString.Value(ptkId));
        }

        /// <summary>
        /// The entity is the body, and value goes in the query.
        /// </summary>
        public Task<UpdateResponse<ClientSetUpDetail>> SaveClientSetUpDetail(ClientSetUpDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<ClientSetUpDetail>, ClientSetUpDetail>(string.Format("api/v1/GrossPayrollAPI/SaveClientSetUpDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// Posts the save request and reads UpdateResponse&lt;bool&gt;.
        /// </summary>
        public Task<UpdateResponse<bool>> SaveClientVesselDetail(SaveClientVesselRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, SaveClientVesselRequest>("api/v1/GrossPayrollAPI/SaveClientVesselDetail", request, cancellationToken);
        }

        /// <summary>
        /// Posts the adjustments request and reads transaction details; the _MV variant shares both
        /// types.
        /// </summary>
        public Task<List<PayrollPeriodTransactionDetail>> SaveCrewAdjustments(SaveCrewAdjustmentsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PayrollPeriodTransactionDetail>, SaveCrewAdjustmentsRequest>("api/v1/GrossPayrollAPI/SaveCrewAdjustments", request, cancellationToken);
        }

        /// <summary>
        /// _MV counterpart with identical types.
        /// </summary>
        public Task<List<PayrollPeriodTransactionDetail>> SaveCrewAdjustments_MV(SaveCrewAdjustmentsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PayrollPeriodTransactionDetail>, SaveCrewAdjustmentsRequest>("api/v1/GrossPayrollAPI/SaveCrewAdjustments_MV", request, cancellationToken);
        }

        /// <summary>
        /// Posts one allotment detail request and reads a bool.
        /// </summary>
        public Task<bool> SaveCrewAllotmentDetail(CrewAllotmentDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, CrewAllotmentDetailRequest>("api/v1/GrossPayrollAPI/SaveCrewAllotmentDetail", request, cancellationToken);
        }

        /// <summary>
        /// selectedTab, an enum, is formatted into the query, and the tracking rows are the body.
        /// </summary>
        public Task<UpdateResponse<List<CrewAllowanceTrackingDetails>>> SaveCrewAllowanceTrackingDetails(List<CrewAllowanceTrackingDetails> crewdetails, AllowanceTrackerType selectedTab, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<CrewAllowanceTrackingDetails>>, List<CrewAllowanceTrackingDetails>>(string.Format("api/v1/GrossPayrollAPI/SaveCrewAllowanceTrackingDetails?selectedTab={0}", QueryString.Value(selectedTab)), crewdetails, cancellationToken);
        }

        /// <summary>
        /// Posts balance requests; SaveCrewInitialBalanceList posts the same list type to another
        /// route.
        /// </summary>
        public Task<bool> SaveCrewInitialBalanceAtCrewLevelList(List<CrewInitialBalanceRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, List<CrewInitialBalanceRequest>>("api/v1/GrossPayrollAPI/SaveCrewInitialBalanceAtCrewLevelList", request, cancellationToken);
        }

        /// <summary>
        /// Same list type as the crew-level call above.
        /// </summary>
        public Task<bool> SaveCrewInitialBalanceList(List<CrewInitialBalanceRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, List<CrewInitialBalanceRequest>>("api/v1/GrossPayrollAPI/SaveCrewInitialBalanceList", request, cancellationToken);
        }

        /// <summary>
        /// Posts opening balances; the AtCrewLevel route below takes the same list.
        /// </summary>
        public Task<UpdateResponse<bool>> SaveCrewOpeningBalance(List<CrewOpeningBalanceDetail> crewList, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, List<CrewOpeningBalanceDetail>>("api/v1/GrossPayrollAPI/SaveCrewOpeningBalance", crewList, cancellationToken);
        }

        /// <summary>
        /// Same inputs and reply as SaveCrewOpeningBalance.
        /// </summary>
        public Task<UpdateResponse<bool>> SaveCrewOpeningBalanceAtCrewLevel(List<CrewOpeningBalanceDetail> crewList, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, List<CrewOpeningBalanceDetail>>("api/v1/GrossPayrollAPI/SaveCrewOpeningBalanceAtCrewLevel", crewList, cancellationToken);
        }

        /// <summary>
        /// Same request and reply types as ImportTimesheetDetails, on a save route.
        /// </summary>
        public Task<UpdateResponse<List<CrewTimesheetTrackerDetails>>> SaveCrewTimesheetTrackerDetails(List<CrewTimesheetTrackerDetails> list, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<CrewTimesheetTrackerDetails>>, List<CrewTimesheetTrackerDetails>>("api/v1/GrossPayrollAPI/SaveCrewTimesheetTrackerDetails", list, cancellationToken);
        }

        /// <summary>
        /// Posts adjustment details; the _MV counterpart and SaveExtraCrewInputs_MV use the same
        /// types.
        /// </summary>
        public Task<List<ExtraCrewTransactionDetail>> SaveExtraCrewAdjustments(ExtraCrewAdjustmentDetails request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ExtraCrewTransactionDetail>, ExtraCrewAdjustmentDetails>("api/v1/GrossPayrollAPI/SaveExtraCrewAdjustments", request, cancellationToken);
        }

        /// <summary>
        /// _MV counterpart with identical types.
        /// </summary>
        public Task<List<ExtraCrewTransactionDetail>> SaveExtraCrewAdjustments_MV(ExtraCrewAdjustmentDetails request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ExtraCrewTransactionDetail>, ExtraCrewAdjustmentDetails>("api/v1/GrossPayrollAPI/SaveExtraCrewAdjustments_MV", request, cancellationToken);
        }

        /// <summary>
        /// The route name is spelled InPayoll, and the body is an object-typed entity.
        /// </summary>
        public Task<UpdateResponse<SaveExtraCrewResponse>> SaveExtraCrewInPayoll(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<SaveExtraCrewResponse>, object>("api/v1/GrossPayrollAPI/SaveExtraCrewInPayoll", entity, cancellationToken);
        }

        /// <summary>
        /// _MV counterpart of SaveExtraCrewInPayoll.
        /// </summary>
        public Task<UpdateResponse<SaveExtraCrewResponse>> SaveExtraCrewInPayoll_MV(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<SaveExtraCrewResponse>, object>("api/v1/GrossPayrollAPI/SaveExtraCrewInPayoll_MV", entity, cancellationToken);
        }

        /// <summary>
        /// Same types as SaveExtraCrewAdjustments_MV, on an inputs route.
        /// </summary>
        public Task<List<ExtraCrewTransactionDetail>> SaveExtraCrewInputs_MV(ExtraCrewAdjustmentDetails request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ExtraCrewTransactionDetail>, ExtraCrewAdjustmentDetails>("api/v1/GrossPayrollAPI/SaveExtraCrewInputs_MV", request, cancellationToken);
        }

        /// <summary>
        /// clientIdentifier goes in the query and the static input rows in the body.
        /// </summary>
        public Task<UpdateResponse<bool>> SaveExtraCrewStaticInputs_MV(List<ExtraCrewStaticInputDetail> crewList, string clientIdentifier, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, List<ExtraCrewStaticInputDetail>>(string.Format("api/v1/GrossPayrollAPI/SaveExtraCrewStaticInputs_MV?clientIdentifier={0}", QueryString.Value(clientIdentifier)), crewList, cancellationToken);
        }

        /// <summary>
        /// Posts include/exclude rows and reads an UpdateResponse&lt;bool&gt;.
        /// </summary>
        public Task<UpdateResponse<bool>> SavePRIncludeExcludeCrewList(List<PayrollCrewIncludeExcludeDetail> includeExcludeCrewList, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, List<PayrollCrewIncludeExcludeDetail>>("api/v1/GrossPayrollAPI/SavePRIncludeExcludeCrewList", includeExcludeCrewList, cancellationToken);
        }

        /// <summary>
        /// Posts the exclude request and reads UpdateResponse&lt;bool&gt;.
        /// </summary>
        public Task<UpdateResponse<bool>> SavePRLPermanentExcludeCrewList(SavePRLPermanentExcludeCrewListRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, SavePRLPermanentExcludeCrewListRequest>("api/v1/GrossPayrollAPI/SavePRLPermanentExcludeCrewList", request, cancellationToken);
        }

        /// <summary>
        /// Posts an object-typed detail and reads a bool.
        /// </summary>
        public Task<bool> SavePayAllowanceTemplateDetails(object allowanceDetail, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/GrossPayrollAPI/SavePayAllowanceTemplateDetails", allowanceDetail, cancellationToken);
        }

        /// <summary>
        /// Posts the header entity and reads a PayAllowanceHeaderResponse.
        /// </summary>
        public Task<PayAllowanceHeaderResponse> SavePayAllowanceTemplateHeader(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PayAllowanceHeaderResponse, object>("api/v1/GrossPayrollAPI/SavePayAllowanceTemplateHeader", entity, cancellationToken);
        }

        /// <summary>
        /// Object-typed entity as the body, with value in the query.
        /// </summary>
        public Task<CostCenterUpdateResponse> SavePayCenterDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<CostCenterUpdateResponse, object>(string.Format("api/v1/GrossPayrollAPI/SavePayCenterDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// clientIdentifier is formatted into the query here; the _MV variant follows with the same
        /// inputs.
        /// </summary>
        public Task<UpdateResponse<bool>> SavePayrollStaticInputs(List<StaticInputDetail> crewList, string clientIdentifier, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, List<StaticInputDetail>>(string.Format("api/v1/GrossPayrollAPI/SavePayrollStaticInputs?clientIdentifier={0}", QueryString.Value(clientIdentifier)), crewList, cancellationToken);
        }

        /// <summary>
        /// _MV counterpart of SavePayrollStaticInputs.
        /// </summary>
        public Task<UpdateResponse<bool>> SavePayrollStaticInputs_MV(List<StaticInputDetail> crewList, string clientIdentifier, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, List<StaticInputDetail>>(string.Format("api/v1/GrossPayrollAPI/SavePayrollStaticInputs_MV?clientIdentifier={0}", QueryString.Value(clientIdentifier)), crewList, cancellationToken);
        }

        /// <summary>
        /// entityList is typed object, so the body's shape is whatever the caller passes.
        /// </summary>
        public Task<UpdateResponse<List<string>>> SavePayscaleAccountMappingDetails(object entityList, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<string>>, object>("api/v1/GrossPayrollAPI/SavePayscaleAccountMappingDetails", entityList, cancellationToken);
        }

        /// <summary>
        /// Posts the item with value in the query; GetPayscaleItemDetailById reads the same type.
        /// </summary>
        public Task<UpdateResponse<PayScaleItemDetail>> SavePayscaleItemDetail(PayScaleItemDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<PayScaleItemDetail>, PayScaleItemDetail>(string.Format("api/v1/GrossPayrollAPI/SavePayscaleItemDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// Posts the companies as a JSON array.
        /// </summary>
        public Task<UpdateResponse<bool>> SaveSigningCompanyDetail(List<PayCenterSignCompanyDetail> companiesForSave, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, List<PayCenterSignCompanyDetail>>("api/v1/GrossPayrollAPI/SaveSigningCompanyDetail", companiesForSave, cancellationToken);
        }

        /// <summary>
        /// Posts revision requests and reads a bool.
        /// </summary>
        public Task<bool> SaveTimesheetRequestForRevision(List<TimesheetRevisionRequest> requests, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, List<TimesheetRevisionRequest>>("api/v1/GrossPayrollAPI/SaveTimesheetRequestForRevision", requests, cancellationToken);
        }

        /// <summary>
        /// ptkId goes in the query and the crew details in the body.
        /// </summary>
        public Task<bool> SaveTimesheetTrackerMissingCrew(string ptkId, List<TimesheetTrackerMissingCrewDetails> crewDetails, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, List<TimesheetTrackerMissingCrewDetails>>(string.Format("api/v1/GrossPayrollAPI/SaveTimesheetTrackerMissingCrew?ptkId={0}", QueryString.Value(ptkId)), crewDetails, cancellationToken);
        }

        /// <summary>
        /// Posts a SyncCrewDataRequest; SyncPayrollCrewDataBatch posts the same type to a non-MV
        /// route.
        /// </summary>
        public Task<string> SyncCrewDataToPayrollBatch_MV(SyncCrewDataRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, SyncCrewDataRequest>("api/v1/GrossPayrollAPI/SyncCrewDataToPayrollBatch_MV", request, cancellationToken);
        }

        /// <summary>
        /// Posts pay ids and reads a list of sync responses.
        /// </summary>
        public Task<List<SyncCrewDataResponse>> SyncCrewDataToPayrollForMultiplePayPeriods(List<string> inputPayids, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<SyncCrewDataResponse>, List<string>>("api/v1/GrossPayrollAPI/SyncCrewDataToPayrollForMultiplePayPeriods", inputPayids, cancellationToken);
        }

        /// <summary>
        /// payId fills {0}, and the reply is read as a string.
        /// </summary>
        public Task<string> SyncInvalidAllotmentsForPayId(string payId, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/GrossPayrollAPI/SyncInvalidAllotmentsForPayId?payId={0}", cancellationToken, QueryString.Value(payId));
        }

        /// <summary>
        /// payPeriodId goes in the query and the mismatched crew list in the body; the _MV variant
        /// below has the same inputs.
        /// </summary>
        public Task<string> SyncMismatchCrewToPayroll(string payPeriodId, List<MismatchedCrewDetails> mismatchCrewListForSave, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, List<MismatchedCrewDetails>>(string.Format("api/v1/GrossPayrollAPI/SyncMismatchCrewToPayroll?payPeriodId={0}", QueryString.Value(payPeriodId)), mismatchCrewListForSave, cancellationToken);
        }

        /// <summary>
        /// _MV counterpart of SyncMismatchCrewToPayroll.
        /// </summary>
        public Task<string> SyncMismatchCrewToPayroll_MV(string payPeriodId, List<MismatchedCrewDetails> mismatchCrewListForSave, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, List<MismatchedCrewDetails>>(string.Format("api/v1/GrossPayrollAPI/SyncMismatchCrewToPayroll_MV?payPeriodId={0}", QueryString.Value(payPeriodId)), mismatchCrewListForSave, cancellationToken);
        }

        /// <summary>
        /// Same request type as SyncCrewDataToPayrollBatch_MV, read as a string.
        /// </summary>
        public Task<string> SyncPayrollCrewDataBatch(SyncCrewDataRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, SyncCrewDataRequest>("api/v1/GrossPayrollAPI/SyncPayrollCrewDataBatch", request, cancellationToken);
        }

        /// <summary>
        /// Posts the sync request and reads a bool.
        /// </summary>
        public Task<bool> SyncTransactionsToPayroll(SyncTransactionsToPayrollRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, SyncTransactionsToPayrollRequest>("api/v1/GrossPayrollAPI/SyncTransactionsToPayroll", request, cancellationToken);
        }

        /// <summary>
        /// Posts Lookup items rather than plain id strings; the reply's element type is written
        /// with its full namespace.
        /// </summary>
        public Task<List<EvraTo.DataServices.ShipSure.DAL.TypedViewClasses.UnlockPayPeriodsProjectionRow>> UnlockPayrollPeriods(List<Lookup> requestedPayIds, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EvraTo.DataServices.ShipSure.DAL.TypedViewClasses.UnlockPayPeriodsProjectionRow>, List<Lookup>>("api/v1/GrossPayrollAPI/UnlockPayrollPeriods", requestedPayIds, cancellationToken);
        }

        /// <summary>
        /// Posts the close request and reads payment mode validation results.
        /// </summary>
        public Task<List<ValidateConfirmedPaymentModesResponse>> ValidateCrewSalaryPaymentModes(ClosePayrollPeriodsRequest closePayrollRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ValidateConfirmedPaymentModesResponse>, ClosePayrollPeriodsRequest>("api/v1/GrossPayrollAPI/ValidateCrewSalaryPaymentModes", closePayrollRequest, cancellationToken);
        }

        /// <summary>
        /// Same request type as ImportExternalAdjustmentTransactionsBatch, read as validated
        /// details.
        /// </summary>
        public Task<List<ExternalBulkAdjustmentTransactionDetails>> ValidateExternalAdjustments(ExternalBulkAdjustmentTransactionRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ExternalBulkAdjustmentTransactionDetails>, ExternalBulkAdjustmentTransactionRequest>("api/v1/GrossPayrollAPI/ValidateExternalAdjustments", request, cancellationToken);
        }

        /// <summary>
        /// Posts the validation requests and reads timesheet detail rows.
        /// </summary>
        public Task<List<CrewTimesheetTrackerDetails>> ValidateImportedTimesheets(List<ValidateImportedTimesheetsRequest> timesheetsRequests, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrewTimesheetTrackerDetails>, List<ValidateImportedTimesheetsRequest>>("api/v1/GrossPayrollAPI/ValidateImportedTimesheets", timesheetsRequests, cancellationToken);
        }

        /// <summary>
        /// Unpaged validation; the _MV form adds paging.
        /// </summary>
        public Task<List<BulkAdjustmentExcelDetails>> ValidatePayrollBulkAdjustments(ValidateCrewBulkAdjustmentRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<BulkAdjustmentExcelDetails>, ValidateCrewBulkAdjustmentRequest>("api/v1/GrossPayrollAPI/ValidatePayrollBulkAdjustments", request, cancellationToken);
        }

        public Task<PagedResponse<List<BulkAdjustmentExcelDetails>>> ValidatePayrollBulkAdjustmentsPaged_MV(ValidateCrewBulkAdjustmentRequest adjustmentRequest, PagedRequest request, CancellationToken cancellationToken)
        {
            // Anonymous body whose members adjustmentRequest and request are named after the
            // parameters.
            return this.PostAsJSon<PagedResponse<List<BulkAdjustmentExcelDetails>>, object>("api/v1/GrossPayrollAPI/ValidatePayrollBulkAdjustmentsPaged_MV", new { adjustmentRequest, request }, cancellationToken);
        }

        /// <summary>
        /// GET with the object-typed payId in {0}, read as an UpdateResponse of reset crew details.
        /// </summary>
        public Task<UpdateResponse<List<PayrollPeriodResetCrewDetails>>> ValidatePayrollPeriodForReset(object payId, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<List<PayrollPeriodResetCrewDetails>>>("api/v1/GrossPayrollAPI/ValidatePayrollPeriodForReset?payId={0}", cancellationToken, QueryString.Value(payId));
        }

        /// <summary>
        /// Posts a ValidateBulkAdjustmentRequest; ValidatePayrollBulkAdjustments takes a different
        /// request type.
        /// </summary>
        public Task<List<ValidateZENNOZAMultiTypeBulkAdjustmentResponse>> ValidateZENNOZAMultiTypeBulkAdjustment(ValidateBulkAdjustmentRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ValidateZENNOZAMultiTypeBulkAdjustmentResponse>, ValidateBulkAdjustmentRequest>("api/v1/GrossPayrollAPI/ValidateZENNOZAMultiTypeBulkAdjustment", request, cancellationToken);
        }

        /// <summary>
        /// fromDate fills {0} and todate {1} in the query. The selected crew rows are the body, and
        /// the reply reuses the same element type.
        /// </summary>
        public Task<List<CrewTimesheetTrackerDetails>> ValidationForApproveCrewTimesheetTrackerDetails(DateTime fromDate, DateTime todate, List<CrewTimesheetTrackerDetails> selectedCrew, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CrewTimesheetTrackerDetails>, List<CrewTimesheetTrackerDetails>>(string.Format("api/v1/GrossPayrollAPI/ValidationForApproveCrewTimesheetTrackerDetails?fromDate={0}&todate={1}", QueryString.Value(fromDate), QueryString.Value(todate)), selectedCrew, cancellationToken);
        }
    }
}
