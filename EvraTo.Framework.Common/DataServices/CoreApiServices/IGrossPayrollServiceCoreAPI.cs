using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;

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
        Task<bool> AddEditCrewAccumulators(object entityList, bool value, bool isFromCrewOffsignerScreen, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/AddEditCrewAccumulators_MV
        /// </summary>
        Task<bool> AddEditCrewAccumulators_MV(object entityList, bool value, bool isFromCrewOffsignerScreen, CancellationToken cancellationToken);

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
        /// GET api/v1/GrossPayrollAPI/CheckPreviousPayPeriodClosed
        /// </summary>
        Task<object> CheckPreviousPayPeriodClosed(object payIds, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/ClosePayrollPeriodsBatch
        /// </summary>
        Task<List<Lookup>> ClosePayrollPeriodsBatch(object closeRequest, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/ClosePayrollPeriodsBatch_MV
        /// </summary>
        Task<List<Lookup>> ClosePayrollPeriodsBatch_MV(object closeRequest, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/ContributionSave
        /// </summary>
        Task<UpdateResponse<bool>> ContributionSave(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/CreateFundRequestsProcess
        /// </summary>
        Task<object> CreateFundRequestsProcess(object fundRequests, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/CreateInvoiceFromCrewAllotments
        /// </summary>
        Task<object> CreateInvoiceFromCrewAllotments(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/DeleteCrewFromTimesheet
        /// </summary>
        Task<object> DeleteCrewFromTimesheet(List<string> timesheetIds, CancellationToken cancellationToken);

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
        Task<String> ExportCALNEVIOSeniorityRateFileTemplateBatch(object payId, CancellationToken cancellationToken);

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
        Task<string> ExportPayrollBulkAdjustmentTemplateBatch(string payId, object payScaleItemId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/ExportPayrollBulkAdjustmentTemplateBatch_MV
        /// </summary>
        Task<string> ExportPayrollBulkAdjustmentTemplateBatch_MV(string payId, object payScaleItemId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GenerateBankFileBatch
        /// </summary>
        Task<string> GenerateBankFileBatch(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GenerateGuernseyReport
        /// </summary>
        Task<string> GenerateGuernseyReport(string payId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GeneratePaySlip
        /// </summary>
        Task<List<string>> GeneratePaySlip(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GeneratePaySlip_MV
        /// </summary>
        Task<List<string>> GeneratePaySlip_MV(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GeneratePayrollAllotmentsExcelBatch
        /// </summary>
        Task<List<Lookup>> GeneratePayrollAllotmentsExcelBatch(object allotmentRequests, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GeneratePayrollExcelTemplateBatch
        /// </summary>
        Task<string> GeneratePayrollExcelTemplateBatch(object payrollExcelRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GeneratePayrollPortageExcelBatch
        /// </summary>
        Task<List<Lookup>> GeneratePayrollPortageExcelBatch(object payrollExcelRequest, bool sendToMaster, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GeneratePayrollPortageExcelBatch_MV
        /// </summary>
        Task<List<Lookup>> GeneratePayrollPortageExcelBatch_MV(object payrollExcelRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GeneratePayrollSummaryReport_MV
        /// </summary>
        Task<string> GeneratePayrollSummaryReport_MV(object payId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GeneratePayrollTransactionExcelByPayPeriodBatch
        /// </summary>
        Task<string> GeneratePayrollTransactionExcelByPayPeriodBatch(object payrollTransactionSummaryExportRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GeneratePayrollTransactionExcelByVesselBatch
        /// </summary>
        Task<string> GeneratePayrollTransactionExcelByVesselBatch(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GenerateReportMonthAnalysisBatch
        /// </summary>
        Task<object> GenerateReportMonthAnalysisBatch(object reportRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GenerateReportSummaryOfEarningsBatch
        /// </summary>
        Task<object> GenerateReportSummaryOfEarningsBatch(object reportRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GenerateTimesheetExcelTemplate
        /// </summary>
        Task<string> GenerateTimesheetExcelTemplate(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetAccumulatorHistoryForCrew
        /// </summary>
        Task<object> GetAccumulatorHistoryForCrew(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetAccumulatorHistoryForCrew_MV
        /// </summary>
        Task<object> GetAccumulatorHistoryForCrew_MV(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetActivityScheduleTemplate
        /// </summary>
        Task<List<Lookup>> GetActivityScheduleTemplate(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetAdjustmentPayscaleItems
        /// </summary>
        Task<List<Lookup>> GetAdjustmentPayscaleItems(object empty, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetAdjustmentsByClientId
        /// </summary>
        Task<object> GetAdjustmentsByClientId(string clientId, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetAllVesselsLookup
        /// </summary>
        Task<PagedResponse<List<VesselDetails>>> GetAllVesselsLookup(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetAllotmentDetailsForPayCenter
        /// </summary>
        Task<object> GetAllotmentDetailsForPayCenter(object corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetAllotmentDetailsForPost
        /// </summary>
        Task<object> GetAllotmentDetailsForPost(PagedRequest request, string payId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetAllowancePayScaleLookup
        /// </summary>
        Task<List<Lookup>> GetAllowancePayScaleLookup(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetAllowanceTemplateDetailsByAlhId
        /// </summary>
        Task<object> GetAllowanceTemplateDetailsByAlhId(string allowanceHeaderId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetAllowanceTemplateHeader
        /// </summary>
        Task<object> GetAllowanceTemplateHeader(string allowanceDescription, StatusFilter? fetchStatus, string allowanceHeaderIdForEdit, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetAvailableSigningCompaniesDetail
        /// </summary>
        Task<object> GetAvailableSigningCompaniesDetail(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetBackDateDetails
        /// </summary>
        Task<object> GetBackDateDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetBulkAdjustmentConfig
        /// </summary>
        Task<object> GetBulkAdjustmentConfig(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetChartDetailAccountList
        /// </summary>
        Task<object> GetChartDetailAccountList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetChartDetailAccountListPaged
        /// </summary>
        Task<object> GetChartDetailAccountListPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetClientAccumulatorMappingById
        /// </summary>
        Task<object> GetClientAccumulatorMappingById(object clientId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetClientContributionDetails
        /// </summary>
        Task<object> GetClientContributionDetails(string clientId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetClientSetUpDetail
        /// </summary>
        Task<List<Lookup>> GetClientSetUpDetail(string clientIdentifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetClientSetUpListPaged
        /// </summary>
        Task<object> GetClientSetUpListPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetClientVesselDetailsByClientId
        /// </summary>
        Task<object> GetClientVesselDetailsByClientId(string clientId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetContractualDetailsById
        /// </summary>
        Task<object> GetContractualDetailsById(string pPCId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetContributionPayscaleItems
        /// </summary>
        Task<object> GetContributionPayscaleItems(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetCostCenterDetailById
        /// </summary>
        Task<object> GetCostCenterDetailById(string cenId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetCostCenterHeaderDetails
        /// </summary>
        Task<object> GetCostCenterHeaderDetails(string cenId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetCostCenterNextSequenceNo
        /// </summary>
        Task<int> GetCostCenterNextSequenceNo(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCostCenterSideDetailsList
        /// </summary>
        Task<object> GetCostCenterSideDetailsList(object searchFilter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewAccumulatorDetails
        /// </summary>
        Task<object> GetCrewAccumulatorDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewAccumulatorDetails_MV
        /// </summary>
        Task<object> GetCrewAccumulatorDetails_MV(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetCrewAllotmentDetail
        /// </summary>
        Task<object> GetCrewAllotmentDetail(string ptaId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewAllotmentDetailList
        /// </summary>
        Task<object> GetCrewAllotmentDetailList(List<string> allotmentIds, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewAllotmentHeaderDetails
        /// </summary>
        Task<object> GetCrewAllotmentHeaderDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewAllowanceSummaryTrackingDetails
        /// </summary>
        Task<object> GetCrewAllowanceSummaryTrackingDetails(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewAllowanceTrackerEarningsDeductionDetails
        /// </summary>
        Task<object> GetCrewAllowanceTrackerEarningsDeductionDetails(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewAllowanceTrackerEarningsDeductionsPayscaleColumns
        /// </summary>
        Task<object> GetCrewAllowanceTrackerEarningsDeductionsPayscaleColumns(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewAllowanceTrackerPayscaleColumns
        /// </summary>
        Task<object> GetCrewAllowanceTrackerPayscaleColumns(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewAllowanceTrackerSummary
        /// </summary>
        Task<object> GetCrewAllowanceTrackerSummary(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewAllowanceTrackingDetails
        /// </summary>
        Task<object> GetCrewAllowanceTrackingDetails(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewAwaitingForReviewListPaged
        /// </summary>
        Task<object> GetCrewAwaitingForReviewListPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetCrewAwaitingForReviewList_MV
        /// </summary>
        Task<object> GetCrewAwaitingForReviewList_MV(object requestObject, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewBalanceSummaryDetails
        /// </summary>
        Task<object> GetCrewBalanceSummaryDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewBalanceSummaryDetails_MV
        /// </summary>
        Task<object> GetCrewBalanceSummaryDetails_MV(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewContractPayScaleDetails
        /// </summary>
        Task<object> GetCrewContractPayScaleDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetCrewEarningDetailList
        /// </summary>
        Task<object> GetCrewEarningDetailList(object requset, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetCrewForBulkAdjustment
        /// </summary>
        Task<object> GetCrewForBulkAdjustment(object requestParameter, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetCrewForEditOpeningBalance
        /// </summary>
        Task<object> GetCrewForEditOpeningBalance(object requestObject, string ppcId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetCrewForEditOpeningBalanceByCrewId_MV
        /// </summary>
        Task<object> GetCrewForEditOpeningBalanceByCrewId_MV(object requestObject, string ppcId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetCrewForEditOpeningBalance_MV
        /// </summary>
        Task<object> GetCrewForEditOpeningBalance_MV(object requestObject, string ppcId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetCrewForEditStaticInput
        /// </summary>
        Task<object> GetCrewForEditStaticInput(object requestObject, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetCrewForEditStaticInput_MV
        /// </summary>
        Task<object> GetCrewForEditStaticInput_MV(object requestObject, string ppcId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetCrewInitialBalanceByCrewIdList_MV
        /// </summary>
        Task<object> GetCrewInitialBalanceByCrewIdList_MV(object parameter, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetCrewInitialBalanceList
        /// </summary>
        Task<object> GetCrewInitialBalanceList(object parameter, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetCrewInitialBalanceList_MV
        /// </summary>
        Task<object> GetCrewInitialBalanceList_MV(object parameter, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetCrewInvalidAllotment
        /// </summary>
        Task<object> GetCrewInvalidAllotment(string payId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewLeaveSummaryPaged
        /// </summary>
        Task<object> GetCrewLeaveSummaryPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetCrewMissingContractList
        /// </summary>
        Task<object> GetCrewMissingContractList(string payId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewMultiServicePayrollDetail
        /// </summary>
        Task<object> GetCrewMultiServicePayrollDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewPayrollPeriodInputsDetails
        /// </summary>
        Task<object> GetCrewPayrollPeriodInputsDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewPayrollSummaryListPaged
        /// </summary>
        Task<object> GetCrewPayrollSummaryListPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewPayrollSummaryList_MV
        /// </summary>
        Task<object> GetCrewPayrollSummaryList_MV(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewPayrollSummaryList_NS
        /// </summary>
        Task<object> GetCrewPayrollSummaryList_NS(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetCrewTimesheetTrackerDetails
        /// </summary>
        Task<object> GetCrewTimesheetTrackerDetails(string ptkId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetCrewTransaction
        /// </summary>
        Task<object> GetCrewTransaction(object request, bool isopen, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetDetailsForPostToAccount
        /// </summary>
        Task<object> GetDetailsForPostToAccount(string payId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetDuplicateAllotmentsWhileImport
        /// </summary>
        Task<object> GetDuplicateAllotmentsWhileImport(object importAllotmentFile, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetDuplicteTransactionDetailsForImport_MV
        /// </summary>
        Task<object> GetDuplicteTransactionDetailsForImport_MV(object crewDetailList, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetDynamicTimesheetPayscale
        /// </summary>
        Task<object> GetDynamicTimesheetPayscale(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetEarningsAndContributionByWagescaleId
        /// </summary>
        Task<object> GetEarningsAndContributionByWagescaleId(object wagescaleId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetExportAllotmentValidationErrors
        /// </summary>
        Task<object> GetExportAllotmentValidationErrors(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetExtraCrewAuditLogById
        /// </summary>
        Task<object> GetExtraCrewAuditLogById(string pecId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetExtraCrewAuditLogById_MV
        /// </summary>
        Task<object> GetExtraCrewAuditLogById_MV(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetExtraCrewColumnHeaders
        /// </summary>
        Task<object> GetExtraCrewColumnHeaders(object payId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetExtraCrewForEditStaticInput_MV
        /// </summary>
        Task<object> GetExtraCrewForEditStaticInput_MV(object requestObject, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetExtraCrewInputsDetailsById
        /// </summary>
        Task<object> GetExtraCrewInputsDetailsById(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetExtraCrewInputsDetailsById_MV
        /// </summary>
        Task<object> GetExtraCrewInputsDetailsById_MV(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetExtraCrewPayrollSummaryList_MV
        /// </summary>
        Task<object> GetExtraCrewPayrollSummaryList_MV(object fetchExtraCrewSummaryRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetExtraCrewTransactionById
        /// </summary>
        Task<object> GetExtraCrewTransactionById(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetExtraCrewTransactionById_MV
        /// </summary>
        Task<object> GetExtraCrewTransactionById_MV(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetFrequency
        /// </summary>
        Task<List<Lookup>> GetFrequency(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetFundRequestStatuses
        /// </summary>
        Task<object> GetFundRequestStatuses(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetImportAllotmentValidationErrors
        /// </summary>
        Task<object> GetImportAllotmentValidationErrors(object importAllotmentFile, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetInvalidCrewContractDetails
        /// </summary>
        Task<object> GetInvalidCrewContractDetails(object items, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetInvalidCrewContractDetails_MV
        /// </summary>
        Task<object> GetInvalidCrewContractDetails_MV(object items, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetMappedSigningCompaniesDetail
        /// </summary>
        Task<object> GetMappedSigningCompaniesDetail(string cenId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetMappedVesselsByUserIdPaged
        /// </summary>
        Task<PagedResponse<List<Lookup>>> GetMappedVesselsByUserIdPaged(PagedRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetMismatchedCrewDetails
        /// </summary>
        Task<object> GetMismatchedCrewDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetMismatchedCrewDetails_MV
        /// </summary>
        Task<string> GetMismatchedCrewDetails_MV(string payPeriodId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetMismatchedCrewDetails_NS
        /// </summary>
        Task<string> GetMismatchedCrewDetails_NS(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetMovementTypes
        /// </summary>
        Task<List<Lookup>> GetMovementTypes(bool isActiveOnly, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetNonApprovedCrewDetails
        /// </summary>
        Task<object> GetNonApprovedCrewDetails(object payId, List<string> crewList, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetObAttributeType
        /// </summary>
        Task<List<Lookup>> GetObAttributeType(object transactionType, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetOffSignerCrewListPaged
        /// </summary>
        Task<object> GetOffSignerCrewListPaged(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetOnboardTransactionsList
        /// </summary>
        Task<object> GetOnboardTransactionsList(object selectedMenu, object selectedMonth, PayrollOBTransactionStatus? selectedTransactionStatus, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetOpenPayrollCrewEarningDeductionSummaryPaged
        /// </summary>
        Task<object> GetOpenPayrollCrewEarningDeductionSummaryPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetOpenPayrollCrewEarningDeductionSummary_MV
        /// </summary>
        Task<object> GetOpenPayrollCrewEarningDeductionSummary_MV(object requestObject, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetOpenPayrollExtraCrewEarningDeductionSummary_MV
        /// </summary>
        Task<object> GetOpenPayrollExtraCrewEarningDeductionSummary_MV(object fetchExtraCrewSummaryRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetOpenPayrollPeriod
        /// </summary>
        Task<object> GetOpenPayrollPeriod(string clientId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetOverallPayCenterAllotmentCount
        /// </summary>
        Task<object> GetOverallPayCenterAllotmentCount(object selectedMenu, DateTime selectedMonth, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetOverallPayCenterAllotmentDetails
        /// </summary>
        Task<object> GetOverallPayCenterAllotmentDetails(PagedRequest request, object payrollMenuHierarchyItem, object fromDate, string fundRequestStatus, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetOverallPayrollStatusVesselCount
        /// </summary>
        Task<object> GetOverallPayrollStatusVesselCount(object selectedMenu, DateTime seletedMonth, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetOverallShipManOfficeAllotmentCount
        /// </summary>
        Task<object> GetOverallShipManOfficeAllotmentCount(object selectedMenu, DateTime selectedMonth, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetOverallShipManOfficeAllotmentDetails
        /// </summary>
        Task<object> GetOverallShipManOfficeAllotmentDetails(PagedRequest request, object payrollMenuHierarchyItem, object fromDate, DashboardAllotmentStatusTracker allotmentStage, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetOverdueContractDetails
        /// </summary>
        Task<EvraTo.Framework.Common.Model.CustomQueueResponse> GetOverdueContractDetails(object payIdsRequestObject, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPRIncludeExcludeCrewList
        /// </summary>
        Task<object> GetPRIncludeExcludeCrewList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPRIncludeExcludeCrewList_MV
        /// </summary>
        Task<UpdateResponse<bool>> GetPRIncludeExcludeCrewList_MV(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPRIncludeExcludeCrewSummary
        /// </summary>
        Task<object> GetPRIncludeExcludeCrewSummary(object countRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPRIncludeExcludeCrewSummary_NS
        /// </summary>
        Task<object> GetPRIncludeExcludeCrewSummary_NS(object countRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPRIncludeExcludePpcIdList
        /// </summary>
        Task<object> GetPRIncludeExcludePpcIdList(string payId, bool? @default, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPRLIncludeExcludeCrewSummary_MV
        /// </summary>
        Task<object> GetPRLIncludeExcludeCrewSummary_MV(object payId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPRLPermanentlyExcludeCrewList
        /// </summary>
        Task<object> GetPRLPermanentlyExcludeCrewList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayNameForOffsignedCrewByContractId
        /// </summary>
        Task<object> GetPayNameForOffsignedCrewByContractId(string contractId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPayPeriodDetails
        /// </summary>
        Task<object> GetPayPeriodDetails(object request, CancellationToken cancellationToken);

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
        Task<List<Lookup>> GetPayScaleItemsBySearch(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayScalesForAccountMapping
        /// </summary>
        Task<object> GetPayScalesForAccountMapping(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPayrollAuditLogById
        /// </summary>
        Task<object> GetPayrollAuditLogById(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayrollBankTemplate
        /// </summary>
        Task<List<Lookup>> GetPayrollBankTemplate(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayrollBulkAdjustmentExcelConfiguration
        /// </summary>
        Task<object> GetPayrollBulkAdjustmentExcelConfiguration(string clientId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayrollBulkAdjustmentMVExcelConfiguration
        /// </summary>
        Task<object> GetPayrollBulkAdjustmentMVExcelConfiguration(string clientId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayrollBulkAdjustmentMVMultiTypeExcelConfiguration
        /// </summary>
        Task<object> GetPayrollBulkAdjustmentMVMultiTypeExcelConfiguration(string clientId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayrollBulkAdjustmentMultiTypeExcelConfiguration
        /// </summary>
        Task<object> GetPayrollBulkAdjustmentMultiTypeExcelConfiguration(string clientId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayrollCALNEVIOSeniorityRateExcelConfiguration
        /// </summary>
        Task<object> GetPayrollCALNEVIOSeniorityRateExcelConfiguration(string clientId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPayrollClientByUser
        /// </summary>
        Task<object> GetPayrollClientByUser(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPayrollClientHeaderDetail
        /// </summary>
        Task<object> GetPayrollClientHeaderDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayrollClientHeaderDetail_MV
        /// </summary>
        Task<object> GetPayrollClientHeaderDetail_MV(string clientId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayrollClientList
        /// </summary>
        Task<object> GetPayrollClientList(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPayrollClientPagedList
        /// </summary>
        Task<object> GetPayrollClientPagedList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPayrollClientVessels
        /// </summary>
        Task<object> GetPayrollClientVessels(object filter, PagedRequest pageRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPayrollColumnHeaders
        /// </summary>
        Task<object> GetPayrollColumnHeaders(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayrollConfigurableStatuses
        /// </summary>
        Task<List<Lookup>> GetPayrollConfigurableStatuses(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayrollCrewAllotmentSummary
        /// </summary>
        Task<object> GetPayrollCrewAllotmentSummary(string ppcId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPayrollCrewAllowanceDetailsByCrewId
        /// </summary>
        Task<object> GetPayrollCrewAllowanceDetailsByCrewId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayrollCrewContractDetails
        /// </summary>
        Task<object> GetPayrollCrewContractDetails(string contractId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPayrollCrewServiceById
        /// </summary>
        Task<object> GetPayrollCrewServiceById(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPayrollCrewTransactionById
        /// </summary>
        Task<object> GetPayrollCrewTransactionById(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPayrollCrewTransactionById_MV
        /// </summary>
        Task<object> GetPayrollCrewTransactionById_MV(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPayrollCrewTransactionByPayScaleId
        /// </summary>
        Task<object> GetPayrollCrewTransactionByPayScaleId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPayrollCrewValidationDetails
        /// </summary>
        Task<object> GetPayrollCrewValidationDetails(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayrollExcelConfiguration
        /// </summary>
        Task<object> GetPayrollExcelConfiguration(string clientId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayrollExportTemplateDetails
        /// </summary>
        Task<object> GetPayrollExportTemplateDetails(ExportTemplateTypes exportTemplateType, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPayrollMenuTree
        /// </summary>
        Task<object> GetPayrollMenuTree(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPayrollOnboardPendingTransactionPaged
        /// </summary>
        Task<object> GetPayrollOnboardPendingTransactionPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayrollPeriodHeader
        /// </summary>
        Task<List<int>> GetPayrollPeriodHeader(string clientId, object year, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayrollProcessHistory
        /// </summary>
        Task<object> GetPayrollProcessHistory(string payId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayrollStatusOffSignerCount
        /// </summary>
        Task<object> GetPayrollStatusOffSignerCount(object selectedMenu, DateTime selectedMonth, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPayrollSummaryPagedList
        /// </summary>
        Task<object> GetPayrollSummaryPagedList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayrollTracker
        /// </summary>
        Task<object> GetPayrollTracker(object payId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayrollTracker_MV
        /// </summary>
        Task<object> GetPayrollTracker_MV(object payId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayrollValidations
        /// </summary>
        Task<object> GetPayrollValidations(string cliId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayrollYearsById
        /// </summary>
        Task<List<int>> GetPayrollYearsById(string clientId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPayscaleAccountCodeMapping
        /// </summary>
        Task<object> GetPayscaleAccountCodeMapping(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayscaleAccountMapping
        /// </summary>
        Task<object> GetPayscaleAccountMapping(string clientId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayscaleAccountMappingByClientId
        /// </summary>
        Task<object> GetPayscaleAccountMappingByClientId(string clientId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPayscaleItemDetailById
        /// </summary>
        Task<object> GetPayscaleItemDetailById(string psnId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPendingAllotmentsPushToAPSHeader
        /// </summary>
        Task<object> GetPendingAllotmentsPushToAPSHeader(string clientId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPendingAllotmentsPushToAPSPaged
        /// </summary>
        Task<object> GetPendingAllotmentsPushToAPSPaged(object x, string clientId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPendingBankFileForNonAPS
        /// </summary>
        Task<object> GetPendingBankFileForNonAPS(object corePagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPendingCrewForSync
        /// </summary>
        Task<object> GetPendingCrewForSync(string vesselId, string payId, string serviceIds, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPermanentEmploymentCrewSummaryListPaged
        /// </summary>
        Task<object> GetPermanentEmploymentCrewSummaryListPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPermanentEmploymentPayrollListPaged
        /// </summary>
        Task<object> GetPermanentEmploymentPayrollListPaged(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPortageTemplate
        /// </summary>
        Task<List<Lookup>> GetPortageTemplate(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetPreviewPayslipDetailsPaged
        /// </summary>
        Task<object> GetPreviewPayslipDetailsPaged(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPreviewPayslipHeader
        /// </summary>
        Task<object> GetPreviewPayslipHeader(object payId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPrlAttributeDefinition
        /// </summary>
        Task<List<Lookup>> GetPrlAttributeDefinition(object payScaleItemAvailableAttributes, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPrlAttributeLookupTypeList
        /// </summary>
        Task<List<Lookup>> GetPrlAttributeLookupTypeList(object emailFeatureLookup, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetPrlClientDetailsByInhId
        /// </summary>
        Task<object> GetPrlClientDetailsByInhId(string invoiceHeaderId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetProcessedPayrollCrewSummaryList
        /// </summary>
        Task<object> GetProcessedPayrollCrewSummaryList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetScheduleActivitiesDetail
        /// </summary>
        Task<object> GetScheduleActivitiesDetail(object activityScheduleTemplateId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetServiceValidationErrorCount
        /// </summary>
        Task<object> GetServiceValidationErrorCount(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetServiceValidationErrors
        /// </summary>
        Task<object> GetServiceValidationErrors(object validationRequest, PagedRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetSummaryOfAccountsList
        /// </summary>
        Task<object> GetSummaryOfAccountsList(object requset, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetSummaryOfEarningsList
        /// </summary>
        Task<object> GetSummaryOfEarningsList(object requset, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetSupplierDetails
        /// </summary>
        Task<object> GetSupplierDetails(string coyId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetTimesheetApprovalPendingSummary
        /// </summary>
        Task<object> GetTimesheetApprovalPendingSummary(object searchRequst, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetTimesheetTrackerMissingCrew
        /// </summary>
        Task<object> GetTimesheetTrackerMissingCrew(object ptkId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetTimesheetTrackerVesselDetails
        /// </summary>
        Task<object> GetTimesheetTrackerVesselDetails(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/GetTimesheetTrackerVesselSummary
        /// </summary>
        Task<object> GetTimesheetTrackerVesselSummary(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetTravelPayLookupList
        /// </summary>
        Task<object> GetTravelPayLookupList(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetVesEarningDeductionSummary
        /// </summary>
        Task<object> GetVesEarningDeductionSummary(object payPeriodId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetVesselDetailForClientSetup
        /// </summary>
        Task<object> GetVesselDetailForClientSetup(object vesselManagementId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetVesselDetailsByClientId
        /// </summary>
        Task<object> GetVesselDetailsByClientId(object clientIdentifier, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetVesselMasterAndSignedDate
        /// </summary>
        Task<object> GetVesselMasterAndSignedDate(string payId, CancellationToken cancellationToken = default);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/GetVesselNamesByAllowanceId
        /// </summary>
        Task<List<Lookup>> GetVesselNamesByAllowanceId(object allowanceHeaderId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/ImportCALNEVIOSeniorityRateFileTemplateBatch
        /// </summary>
        Task<string> ImportCALNEVIOSeniorityRateFileTemplateBatch(object importFile, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/ImportCrewAllotmentDetailsBatch
        /// </summary>
        Task<string> ImportCrewAllotmentDetailsBatch(object importFile, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/ImportCrewPayrollDetailsBatch
        /// </summary>
        Task<string> ImportCrewPayrollDetailsBatch(object importFile, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/ImportExternalAdjustmentTransactionsBatch
        /// </summary>
        Task<string> ImportExternalAdjustmentTransactionsBatch(object queuingRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/ImportInitialPayrollBalanceBatch
        /// </summary>
        Task<string> ImportInitialPayrollBalanceBatch(object importBalanceFile, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/ImportPayrollBulkAdjustmentBatch
        /// </summary>
        Task<string> ImportPayrollBulkAdjustmentBatch(object importFile, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/ImportPayrollBulkAdjustmentBatch_MV
        /// </summary>
        Task<string> ImportPayrollBulkAdjustmentBatch_MV(object importFile, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/ImportPayrollBulkAdjustmentMultiTypeBatch
        /// </summary>
        Task<string> ImportPayrollBulkAdjustmentMultiTypeBatch(object importFile, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/ImportPayrollBulkAdjustmentMultiTypeBatch_MV
        /// </summary>
        Task<string> ImportPayrollBulkAdjustmentMultiTypeBatch_MV(object importFile, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/ImportTimesheetDetails
        /// </summary>
        Task<object> ImportTimesheetDetails(object listToImport, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/IncludeAndExcludeTimesheetCrewFromPayroll
        /// </summary>
        Task<bool> IncludeAndExcludeTimesheetCrewFromPayroll(object request, string payId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/OpenPayrollPeriod
        /// </summary>
        Task<object> OpenPayrollPeriod(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/OpenPayrollPeriod_MV
        /// </summary>
        Task<object> OpenPayrollPeriod_MV(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/PostToAccount
        /// </summary>
        Task<UpdateResponse<Lookup>> PostToAccount(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/PreviewBankFileBatch
        /// </summary>
        Task<List<string>> PreviewBankFileBatch(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/ProcessPayrollBatch
        /// </summary>
        Task<List<Lookup>> ProcessPayrollBatch(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/ProcessPayrollBatch_MV
        /// </summary>
        Task<List<Lookup>> ProcessPayrollBatch_MV(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/PushAllotmentToAPSBatch
        /// </summary>
        Task<string> PushAllotmentToAPSBatch(List<string> ptaIdsList, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/RemoveExtraCrewFromPayroll
        /// </summary>
        Task<object> RemoveExtraCrewFromPayroll(object ppcId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/RemoveExtraCrewFromPayroll_MV
        /// </summary>
        Task<object> RemoveExtraCrewFromPayroll_MV(string pecId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/RequestForRevisionOfCrewAllowances
        /// </summary>
        Task<bool> RequestForRevisionOfCrewAllowances(object requests, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/ResetCrewInPayrollBatch
        /// </summary>
        Task<string> ResetCrewInPayrollBatch(object payId, object crewList, List<string> excludeCrewPpcIdList, object resetPayPeriod, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/RollBackCrewByTranHeaderId
        /// </summary>
        Task<object> RollBackCrewByTranHeaderId(String offsignerPpcId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/RollBackCrewByTranHeaderIds_MV
        /// </summary>
        Task<object> RollBackCrewByTranHeaderIds_MV(List<string> offsignerPPCIds, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/RollbackTimesheet
        /// </summary>
        Task<object> RollbackTimesheet(object ptkId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SaveClientSetUpDetail
        /// </summary>
        Task<object> SaveClientSetUpDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SaveClientVesselDetail
        /// </summary>
        Task<UpdateResponse<bool>> SaveClientVesselDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SaveCrewAdjustments
        /// </summary>
        Task<object> SaveCrewAdjustments(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SaveCrewAdjustments_MV
        /// </summary>
        Task<object> SaveCrewAdjustments_MV(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SaveCrewAllotmentDetail
        /// </summary>
        Task<bool> SaveCrewAllotmentDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SaveCrewAllowanceTrackingDetails
        /// </summary>
        Task<object> SaveCrewAllowanceTrackingDetails(object crewdetails, AllowanceTrackerType selectedTab, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SaveCrewInitialBalanceAtCrewLevelList
        /// </summary>
        Task<bool> SaveCrewInitialBalanceAtCrewLevelList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SaveCrewInitialBalanceList
        /// </summary>
        Task<bool> SaveCrewInitialBalanceList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SaveCrewOpeningBalance
        /// </summary>
        Task<UpdateResponse<bool>> SaveCrewOpeningBalance(object crewList, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SaveCrewOpeningBalanceAtCrewLevel
        /// </summary>
        Task<UpdateResponse<bool>> SaveCrewOpeningBalanceAtCrewLevel(object crewList, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SaveCrewTimesheetTrackerDetails
        /// </summary>
        Task<object> SaveCrewTimesheetTrackerDetails(object list, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SaveExtraCrewAdjustments
        /// </summary>
        Task<object> SaveExtraCrewAdjustments(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SaveExtraCrewAdjustments_MV
        /// </summary>
        Task<object> SaveExtraCrewAdjustments_MV(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SaveExtraCrewInPayoll
        /// </summary>
        Task<object> SaveExtraCrewInPayoll(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SaveExtraCrewInPayoll_MV
        /// </summary>
        Task<object> SaveExtraCrewInPayoll_MV(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SaveExtraCrewInputs_MV
        /// </summary>
        Task<object> SaveExtraCrewInputs_MV(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SaveExtraCrewStaticInputs_MV
        /// </summary>
        Task<UpdateResponse<bool>> SaveExtraCrewStaticInputs_MV(object crewList, object clientIdentifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SavePRIncludeExcludeCrewList
        /// </summary>
        Task<UpdateResponse<bool>> SavePRIncludeExcludeCrewList(object includeExcludeCrewList, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SavePRLPermanentExcludeCrewList
        /// </summary>
        Task<UpdateResponse<bool>> SavePRLPermanentExcludeCrewList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SavePayAllowanceTemplateDetails
        /// </summary>
        Task<bool> SavePayAllowanceTemplateDetails(object allowanceDetail, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SavePayAllowanceTemplateHeader
        /// </summary>
        Task<object> SavePayAllowanceTemplateHeader(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SavePayCenterDetail
        /// </summary>
        Task<object> SavePayCenterDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SavePayrollStaticInputs
        /// </summary>
        Task<UpdateResponse<bool>> SavePayrollStaticInputs(object crewList, object clientIdentifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SavePayrollStaticInputs_MV
        /// </summary>
        Task<UpdateResponse<bool>> SavePayrollStaticInputs_MV(object crewList, object clientIdentifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SavePayscaleAccountMappingDetails
        /// </summary>
        Task<object> SavePayscaleAccountMappingDetails(object entityList, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SavePayscaleItemDetail
        /// </summary>
        Task<object> SavePayscaleItemDetail(object entity, bool value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/SaveSigningCompanyDetail
        /// </summary>
        Task<UpdateResponse<bool>> SaveSigningCompanyDetail(object companiesForSave, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/SaveTimesheetRequestForRevision
        /// </summary>
        Task<bool> SaveTimesheetRequestForRevision(object requests, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SaveTimesheetTrackerMissingCrew
        /// </summary>
        Task<bool> SaveTimesheetTrackerMissingCrew(object ptkId, object crewDetails, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SyncCrewDataToPayrollBatch_MV
        /// </summary>
        Task<string> SyncCrewDataToPayrollBatch_MV(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/SyncCrewDataToPayrollForMultiplePayPeriods
        /// </summary>
        Task<EvraTo.Framework.Common.Model.CustomQueueResponse> SyncCrewDataToPayrollForMultiplePayPeriods(object inputPayids, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/SyncInvalidAllotmentsForPayId
        /// </summary>
        Task<string> SyncInvalidAllotmentsForPayId(string payId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/SyncMismatchCrewToPayroll
        /// </summary>
        Task<string> SyncMismatchCrewToPayroll(string payPeriodId, object mismatchCrewListForSave, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/SyncMismatchCrewToPayroll_MV
        /// </summary>
        Task<string> SyncMismatchCrewToPayroll_MV(string payPeriodId, object mismatchCrewListForSave, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SyncPayrollCrewDataBatch
        /// </summary>
        Task<string> SyncPayrollCrewDataBatch(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/SyncTransactionsToPayroll
        /// </summary>
        Task<bool> SyncTransactionsToPayroll(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/UnlockPayrollPeriods
        /// </summary>
        Task<object> UnlockPayrollPeriods(List<Lookup> requestedPayIds, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/ValidateCrewSalaryPaymentModes
        /// </summary>
        Task<object> ValidateCrewSalaryPaymentModes(object closePayrollRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/ValidateExternalAdjustments
        /// </summary>
        Task<object> ValidateExternalAdjustments(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/ValidateImportedTimesheets
        /// </summary>
        Task<object> ValidateImportedTimesheets(object timesheetsRequests, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/ValidatePayrollBulkAdjustments
        /// </summary>
        Task<object> ValidatePayrollBulkAdjustments(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/ValidatePayrollBulkAdjustmentsPaged_MV
        /// </summary>
        Task<object> ValidatePayrollBulkAdjustmentsPaged_MV(object adjustmentRequest, PagedRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/ValidatePayrollPeriodForReset
        /// </summary>
        Task<object> ValidatePayrollPeriodForReset(object payId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/GrossPayrollAPI/ValidateZENNOZAMultiTypeBulkAdjustment
        /// </summary>
        Task<object> ValidateZENNOZAMultiTypeBulkAdjustment(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/GrossPayrollAPI/ValidationForApproveCrewTimesheetTrackerDetails
        /// </summary>
        Task<object> ValidationForApproveCrewTimesheetTrackerDetails(DateTime fromDate, DateTime todate, object selectedCrew, CancellationToken cancellationToken);
    }
}
