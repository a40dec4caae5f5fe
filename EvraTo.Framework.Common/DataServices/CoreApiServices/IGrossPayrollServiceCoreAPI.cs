using System;
using System.Collections.Generic;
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
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Model.SharedAPI;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the GrossPayrollAPI web API.
    /// </summary>
    public interface IGrossPayrollServiceCoreAPI
    {
        /// <summary>
        /// POST api/v1/GrossPayrollAPI/AddEditCrewAccumulators
        /// </summary>
        Task<bool> AddEditCrewAccumulators(List<PayrollPeriodTransactionDetail> entityList, bool value, bool isFromCrewOffsignerScreen, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/AddEditCrewAccumulators_MV
        /// </summary>
        Task<bool> AddEditCrewAccumulators_MV(List<PayrollPeriodTransactionDetail> entityList, bool value, bool isFromCrewOffsignerScreen, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/ApprovePeriodTransaction
        /// </summary>
        Task<bool> ApprovePeriodTransaction(List<string> requestedPayIds, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/ApprovedPayrollCrewFromValidationProcess
        /// </summary>
        Task<bool> ApprovedPayrollCrewFromValidationProcess(object value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/CheckCanSaveClientSetup
        /// </summary>
        Task<bool> CheckCanSaveClientSetup(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/CheckIfAllotmentFileImported
        /// </summary>
        Task<bool> CheckIfAllotmentFileImported(string fileIdentifier, string payrollPeriodId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/CheckInitialBalancesNotSubmittedByMaster
        /// </summary>
        Task<bool> CheckInitialBalancesNotSubmittedByMaster(string payId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/CheckPreviousPayPeriodClosed
        /// </summary>
        Task<List<PreviousPayPeriodResponse>> CheckPreviousPayPeriodClosed(List<string> payIds, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/ClosePayrollPeriodsBatch
        /// </summary>
        Task<List<Lookup>> ClosePayrollPeriodsBatch(List<PayrollPeriodRequest> closeRequest, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/ClosePayrollPeriodsBatch_MV
        /// </summary>
        Task<List<Lookup>> ClosePayrollPeriodsBatch_MV(List<PayrollPeriodRequest> closeRequest, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/ContributionSave
        /// </summary>
        Task<UpdateResponse<bool>> ContributionSave(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/CreateFundRequestsProcess
        /// </summary>
        Task<CreateInvoiceProcessResponse> CreateFundRequestsProcess(List<FundRequestDetail> fundRequests, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/CreateInvoiceFromCrewAllotments
        /// </summary>
        Task<CreateInvoiceProcessResponse> CreateInvoiceFromCrewAllotments(PostCrewAllotmentsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/DeleteCrewFromTimesheet
        /// </summary>
        Task<bool> DeleteCrewFromTimesheet(List<string> timesheetIds, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/DeleteFundRequestDetail
        /// </summary>
        Task<bool> DeleteFundRequestDetail(List<string> ptaIdsList, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/DownloadMultiplePayslipsInZip
        /// </summary>
        Task<string> DownloadMultiplePayslipsInZip(List<string> payEttIds, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/ExportCALNEVIOSeniorityRateFileTemplateBatch
        /// </summary>
        Task<string> ExportCALNEVIOSeniorityRateFileTemplateBatch(object payId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/ExportInitialPayrollBalanceBatch
        /// </summary>
        Task<List<Lookup>> ExportInitialPayrollBalanceBatch(List<string> requestedPayids, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/ExportPayrollBulkAdjustmentMultiTypeTemplateBatch
        /// </summary>
        Task<string> ExportPayrollBulkAdjustmentMultiTypeTemplateBatch(object payId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/ExportPayrollBulkAdjustmentMultiTypeTemplateBatch_MV
        /// </summary>
        Task<string> ExportPayrollBulkAdjustmentMultiTypeTemplateBatch_MV(object payId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/ExportPayrollBulkAdjustmentTemplateBatch
        /// </summary>
        Task<string> ExportPayrollBulkAdjustmentTemplateBatch(string payId, string payScaleItemId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/ExportPayrollBulkAdjustmentTemplateBatch_MV
        /// </summary>
        Task<string> ExportPayrollBulkAdjustmentTemplateBatch_MV(string payId, string payScaleItemId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GenerateBankFileBatch
        /// </summary>
        Task<string> GenerateBankFileBatch(List<GenerateBankFileRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GenerateGuernseyReport
        /// </summary>
        Task<string> GenerateGuernseyReport(string payId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GeneratePaySlip
        /// </summary>
        Task<List<string>> GeneratePaySlip(List<PayrollPayslipRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GeneratePaySlip_MV
        /// </summary>
        Task<List<string>> GeneratePaySlip_MV(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GeneratePayrollAllotmentsExcelBatch
        /// </summary>
        Task<List<Lookup>> GeneratePayrollAllotmentsExcelBatch(List<AllotmentRequest> allotmentRequests, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GeneratePayrollExcelTemplateBatch
        /// </summary>
        Task<string> GeneratePayrollExcelTemplateBatch(PayrollExcelRequest payrollExcelRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GeneratePayrollPortageExcelBatch
        /// </summary>
        Task<List<Lookup>> GeneratePayrollPortageExcelBatch(List<PayrollPeriodRequest> payrollExcelRequest, bool sendToMaster, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GeneratePayrollPortageExcelBatch_MV
        /// </summary>
        Task<List<Lookup>> GeneratePayrollPortageExcelBatch_MV(List<PayrollPeriodRequest> payrollExcelRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GeneratePayrollSummaryReport_MV
        /// </summary>
        Task<string> GeneratePayrollSummaryReport_MV(object payId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GeneratePayrollTransactionExcelByPayPeriodBatch
        /// </summary>
        Task<string> GeneratePayrollTransactionExcelByPayPeriodBatch(PayrollTransactionSummaryExportRequest payrollTransactionSummaryExportRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GeneratePayrollTransactionExcelByVesselBatch
        /// </summary>
        Task<string> GeneratePayrollTransactionExcelByVesselBatch(MonthlyPayrollTransactionSummaryExportRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GenerateReportMonthAnalysisBatch
        /// </summary>
        Task<PayrollReportBatchResponse> GenerateReportMonthAnalysisBatch(PayrollClientReportRequest reportRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GenerateReportSummaryOfEarningsBatch
        /// </summary>
        Task<PayrollReportBatchResponse> GenerateReportSummaryOfEarningsBatch(PayrollClientReportRequest reportRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GenerateTimesheetExcelTemplate
        /// </summary>
        Task<string> GenerateTimesheetExcelTemplate(GenerateTimesheetExcelTemplateRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetAccumulatorHistoryForCrew
        /// </summary>
        Task<List<AccumulatorHistoryResponse>> GetAccumulatorHistoryForCrew(AccumulationHistoryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetAccumulatorHistoryForCrew_MV
        /// </summary>
        Task<List<AccumulatorHistoryResponse>> GetAccumulatorHistoryForCrew_MV(AccumulationHistoryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetActivityScheduleTemplate
        /// </summary>
        Task<List<Lookup>> GetActivityScheduleTemplate(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetAdjustmentPayscaleItems
        /// </summary>
        Task<List<PayScaleItemDetail>> GetAdjustmentPayscaleItems(string clientId, CancellationToken token);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetAdjustmentsByClientId
        /// </summary>
        Task<List<ManualAdjustmentResponse>> GetAdjustmentsByClientId(string clientId, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetAllVesselsLookup
        /// </summary>
        Task<PagedResponse<List<VesselDetails>>> GetAllVesselsLookup(CorePagedRequest<VesselSearchItem> searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetAllotmentDetailsForPayCenter
        /// </summary>
        Task<PagedResponse<List<CrewPostAllotmentDetails>>> GetAllotmentDetailsForPayCenter(CorePagedRequest<SearchAllotmentDetailsForPayCenterRequest> corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetAllotmentDetailsForPost
        /// </summary>
        Task<PagedResponse<List<CrewPostAllotmentDetails>>> GetAllotmentDetailsForPost(PagedRequest request, string payId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetAllowancePayScaleLookup
        /// </summary>
        Task<List<Lookup>> GetAllowancePayScaleLookup(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetAllowanceTemplateDetailsByAlhId
        /// </summary>
        Task<List<PayAllowanceTemplateDetail>> GetAllowanceTemplateDetailsByAlhId(string allowanceHeaderId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetAllowanceTemplateHeader
        /// </summary>
        Task<List<PayAllowanceTemplateHeader>> GetAllowanceTemplateHeader(string allowanceDescription, StatusFilter? fetchStatus, string allowanceHeaderIdForEdit, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetAvailableSigningCompaniesDetail
        /// </summary>
        Task<List<PayCenterSignCompanyDetail>> GetAvailableSigningCompaniesDetail(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetBackDateDetails
        /// </summary>
        Task<BackDateDetailsResponse> GetBackDateDetails(BackDateDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetBulkAdjustmentConfig
        /// </summary>
        Task<List<BulkAdjustmentConfig>> GetBulkAdjustmentConfig(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetChartDetailAccountList
        /// </summary>
        Task<List<ChartDetailAccountResponse>> GetChartDetailAccountList(ChartDetailAccountRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetChartDetailAccountListPaged
        /// </summary>
        Task<PagedResponse<List<ChartDetailAccountResponse>>> GetChartDetailAccountListPaged(CorePagedRequest<ChartDetailAccountRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetClientAccumulatorMappingById
        /// </summary>
        Task<List<ClientAccumulatorMappingDetail>> GetClientAccumulatorMappingById(string clientId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetClientContributionDetails
        /// </summary>
        Task<ClientContributionDetails> GetClientContributionDetails(string clientId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetClientSetUpDetail
        /// </summary>
        Task<ClientSetUpDetail> GetClientSetUpDetail(string clientIdentifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetClientSetUpListPaged
        /// </summary>
        Task<PagedResponse<List<ClientSetUpResponse>>> GetClientSetUpListPaged(CorePagedRequest<ClientSetUpListFilter> request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetClientVesselDetailsByClientId
        /// </summary>
        Task<List<ClientVesselDetail>> GetClientVesselDetailsByClientId(string clientId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetContractualDetailsById
        /// </summary>
        Task<List<CrewContractualEarningDetails>> GetContractualDetailsById(string pPCId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetContributionPayscaleItems
        /// </summary>
        Task<List<ContributionTypeResponse>> GetContributionPayscaleItems(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetCostCenterDetailById
        /// </summary>
        Task<CostCenterDetail> GetCostCenterDetailById(string cenId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetCostCenterHeaderDetails
        /// </summary>
        Task<CostCenterDetail> GetCostCenterHeaderDetails(string cenId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetCostCenterNextSequenceNo
        /// </summary>
        Task<int> GetCostCenterNextSequenceNo(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCostCenterSideDetailsList
        /// </summary>
        Task<List<CostCenterDetail>> GetCostCenterSideDetailsList(ClientSetUpListFilter searchFilter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewAccumulatorDetails
        /// </summary>
        Task<List<CrewAccumulatorDetail>> GetCrewAccumulatorDetails(PayrollCrewDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewAccumulatorDetails_MV
        /// </summary>
        Task<List<CrewAccumulatorDetail>> GetCrewAccumulatorDetails_MV(PayrollCrewDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetCrewAllotmentDetail
        /// </summary>
        Task<CrewAllotmentBankDetails> GetCrewAllotmentDetail(string ptaId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewAllotmentDetailList
        /// </summary>
        Task<List<CrewAllotmentBankDetails>> GetCrewAllotmentDetailList(List<string> allotmentIds, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewAllotmentHeaderDetails
        /// </summary>
        Task<CrewAllotmentDetailsResponse> GetCrewAllotmentHeaderDetails(AllotmentSummaryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewAllowanceSummaryTrackingDetails
        /// </summary>
        Task<List<CrewAllowanceTrackingDetails>> GetCrewAllowanceSummaryTrackingDetails(CrewAllowanceTrackerSearchRequest searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewAllowanceTrackerEarningsDeductionDetails
        /// </summary>
        Task<List<CrewAllowanceTrackingDetails>> GetCrewAllowanceTrackerEarningsDeductionDetails(CrewAllowanceTrackerSearchRequest searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewAllowanceTrackerEarningsDeductionsPayscaleColumns
        /// </summary>
        Task<List<CrewAllowanceTrackerPayscaleColumns>> GetCrewAllowanceTrackerEarningsDeductionsPayscaleColumns(CrewAllowanceTrackerSearchRequest searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewAllowanceTrackerPayscaleColumns
        /// </summary>
        Task<List<CrewAllowanceTrackerPayscaleColumns>> GetCrewAllowanceTrackerPayscaleColumns(CrewAllowanceTrackerSearchRequest searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewAllowanceTrackerSummary
        /// </summary>
        Task<List<CrewAllowanceTrackerSummary>> GetCrewAllowanceTrackerSummary(CrewAllowanceTrackerSearchRequest searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewAllowanceTrackingDetails
        /// </summary>
        Task<List<CrewAllowanceTrackingDetails>> GetCrewAllowanceTrackingDetails(CrewAllowanceTrackerSearchRequest searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewAwaitingForReviewListPaged
        /// </summary>
        Task<PagedResponse<List<CrewEarningDeductionSummaryResponse>>> GetCrewAwaitingForReviewListPaged(CorePagedRequest<PayrollSummaryRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewAwaitingForReviewList_MV
        /// </summary>
        Task<List<CrewEarningDeductionSummaryResponse>> GetCrewAwaitingForReviewList_MV(PayrollSummaryRequest_MV requestObject, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewBalanceSummaryDetails
        /// </summary>
        Task<CrewBalanceSummaryDetails> GetCrewBalanceSummaryDetails(PayrollCrewDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewBalanceSummaryDetails_MV
        /// </summary>
        Task<CrewBalanceSummaryDetails> GetCrewBalanceSummaryDetails_MV(PayrollMultiserviceCrewDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewContractPayScaleDetails
        /// </summary>
        Task<List<CrewContractPayScaleDetails>> GetCrewContractPayScaleDetails(CrewContractWageScaleRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewEarningDetailList
        /// </summary>
        Task<List<CrewPayscaleTransactionDetail>> GetCrewEarningDetailList(PayrollSummaryRequest requset, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewForBulkAdjustment
        /// </summary>
        Task<List<PayrollCrewSummaryResponse>> GetCrewForBulkAdjustment(PayrollSummaryRequest requestParameter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewForEditOpeningBalance
        /// </summary>
        Task<List<CrewEarningDeductionSummaryResponse>> GetCrewForEditOpeningBalance(PayrollSummaryRequest requestObject, string ppcId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewForEditOpeningBalanceByCrewId_MV
        /// </summary>
        Task<List<CrewEarningDeductionSummaryResponse>> GetCrewForEditOpeningBalanceByCrewId_MV(PayrollSummaryRequest requestObject, string ppcId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewForEditOpeningBalance_MV
        /// </summary>
        Task<List<CrewEarningDeductionSummaryResponse>> GetCrewForEditOpeningBalance_MV(PayrollSummaryRequest requestObject, string ppcId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewForEditStaticInput
        /// </summary>
        Task<List<CrewEarningDeductionSummaryResponse>> GetCrewForEditStaticInput(PayrollSummaryRequest requestObject, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewForEditStaticInput_MV
        /// </summary>
        Task<List<CrewEarningDeductionSummaryResponse>> GetCrewForEditStaticInput_MV(PayrollSummaryRequest requestObject, string ppcId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewInitialBalanceByCrewIdList_MV
        /// </summary>
        Task<List<CrewEarningDeductionSummaryResponse>> GetCrewInitialBalanceByCrewIdList_MV(PayrollSummaryRequest parameter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewInitialBalanceList
        /// </summary>
        Task<List<CrewEarningDeductionSummaryResponse>> GetCrewInitialBalanceList(PayrollSummaryRequest parameter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewInitialBalanceList_MV
        /// </summary>
        Task<List<CrewEarningDeductionSummaryResponse>> GetCrewInitialBalanceList_MV(PayrollSummaryRequest parameter, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetCrewInvalidAllotment
        /// </summary>
        Task<List<CrewInvalidAllotmentDetail>> GetCrewInvalidAllotment(string payId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewLeaveSummaryPaged
        /// </summary>
        Task<PagedResponse<List<CrewLeaveSummaryResponse>>> GetCrewLeaveSummaryPaged(CorePagedRequest<CrewLeaveSummaryRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetCrewMissingContractList
        /// </summary>
        Task<List<CrewProfileDetailResponse>> GetCrewMissingContractList(string payId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewMultiServicePayrollDetail
        /// </summary>
        Task<List<CrewMultiServicePayrollDetail>> GetCrewMultiServicePayrollDetail(SearchCrewMultiServicePayrollDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewPayrollPeriodInputsDetails
        /// </summary>
        Task<List<CrewPayrollPeriodInputsDetail>> GetCrewPayrollPeriodInputsDetails(SearchCrewPayrollPeriodInputsDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewPayrollSummaryListPaged
        /// </summary>
        Task<PagedResponse<List<PayrollCrewSummaryResponse>>> GetCrewPayrollSummaryListPaged(CorePagedRequest<PayrollSummaryRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewPayrollSummaryList_MV
        /// </summary>
        Task<List<PayrollCrewSummaryResponse>> GetCrewPayrollSummaryList_MV(PayrollSummaryRequest_MV request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewPayrollSummaryList_NS
        /// </summary>
        Task<List<PayrollCrewSummaryResponse>> GetCrewPayrollSummaryList_NS(PayrollSummaryRequest_NS request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetCrewTimesheetTrackerDetails
        /// </summary>
        Task<List<CrewTimesheetTrackerDetails>> GetCrewTimesheetTrackerDetails(string ptkId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewTransaction
        /// </summary>
        Task<List<CrewTransactionResponse>> GetCrewTransaction(CrewTransactionRequest request, bool isopen, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetDetailsForPostToAccount
        /// </summary>
        Task<List<SummaryOfAccountsResponse>> GetDetailsForPostToAccount(string payId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetDuplicateAllotmentsWhileImport
        /// </summary>
        Task<List<AllotmentValidationResponse>> GetDuplicateAllotmentsWhileImport(ImportCrewAllotmentRequest importAllotmentFile, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetDuplicteTransactionDetailsForImport_MV
        /// </summary>
        Task<List<BulkAdjustmentMultiTypeTransactionDetails>> GetDuplicteTransactionDetailsForImport_MV(List<BulkAdjustmentMultiTypeTransactionDetails> crewDetailList, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetDynamicTimesheetPayscale
        /// </summary>
        Task<List<CrewTimesheetPayscaleDetail>> GetDynamicTimesheetPayscale(SearchDynamicTimesheetPayscaleRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetEarningsAndContributionByWagescaleId
        /// </summary>
        Task<List<PayRollPayScaleItemDetail>> GetEarningsAndContributionByWagescaleId(string wagescaleId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetExportAllotmentValidationErrors
        /// </summary>
        Task<List<AllotmentValidationResponse>> GetExportAllotmentValidationErrors(ExportCrewAllotmentRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetExtraCrewAuditLogById
        /// </summary>
        Task<List<PayrollAuditLogResponse>> GetExtraCrewAuditLogById(string pecId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetExtraCrewAuditLogById_MV
        /// </summary>
        Task<List<PayrollAuditLogResponse>> GetExtraCrewAuditLogById_MV(SearchMVExtraCrewAuditLogByIdRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetExtraCrewColumnHeaders
        /// </summary>
        Task<List<PayrollColumnHeader>> GetExtraCrewColumnHeaders(object payId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetExtraCrewForEditStaticInput_MV
        /// </summary>
        Task<List<ExtraCrewTransactionSummaryResponse>> GetExtraCrewForEditStaticInput_MV(ExtraCrewSummaryRequest requestObject, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetExtraCrewInputsDetailsById
        /// </summary>
        Task<List<ExtraCrewPayrollPeriodInputsDetail>> GetExtraCrewInputsDetailsById(ExtraCrewInputDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetExtraCrewInputsDetailsById_MV
        /// </summary>
        Task<List<ExtraCrewPayrollPeriodInputsDetail>> GetExtraCrewInputsDetailsById_MV(ExtraCrewInputDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetExtraCrewPayrollSummaryList_MV
        /// </summary>
        Task<List<PayrollExtraCrewSummaryResponse>> GetExtraCrewPayrollSummaryList_MV(ExtraCrewSummaryRequest fetchExtraCrewSummaryRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetExtraCrewTransactionById
        /// </summary>
        Task<List<PayrollCrewTransactionDetail>> GetExtraCrewTransactionById(ExtraCrewSummaryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetExtraCrewTransactionById_MV
        /// </summary>
        Task<List<PayrollCrewTransactionDetail>> GetExtraCrewTransactionById_MV(ExtraCrewSummaryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetFrequency
        /// </summary>
        Task<List<Lookup>> GetFrequency(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetFundRequestStatuses
        /// </summary>
        Task<List<FundRequestStatus>> GetFundRequestStatuses(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetImportAllotmentValidationErrors
        /// </summary>
        Task<List<AllotmentValidationResponse>> GetImportAllotmentValidationErrors(ImportCrewAllotmentRequest importAllotmentFile, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetInvalidCrewContractDetails
        /// </summary>
        Task<List<InvalidCrewContractResponse>> GetInvalidCrewContractDetails(List<CrewContractParameter> items, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetInvalidCrewContractDetails_MV
        /// </summary>
        Task<List<InvalidCrewContractResponse>> GetInvalidCrewContractDetails_MV(List<CrewContractParameter> items, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetMappedSigningCompaniesDetail
        /// </summary>
        Task<List<PayCenterSignCompanyDetail>> GetMappedSigningCompaniesDetail(string cenId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetMappedVesselsByUserIdPaged
        /// </summary>
        Task<PagedResponse<List<Lookup>>> GetMappedVesselsByUserIdPaged(PagedRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetMismatchedCrewDetails
        /// </summary>
        Task<List<MismatchedCrewDetails>> GetMismatchedCrewDetails(PayrollCrewCountRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetMismatchedCrewDetails_MV
        /// </summary>
        Task<List<MismatchedCrewDetails>> GetMismatchedCrewDetails_MV(string payPeriodId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetMismatchedCrewDetails_NS
        /// </summary>
        Task<List<MismatchedCrewDetails>> GetMismatchedCrewDetails_NS(PayrollCrewCountRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetMovementTypes
        /// </summary>
        Task<List<MovementTypeDetail>> GetMovementTypes(bool isActiveOnly, CancellationToken token);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetNonApprovedCrewDetails
        /// </summary>
        Task<List<NonApprovedCrewDetailResponse>> GetNonApprovedCrewDetails(object payId, List<string> crewList, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetObAttributeType
        /// </summary>
        Task<List<Lookup>> GetObAttributeType(OnboardAttributeLookupCode transactionType, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetOffSignerCrewListPaged
        /// </summary>
        Task<PagedResponse<List<OffSignerCrewDetailResponse>>> GetOffSignerCrewListPaged(CorePagedRequest<PayrollSummaryRequest> searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetOnboardTransactionsList
        /// </summary>
        Task<CrewOnboardTransactionDetails> GetOnboardTransactionsList(PayrollMenuHierarchyItem selectedMenu, DateTime selectedMonth, PayrollOBTransactionStatus? selectedTransactionStatus, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetOpenPayrollCrewEarningDeductionSummaryPaged
        /// </summary>
        Task<PagedResponse<List<CrewEarningDeductionSummaryResponse>>> GetOpenPayrollCrewEarningDeductionSummaryPaged(CorePagedRequest<PayrollSummaryRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetOpenPayrollCrewEarningDeductionSummary_MV
        /// </summary>
        Task<List<CrewEarningDeductionSummaryResponse>> GetOpenPayrollCrewEarningDeductionSummary_MV(PayrollSummaryRequest_MV requestObject, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetOpenPayrollExtraCrewEarningDeductionSummary_MV
        /// </summary>
        Task<List<ExtraCrewTransactionSummaryResponse>> GetOpenPayrollExtraCrewEarningDeductionSummary_MV(ExtraCrewSummaryRequest fetchExtraCrewSummaryRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetOpenPayrollPeriod
        /// </summary>
        Task<OpenPayrollRequest> GetOpenPayrollPeriod(string clientId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetOverallPayCenterAllotmentCount
        /// </summary>
        Task<List<OverallPayrollAllotmentCountDetails>> GetOverallPayCenterAllotmentCount(PayrollMenuHierarchyItem selectedMenu, DateTime selectedMonth, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetOverallPayCenterAllotmentDetails
        /// </summary>
        Task<PagedResponse<List<CrewPostAllotmentDetails>>> GetOverallPayCenterAllotmentDetails(PagedRequest request, PayrollMenuHierarchyItem payrollMenuHierarchyItem, DateTime? fromDate, string fundRequestStatus, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetOverallPayrollStatusVesselCount
        /// </summary>
        Task<OverallPayrollStatusVesselCount> GetOverallPayrollStatusVesselCount(PayrollMenuHierarchyItem selectedMenu, DateTime seletedMonth, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetOverallShipManOfficeAllotmentCount
        /// </summary>
        Task<OverallPayrollAllotmentCount> GetOverallShipManOfficeAllotmentCount(PayrollMenuHierarchyItem selectedMenu, DateTime selectedMonth, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetOverallShipManOfficeAllotmentDetails
        /// </summary>
        Task<PagedResponse<List<CrewPostAllotmentDetails>>> GetOverallShipManOfficeAllotmentDetails(PagedRequest request, PayrollMenuHierarchyItem payrollMenuHierarchyItem, DateTime? fromDate, DashboardAllotmentStatusTracker allotmentStage, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetOverdueContractDetails
        /// </summary>
        Task<List<OverdueContractResponse>> GetOverdueContractDetails(OverdueContractRequest payIdsRequestObject, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPRIncludeExcludeCrewList
        /// </summary>
        Task<List<PayrollCrewIncludeExcludeDetail>> GetPRIncludeExcludeCrewList(PayrollSummaryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPRIncludeExcludeCrewList_MV
        /// </summary>
        Task<List<PayrollCrewIncludeExcludeDetail>> GetPRIncludeExcludeCrewList_MV(PayrollSummaryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPRIncludeExcludeCrewSummary
        /// </summary>
        Task<IncludeExcludeCrewSummaryDetail> GetPRIncludeExcludeCrewSummary(PayrollCrewCountRequest countRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPRIncludeExcludeCrewSummary_NS
        /// </summary>
        Task<IncludeExcludeCrewSummaryDetail> GetPRIncludeExcludeCrewSummary_NS(PayrollCrewCountRequest countRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPRIncludeExcludePpcIdList
        /// </summary>
        Task<List<PayrollCrewIncludeExcludeDetail>> GetPRIncludeExcludePpcIdList(string payId, bool? @default, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPRLIncludeExcludeCrewSummary_MV
        /// </summary>
        Task<IncludeExcludeCrewSummaryDetail> GetPRLIncludeExcludeCrewSummary_MV(object payId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPRLPermanentlyExcludeCrewList
        /// </summary>
        Task<PagedResponse<List<PayrollCrewIncludeExcludeDetail>>> GetPRLPermanentlyExcludeCrewList(CorePagedRequest<PayrollSummaryRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayNameForOffsignedCrewByContractId
        /// </summary>
        Task<string> GetPayNameForOffsignedCrewByContractId(string contractId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPayPeriodDetails
        /// </summary>
        Task<List<PayPeriodDetails>> GetPayPeriodDetails(PayPeriodDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayScaleFormulaItems
        /// </summary>
        Task<List<string>> GetPayScaleFormulaItems(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayScaleItems
        /// </summary>
        Task<List<Lookup>> GetPayScaleItems(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPayScaleItemsBySearch
        /// </summary>
        Task<List<PayScaleItemResponse>> GetPayScaleItemsBySearch(PayScaleItemRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayScalesForAccountMapping
        /// </summary>
        Task<List<ManualAdjustmentResponse>> GetPayScalesForAccountMapping(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPayrollAuditLogById
        /// </summary>
        Task<List<PayrollAuditLogResponse>> GetPayrollAuditLogById(PayrollAuditLogByIdRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayrollBankTemplate
        /// </summary>
        Task<List<Lookup>> GetPayrollBankTemplate(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayrollBulkAdjustmentExcelConfiguration
        /// </summary>
        Task<BulkAdjustmentTemplate> GetPayrollBulkAdjustmentExcelConfiguration(string clientId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayrollBulkAdjustmentMVExcelConfiguration
        /// </summary>
        Task<BulkAdjustmentTemplateMV> GetPayrollBulkAdjustmentMVExcelConfiguration(string clientId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayrollBulkAdjustmentMVMultiTypeExcelConfiguration
        /// </summary>
        Task<BulkAdjustmentTemplateMVMultiType> GetPayrollBulkAdjustmentMVMultiTypeExcelConfiguration(string clientId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayrollBulkAdjustmentMultiTypeExcelConfiguration
        /// </summary>
        Task<BulkAdjustmentTemplateMultiType> GetPayrollBulkAdjustmentMultiTypeExcelConfiguration(string clientId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayrollCALNEVIOSeniorityRateExcelConfiguration
        /// </summary>
        Task<SeniorityRateFile> GetPayrollCALNEVIOSeniorityRateExcelConfiguration(string clientId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPayrollClientByUser
        /// </summary>
        Task<List<PayrollClientLookupResponse>> GetPayrollClientByUser(PayrollClientLookupSearchRequest searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPayrollClientHeaderDetail
        /// </summary>
        Task<ClientSetUpResponse> GetPayrollClientHeaderDetail(PayrollClientHeaderRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayrollClientHeaderDetail_MV
        /// </summary>
        Task<ClientSetUpResponse> GetPayrollClientHeaderDetail_MV(string clientId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayrollClientList
        /// </summary>
        Task<List<EvraTo.DataServices.Shared.Contracts.Common.Lookup>> GetPayrollClientList(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPayrollClientPagedList
        /// </summary>
        Task<PagedResponse<List<ClientSetUpResponse>>> GetPayrollClientPagedList(CorePagedRequest<PayrollMenuHierarchyItem> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPayrollClientVessels
        /// </summary>
        Task<PagedResponse<List<ClientVesselLookupDetail>>> GetPayrollClientVessels(PayrollClientVesselSearchFilter filter, PagedRequest pageRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPayrollColumnHeaders
        /// </summary>
        Task<List<PayrollColumnHeader>> GetPayrollColumnHeaders(PayrollColumnHeaderRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayrollConfigurableStatuses
        /// </summary>
        Task<List<Lookup>> GetPayrollConfigurableStatuses(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayrollCrewAllotmentSummary
        /// </summary>
        Task<List<CrewPayrollAllotmentDetails>> GetPayrollCrewAllotmentSummary(string ppcId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPayrollCrewAllowanceDetailsByCrewId
        /// </summary>
        Task<List<PayrollCrewAllowanceResponse>> GetPayrollCrewAllowanceDetailsByCrewId(SearchCrewMultiServicePayrollDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayrollCrewContractDetails
        /// </summary>
        Task<PayrollCrewContractDetails> GetPayrollCrewContractDetails(string contractId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPayrollCrewServiceById
        /// </summary>
        Task<List<PayrollCrewServiceDetail>> GetPayrollCrewServiceById(PayrollCrewDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPayrollCrewTransactionById
        /// </summary>
        Task<List<PayrollCrewTransactionDetail>> GetPayrollCrewTransactionById(PayrollCrewDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPayrollCrewTransactionById_MV
        /// </summary>
        Task<List<PayrollCrewTransactionDetail>> GetPayrollCrewTransactionById_MV(PayrollMultiserviceCrewDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPayrollCrewTransactionByPayScaleId
        /// </summary>
        Task<List<PayrollCrewTransactionDetail>> GetPayrollCrewTransactionByPayScaleId(PayrollCrewDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPayrollCrewValidationDetails
        /// </summary>
        Task<List<PayrollCrewValidationDetails>> GetPayrollCrewValidationDetails(PayrollCrewValidationRequest searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayrollExcelConfiguration
        /// </summary>
        Task<EarningDeductionTemplate> GetPayrollExcelConfiguration(string clientId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayrollExportTemplateDetails
        /// </summary>
        Task<List<PayrollExportTemplateDetail>> GetPayrollExportTemplateDetails(ExportTemplateTypes exportTemplateType, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPayrollMenuTree
        /// </summary>
        Task<List<PayrollMenuHierarchyItem>> GetPayrollMenuTree(PayrollMenuHierarchyItem entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPayrollOnboardPendingTransactionPaged
        /// </summary>
        Task<PagedResponse<List<PayrollSummaryResponse>>> GetPayrollOnboardPendingTransactionPaged(CorePagedRequest<PayrollSummaryRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayrollPeriodHeader
        /// </summary>
        Task<List<PayrollPeriodHeader>> GetPayrollPeriodHeader(string clientId, int year, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayrollProcessHistory
        /// </summary>
        Task<List<PayrollAuditLogResponse>> GetPayrollProcessHistory(string payId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPayrollStatusOffSignerCount
        /// </summary>
        Task<OverallPayrollStatusVesselCount> GetPayrollStatusOffSignerCount(PayrollMenuHierarchyItem selectedMenu, DateTime selectedMonth, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPayrollSummaryPagedList
        /// </summary>
        Task<PagedResponse<List<PayrollSummaryResponse>>> GetPayrollSummaryPagedList(CorePagedRequest<PayrollSummaryRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayrollTracker
        /// </summary>
        Task<List<PayrollTrackerDetail>> GetPayrollTracker(object payId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayrollTracker_MV
        /// </summary>
        Task<List<PayrollTrackerDetail>> GetPayrollTracker_MV(object payId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayrollValidations
        /// </summary>
        Task<List<ValidationMaster>> GetPayrollValidations(string cliId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayrollYearsById
        /// </summary>
        Task<List<int>> GetPayrollYearsById(string clientId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPayscaleAccountCodeMapping
        /// </summary>
        Task<List<PayScaleAccountMappingDetail>> GetPayscaleAccountCodeMapping(PayscaleAccountMappingRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayscaleAccountMapping
        /// </summary>
        Task<List<PayScaleAccountMappingDetail>> GetPayscaleAccountMapping(string clientId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayscaleAccountMappingByClientId
        /// </summary>
        Task<List<PayScaleAccountMappingDetail>> GetPayscaleAccountMappingByClientId(string clientId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayscaleItemDetailById
        /// </summary>
        Task<PayScaleItemDetail> GetPayscaleItemDetailById(string psnId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPendingAllotmentsPushToAPSHeader
        /// </summary>
        Task<CrewPendingPushToAPSHeaderDetails> GetPendingAllotmentsPushToAPSHeader(string clientId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPendingAllotmentsPushToAPSPaged
        /// </summary>
        Task<PagedResponse<List<CrewPendingPushToAPSAllotmentDetails>>> GetPendingAllotmentsPushToAPSPaged(PagedRequest request, string clientId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPendingBankFileForNonAPS
        /// </summary>
        Task<PagedResponse<List<BankFileDetail>>> GetPendingBankFileForNonAPS(CorePagedRequest<SearchPendingBankFileForNonAPSRequest> corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPendingCrewForSync
        /// </summary>
        Task<List<PendingSyncOnboardCrew>> GetPendingCrewForSync(string vesselId, string payId, string serviceIds, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPermanentEmploymentCrewSummaryListPaged
        /// </summary>
        Task<PagedResponse<List<CrewEarningDeductionSummaryResponse>>> GetPermanentEmploymentCrewSummaryListPaged(CorePagedRequest<PayrollSummaryRequest_NS> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPermanentEmploymentPayrollListPaged
        /// </summary>
        Task<PagedResponse<List<CrewEarningDeductionSummaryResponse>>> GetPermanentEmploymentPayrollListPaged(CorePagedRequest<PayrollSummaryRequest_NS> request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPortageTemplate
        /// </summary>
        Task<List<Lookup>> GetPortageTemplate(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPreviewPayslipDetailsPaged
        /// </summary>
        Task<PagedResponse<List<PreviewPayslipDetailsResponse>>> GetPreviewPayslipDetailsPaged(CorePagedRequest<PreviewPayslipDetailsRequest> pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPreviewPayslipHeader
        /// </summary>
        Task<PreviewPayslipHeaderResponse> GetPreviewPayslipHeader(object payId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPrlAttributeDefinition
        /// </summary>
        Task<List<Lookup>> GetPrlAttributeDefinition(PrlAttributeDefTableName payScaleItemAvailableAttributes, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPrlAttributeLookupTypeList
        /// </summary>
        Task<List<Lookup>> GetPrlAttributeLookupTypeList(object emailFeatureLookup, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPrlClientDetailsByInhId
        /// </summary>
        Task<ClientDetailReponse> GetPrlClientDetailsByInhId(string invoiceHeaderId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetProcessedPayrollCrewSummaryList
        /// </summary>
        Task<List<PayrollCrewSummaryResponse>> GetProcessedPayrollCrewSummaryList(PayrollSummaryRequest_NS request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetScheduleActivitiesDetail
        /// </summary>
        Task<List<ScheduleActivitiesDetail>> GetScheduleActivitiesDetail(string activityScheduleTemplateId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetServiceValidationErrorCount
        /// </summary>
        Task<ServiceValidationCountResponse> GetServiceValidationErrorCount(ServiceValidationRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetServiceValidationErrors
        /// </summary>
        Task<PagedResponse<List<ServiceValidationResponse>>> GetServiceValidationErrors(ServiceValidationRequest validationRequest, PagedRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetSummaryOfAccountsList
        /// </summary>
        Task<List<SummaryOfAccountsResponse>> GetSummaryOfAccountsList(PayrollSummaryRequest requset, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetSummaryOfEarningsList
        /// </summary>
        Task<List<SummaryOfEarningsResponse>> GetSummaryOfEarningsList(PayrollSummaryRequest requset, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetSupplierDetails
        /// </summary>
        Task<SupplierDetailsResponse> GetSupplierDetails(string coyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetTimesheetApprovalPendingSummary
        /// </summary>
        Task<List<EvraTo.DataServices.ShipSure.DAL.SP.TimesheetApprovalPendingSummary>> GetTimesheetApprovalPendingSummary(CrewAllowanceTrackerSearchRequest searchRequst, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetTimesheetTrackerMissingCrew
        /// </summary>
        Task<List<TimesheetTrackerMissingCrewDetails>> GetTimesheetTrackerMissingCrew(string ptkId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetTimesheetTrackerVesselDetails
        /// </summary>
        Task<List<TimesheetTrackerSearchResponse>> GetTimesheetTrackerVesselDetails(TimesheetTrackerSearchRequest searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetTimesheetTrackerVesselSummary
        /// </summary>
        Task<List<TimesheetTrackerVesselSummary>> GetTimesheetTrackerVesselSummary(TimesheetTrackerSearchRequest searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetTravelPayLookupList
        /// </summary>
        Task<List<TravelPayPayscaleDetails>> GetTravelPayLookupList(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetVesEarningDeductionSummary
        /// </summary>
        Task<List<PayrollCrewTransactionDetail>> GetVesEarningDeductionSummary(string payPeriodId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetVesselDetailForClientSetup
        /// </summary>
        Task<VesselManagementDetailForClient> GetVesselDetailForClientSetup(string vesselManagementId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetVesselDetailsByClientId
        /// </summary>
        Task<List<ClientVesselDetail>> GetVesselDetailsByClientId(string clientIdentifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetVesselMasterAndSignedDate
        /// </summary>
        Task<PortageSignedStampDetails> GetVesselMasterAndSignedDate(string payId, CancellationToken cancellationToken = default);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetVesselNamesByAllowanceId
        /// </summary>
        Task<List<Lookup>> GetVesselNamesByAllowanceId(object allowanceHeaderId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/ImportCALNEVIOSeniorityRateFileTemplateBatch
        /// </summary>
        Task<string> ImportCALNEVIOSeniorityRateFileTemplateBatch(ImportPayrollSeniorityRateRequest importFile, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/ImportCrewAllotmentDetailsBatch
        /// </summary>
        Task<string> ImportCrewAllotmentDetailsBatch(ImportCrewAllotmentRequest importFile, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/ImportCrewPayrollDetailsBatch
        /// </summary>
        Task<string> ImportCrewPayrollDetailsBatch(ImportPayrollTemplate importFile, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/ImportExternalAdjustmentTransactionsBatch
        /// </summary>
        Task<string> ImportExternalAdjustmentTransactionsBatch(ExternalBulkAdjustmentTransactionRequest queuingRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/ImportInitialPayrollBalanceBatch
        /// </summary>
        Task<string> ImportInitialPayrollBalanceBatch(InitialPayrollBalanceDetails importBalanceFile, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/ImportPayrollBulkAdjustmentBatch
        /// </summary>
        Task<string> ImportPayrollBulkAdjustmentBatch(ImportBulkAdjustmentRequest importFile, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/ImportPayrollBulkAdjustmentBatch_MV
        /// </summary>
        Task<string> ImportPayrollBulkAdjustmentBatch_MV(ImportBulkAdjustmentRequest importFile, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/ImportPayrollBulkAdjustmentMultiTypeBatch
        /// </summary>
        Task<string> ImportPayrollBulkAdjustmentMultiTypeBatch(ImportBulkAdjustmentMultiTypeRequest importFile, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/ImportPayrollBulkAdjustmentMultiTypeBatch_MV
        /// </summary>
        Task<string> ImportPayrollBulkAdjustmentMultiTypeBatch_MV(ImportBulkAdjustmentMultiTypeRequest importFile, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/ImportTimesheetDetails
        /// </summary>
        Task<UpdateResponse<List<CrewTimesheetTrackerDetails>>> ImportTimesheetDetails(List<CrewTimesheetTrackerDetails> listToImport, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/IncludeAndExcludeTimesheetCrewFromPayroll
        /// </summary>
        Task<bool> IncludeAndExcludeTimesheetCrewFromPayroll(List<MismatchedCrewDetails> request, string payId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/OpenPayrollPeriod
        /// </summary>
        Task<OpenPayrollRequest> OpenPayrollPeriod(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/OpenPayrollPeriod_MV
        /// </summary>
        Task<OpenPayrollRequest> OpenPayrollPeriod_MV(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/PostToAccount
        /// </summary>
        Task<UpdateResponse<Lookup>> PostToAccount(PostToAccountRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/PreviewBankFileBatch
        /// </summary>
        Task<List<string>> PreviewBankFileBatch(List<GenerateBankFileRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/ProcessPayrollBatch
        /// </summary>
        Task<List<Lookup>> ProcessPayrollBatch(PayrollProcessRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/ProcessPayrollBatch_MV
        /// </summary>
        Task<List<Lookup>> ProcessPayrollBatch_MV(PayrollProcessRequest_MV request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/PushAllotmentToAPSBatch
        /// </summary>
        Task<string> PushAllotmentToAPSBatch(List<string> ptaIdsList, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/RemoveExtraCrewFromPayroll
        /// </summary>
        Task<UpdateResponse<SaveExtraCrewResponse>> RemoveExtraCrewFromPayroll(string ppcId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/RemoveExtraCrewFromPayroll_MV
        /// </summary>
        Task<UpdateResponse<SaveExtraCrewResponse>> RemoveExtraCrewFromPayroll_MV(string pecId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/RequestForRevisionOfCrewAllowances
        /// </summary>
        Task<bool> RequestForRevisionOfCrewAllowances(List<CrewAllowanceRevisionRequest> requests, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/ResetCrewInPayrollBatch
        /// </summary>
        Task<string> ResetCrewInPayrollBatch(string payId, List<CrewServiceDetails> crewList, List<string> excludeCrewPpcIdList, bool resetPayPeriod, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/RollBackCrewByTranHeaderId
        /// </summary>
        Task<List<EvraTo.DataServices.ShipSure.DAL.TypedViewClasses.ProcSsftpPRLRollbackCrewProjectionRow>> RollBackCrewByTranHeaderId(string offsignerPpcId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/RollBackCrewByTranHeaderIds_MV
        /// </summary>
        Task<List<EvraTo.DataServices.ShipSure.DAL.TypedViewClasses.PROCPRLRollbackCrewMVResultRow>> RollBackCrewByTranHeaderIds_MV(List<string> offsignerPPCIds, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/RollbackTimesheet
        /// </summary>
        Task<UpdateResponse<bool>> RollbackTimesheet(string ptkId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SaveClientSetUpDetail
        /// </summary>
        Task<UpdateResponse<ClientSetUpDetail>> SaveClientSetUpDetail(ClientSetUpDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SaveClientVesselDetail
        /// </summary>
        Task<UpdateResponse<bool>> SaveClientVesselDetail(SaveClientVesselRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SaveCrewAdjustments
        /// </summary>
        Task<List<PayrollPeriodTransactionDetail>> SaveCrewAdjustments(SaveCrewAdjustmentsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SaveCrewAdjustments_MV
        /// </summary>
        Task<List<PayrollPeriodTransactionDetail>> SaveCrewAdjustments_MV(SaveCrewAdjustmentsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SaveCrewAllotmentDetail
        /// </summary>
        Task<bool> SaveCrewAllotmentDetail(CrewAllotmentDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SaveCrewAllowanceTrackingDetails
        /// </summary>
        Task<UpdateResponse<List<CrewAllowanceTrackingDetails>>> SaveCrewAllowanceTrackingDetails(List<CrewAllowanceTrackingDetails> crewdetails, AllowanceTrackerType selectedTab, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SaveCrewInitialBalanceAtCrewLevelList
        /// </summary>
        Task<bool> SaveCrewInitialBalanceAtCrewLevelList(List<CrewInitialBalanceRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SaveCrewInitialBalanceList
        /// </summary>
        Task<bool> SaveCrewInitialBalanceList(List<CrewInitialBalanceRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SaveCrewOpeningBalance
        /// </summary>
        Task<UpdateResponse<bool>> SaveCrewOpeningBalance(List<CrewOpeningBalanceDetail> crewList, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SaveCrewOpeningBalanceAtCrewLevel
        /// </summary>
        Task<UpdateResponse<bool>> SaveCrewOpeningBalanceAtCrewLevel(List<CrewOpeningBalanceDetail> crewList, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SaveCrewTimesheetTrackerDetails
        /// </summary>
        Task<UpdateResponse<List<CrewTimesheetTrackerDetails>>> SaveCrewTimesheetTrackerDetails(List<CrewTimesheetTrackerDetails> list, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SaveExtraCrewAdjustments
        /// </summary>
        Task<List<ExtraCrewTransactionDetail>> SaveExtraCrewAdjustments(ExtraCrewAdjustmentDetails request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SaveExtraCrewAdjustments_MV
        /// </summary>
        Task<List<ExtraCrewTransactionDetail>> SaveExtraCrewAdjustments_MV(ExtraCrewAdjustmentDetails request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SaveExtraCrewInPayoll
        /// </summary>
        Task<UpdateResponse<SaveExtraCrewResponse>> SaveExtraCrewInPayoll(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SaveExtraCrewInPayoll_MV
        /// </summary>
        Task<UpdateResponse<SaveExtraCrewResponse>> SaveExtraCrewInPayoll_MV(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SaveExtraCrewInputs_MV
        /// </summary>
        Task<List<ExtraCrewTransactionDetail>> SaveExtraCrewInputs_MV(ExtraCrewAdjustmentDetails request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SaveExtraCrewStaticInputs_MV
        /// </summary>
        Task<UpdateResponse<bool>> SaveExtraCrewStaticInputs_MV(List<ExtraCrewStaticInputDetail> crewList, string clientIdentifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SavePRIncludeExcludeCrewList
        /// </summary>
        Task<UpdateResponse<bool>> SavePRIncludeExcludeCrewList(List<PayrollCrewIncludeExcludeDetail> includeExcludeCrewList, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SavePRLPermanentExcludeCrewList
        /// </summary>
        Task<UpdateResponse<bool>> SavePRLPermanentExcludeCrewList(SavePRLPermanentExcludeCrewListRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SavePayAllowanceTemplateDetails
        /// </summary>
        Task<bool> SavePayAllowanceTemplateDetails(object allowanceDetail, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SavePayAllowanceTemplateHeader
        /// </summary>
        Task<PayAllowanceHeaderResponse> SavePayAllowanceTemplateHeader(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SavePayCenterDetail
        /// </summary>
        Task<CostCenterUpdateResponse> SavePayCenterDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SavePayrollStaticInputs
        /// </summary>
        Task<UpdateResponse<bool>> SavePayrollStaticInputs(List<StaticInputDetail> crewList, string clientIdentifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SavePayrollStaticInputs_MV
        /// </summary>
        Task<UpdateResponse<bool>> SavePayrollStaticInputs_MV(List<StaticInputDetail> crewList, string clientIdentifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SavePayscaleAccountMappingDetails
        /// </summary>
        Task<UpdateResponse<List<string>>> SavePayscaleAccountMappingDetails(object entityList, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SavePayscaleItemDetail
        /// </summary>
        Task<UpdateResponse<PayScaleItemDetail>> SavePayscaleItemDetail(PayScaleItemDetail entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SaveSigningCompanyDetail
        /// </summary>
        Task<UpdateResponse<bool>> SaveSigningCompanyDetail(List<PayCenterSignCompanyDetail> companiesForSave, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SaveTimesheetRequestForRevision
        /// </summary>
        Task<bool> SaveTimesheetRequestForRevision(List<TimesheetRevisionRequest> requests, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SaveTimesheetTrackerMissingCrew
        /// </summary>
        Task<bool> SaveTimesheetTrackerMissingCrew(string ptkId, List<TimesheetTrackerMissingCrewDetails> crewDetails, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SyncCrewDataToPayrollBatch_MV
        /// </summary>
        Task<string> SyncCrewDataToPayrollBatch_MV(SyncCrewDataRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SyncCrewDataToPayrollForMultiplePayPeriods
        /// </summary>
        Task<List<SyncCrewDataResponse>> SyncCrewDataToPayrollForMultiplePayPeriods(List<string> inputPayids, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/SyncInvalidAllotmentsForPayId
        /// </summary>
        Task<string> SyncInvalidAllotmentsForPayId(string payId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SyncMismatchCrewToPayroll
        /// </summary>
        Task<string> SyncMismatchCrewToPayroll(string payPeriodId, List<MismatchedCrewDetails> mismatchCrewListForSave, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SyncMismatchCrewToPayroll_MV
        /// </summary>
        Task<string> SyncMismatchCrewToPayroll_MV(string payPeriodId, List<MismatchedCrewDetails> mismatchCrewListForSave, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SyncPayrollCrewDataBatch
        /// </summary>
        Task<string> SyncPayrollCrewDataBatch(SyncCrewDataRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SyncTransactionsToPayroll
        /// </summary>
        Task<bool> SyncTransactionsToPayroll(SyncTransactionsToPayrollRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/UnlockPayrollPeriods
        /// </summary>
        Task<List<EvraTo.DataServices.ShipSure.DAL.TypedViewClasses.UnlockPayPeriodsProjectionRow>> UnlockPayrollPeriods(List<Lookup> requestedPayIds, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/ValidateCrewSalaryPaymentModes
        /// </summary>
        Task<List<ValidateConfirmedPaymentModesResponse>> ValidateCrewSalaryPaymentModes(ClosePayrollPeriodsRequest closePayrollRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/ValidateExternalAdjustments
        /// </summary>
        Task<List<ExternalBulkAdjustmentTransactionDetails>> ValidateExternalAdjustments(ExternalBulkAdjustmentTransactionRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/ValidateImportedTimesheets
        /// </summary>
        Task<List<CrewTimesheetTrackerDetails>> ValidateImportedTimesheets(List<ValidateImportedTimesheetsRequest> timesheetsRequests, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/ValidatePayrollBulkAdjustments
        /// </summary>
        Task<List<BulkAdjustmentExcelDetails>> ValidatePayrollBulkAdjustments(ValidateCrewBulkAdjustmentRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/ValidatePayrollBulkAdjustmentsPaged_MV
        /// </summary>
        Task<PagedResponse<List<BulkAdjustmentExcelDetails>>> ValidatePayrollBulkAdjustmentsPaged_MV(ValidateCrewBulkAdjustmentRequest adjustmentRequest, PagedRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/ValidatePayrollPeriodForReset
        /// </summary>
        Task<UpdateResponse<List<PayrollPeriodResetCrewDetails>>> ValidatePayrollPeriodForReset(object payId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/ValidateZENNOZAMultiTypeBulkAdjustment
        /// </summary>
        Task<List<ValidateZENNOZAMultiTypeBulkAdjustmentResponse>> ValidateZENNOZAMultiTypeBulkAdjustment(ValidateBulkAdjustmentRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/ValidationForApproveCrewTimesheetTrackerDetails
        /// </summary>
        Task<List<CrewTimesheetTrackerDetails>> ValidationForApproveCrewTimesheetTrackerDetails(DateTime fromDate, DateTime todate, List<CrewTimesheetTrackerDetails> selectedCrew, CancellationToken cancellationToken);
    }
}
