using System;
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the GrossPayrollAPI web API at the address in appSettings["GrossPayrollServiceCoreAPI"].
    /// </summary>
    public class GrossPayrollServiceCoreAPI : WebApiService, IGrossPayrollServiceCoreAPI
    {
        public GrossPayrollServiceCoreAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["GrossPayrollServiceCoreAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<bool> AddEditCrewAccumulators(object entityList, bool value, bool isFromCrewOffsignerScreen, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>(string.Format("api/v1/GrossPayrollAPI/AddEditCrewAccumulators?value={0}&isFromCrewOffsignerScreen={1}", QueryString.Value(value), QueryString.Value(isFromCrewOffsignerScreen)), entityList, cancellationToken);
        }

        public Task<bool> AddEditCrewAccumulators_MV(object entityList, bool value, bool isFromCrewOffsignerScreen, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>(string.Format("api/v1/GrossPayrollAPI/AddEditCrewAccumulators_MV?value={0}&isFromCrewOffsignerScreen={1}", QueryString.Value(value), QueryString.Value(isFromCrewOffsignerScreen)), entityList, cancellationToken);
        }

        public Task<bool> ApprovePeriodTransaction(List<string> requestedPayIds, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, List<string>>("api/v1/GrossPayrollAPI/ApprovePeriodTransaction", requestedPayIds, cancellationToken);
        }

        public Task<bool> ApprovedPayrollCrewFromValidationProcess(object value, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/GrossPayrollAPI/ApprovedPayrollCrewFromValidationProcess?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<bool> CheckCanSaveClientSetup(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/GrossPayrollAPI/CheckCanSaveClientSetup", entity, cancellationToken);
        }

        public Task<bool> CheckIfAllotmentFileImported(string fileIdentifier, string payrollPeriodId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/GrossPayrollAPI/CheckIfAllotmentFileImported?fileIdentifier={0}&payrollPeriodId={1}", cancellationToken, QueryString.Value(fileIdentifier), QueryString.Value(payrollPeriodId));
        }

        public Task<bool> CheckInitialBalancesNotSubmittedByMaster(string payId, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/GrossPayrollAPI/CheckInitialBalancesNotSubmittedByMaster?payId={0}", cancellationToken, QueryString.Value(payId));
        }

        public Task<object> CheckPreviousPayPeriodClosed(object payIds, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/CheckPreviousPayPeriodClosed?payIds={0}", cancellationToken, QueryString.Value(payIds));
        }

        public Task<List<Lookup>> ClosePayrollPeriodsBatch(object closeRequest, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, object>(string.Format("api/v1/GrossPayrollAPI/ClosePayrollPeriodsBatch?value={0}", QueryString.Value(value)), closeRequest, cancellationToken);
        }

        public Task<List<Lookup>> ClosePayrollPeriodsBatch_MV(object closeRequest, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, object>(string.Format("api/v1/GrossPayrollAPI/ClosePayrollPeriodsBatch_MV?value={0}", QueryString.Value(value)), closeRequest, cancellationToken);
        }

        public Task<UpdateResponse<bool>> ContributionSave(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/GrossPayrollAPI/ContributionSave", entity, cancellationToken);
        }

        public Task<object> CreateFundRequestsProcess(object fundRequests, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/CreateFundRequestsProcess?fundRequests={0}", cancellationToken, QueryString.Value(fundRequests));
        }

        public Task<object> CreateInvoiceFromCrewAllotments(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/CreateInvoiceFromCrewAllotments", request, cancellationToken);
        }

        public Task<object> DeleteCrewFromTimesheet(List<string> timesheetIds, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, List<string>>("api/v1/GrossPayrollAPI/DeleteCrewFromTimesheet", timesheetIds, cancellationToken);
        }

        public Task<bool> DeleteFundRequestDetail(List<string> ptaIdsList, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, List<string>>("api/v1/GrossPayrollAPI/DeleteFundRequestDetail", ptaIdsList, cancellationToken);
        }

        public Task<string> DownloadMultiplePayslipsInZip(List<string> payEttIds, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, List<string>>("api/v1/GrossPayrollAPI/DownloadMultiplePayslipsInZip", payEttIds, cancellationToken);
        }

        public Task<String> ExportCALNEVIOSeniorityRateFileTemplateBatch(object payId, CancellationToken cancellationToken)
        {
            return this.Get<String>("api/v1/GrossPayrollAPI/ExportCALNEVIOSeniorityRateFileTemplateBatch?payId={0}", cancellationToken, QueryString.Value(payId));
        }

        public Task<List<Lookup>> ExportInitialPayrollBalanceBatch(List<string> requestedPayids, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, List<string>>("api/v1/GrossPayrollAPI/ExportInitialPayrollBalanceBatch", requestedPayids, cancellationToken);
        }

        public Task<string> ExportPayrollBulkAdjustmentMultiTypeTemplateBatch(object payId, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/GrossPayrollAPI/ExportPayrollBulkAdjustmentMultiTypeTemplateBatch?payId={0}", cancellationToken, QueryString.Value(payId));
        }

        public Task<string> ExportPayrollBulkAdjustmentMultiTypeTemplateBatch_MV(object payId, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/GrossPayrollAPI/ExportPayrollBulkAdjustmentMultiTypeTemplateBatch_MV?payId={0}", cancellationToken, QueryString.Value(payId));
        }

        public Task<string> ExportPayrollBulkAdjustmentTemplateBatch(string payId, object payScaleItemId, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/GrossPayrollAPI/ExportPayrollBulkAdjustmentTemplateBatch?payId={0}&payScaleItemId={1}", cancellationToken, QueryString.Value(payId), QueryString.Value(payScaleItemId));
        }

        public Task<string> ExportPayrollBulkAdjustmentTemplateBatch_MV(string payId, object payScaleItemId, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/GrossPayrollAPI/ExportPayrollBulkAdjustmentTemplateBatch_MV?payId={0}&payScaleItemId={1}", cancellationToken, QueryString.Value(payId), QueryString.Value(payScaleItemId));
        }

        public Task<string> GenerateBankFileBatch(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/GrossPayrollAPI/GenerateBankFileBatch", request, cancellationToken);
        }

        public Task<string> GenerateGuernseyReport(string payId, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/GrossPayrollAPI/GenerateGuernseyReport?payId={0}", cancellationToken, QueryString.Value(payId));
        }

        public Task<List<string>> GeneratePaySlip(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<string>, object>("api/v1/GrossPayrollAPI/GeneratePaySlip", request, cancellationToken);
        }

        public Task<List<string>> GeneratePaySlip_MV(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<string>, object>("api/v1/GrossPayrollAPI/GeneratePaySlip_MV", request, cancellationToken);
        }

        public Task<List<Lookup>> GeneratePayrollAllotmentsExcelBatch(object allotmentRequests, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, object>("api/v1/GrossPayrollAPI/GeneratePayrollAllotmentsExcelBatch", allotmentRequests, cancellationToken);
        }

        public Task<string> GeneratePayrollExcelTemplateBatch(object payrollExcelRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/GrossPayrollAPI/GeneratePayrollExcelTemplateBatch", payrollExcelRequest, cancellationToken);
        }

        public Task<List<Lookup>> GeneratePayrollPortageExcelBatch(object payrollExcelRequest, bool sendToMaster, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, object>(string.Format("api/v1/GrossPayrollAPI/GeneratePayrollPortageExcelBatch?sendToMaster={0}", QueryString.Value(sendToMaster)), payrollExcelRequest, cancellationToken);
        }

        public Task<List<Lookup>> GeneratePayrollPortageExcelBatch_MV(object payrollExcelRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, object>("api/v1/GrossPayrollAPI/GeneratePayrollPortageExcelBatch_MV", payrollExcelRequest, cancellationToken);
        }

        public Task<string> GeneratePayrollSummaryReport_MV(object payId, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/GrossPayrollAPI/GeneratePayrollSummaryReport_MV?payId={0}", cancellationToken, QueryString.Value(payId));
        }

        public Task<string> GeneratePayrollTransactionExcelByPayPeriodBatch(object payrollTransactionSummaryExportRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/GrossPayrollAPI/GeneratePayrollTransactionExcelByPayPeriodBatch", payrollTransactionSummaryExportRequest, cancellationToken);
        }

        public Task<string> GeneratePayrollTransactionExcelByVesselBatch(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/GrossPayrollAPI/GeneratePayrollTransactionExcelByVesselBatch", request, cancellationToken);
        }

        public Task<object> GenerateReportMonthAnalysisBatch(object reportRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GenerateReportMonthAnalysisBatch", reportRequest, cancellationToken);
        }

        public Task<object> GenerateReportSummaryOfEarningsBatch(object reportRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GenerateReportSummaryOfEarningsBatch", reportRequest, cancellationToken);
        }

        public Task<string> GenerateTimesheetExcelTemplate(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/GrossPayrollAPI/GenerateTimesheetExcelTemplate", request, cancellationToken);
        }

        public Task<object> GetAccumulatorHistoryForCrew(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetAccumulatorHistoryForCrew", request, cancellationToken);
        }

        public Task<object> GetAccumulatorHistoryForCrew_MV(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetAccumulatorHistoryForCrew_MV", request, cancellationToken);
        }

        public Task<List<Lookup>> GetActivityScheduleTemplate(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/GrossPayrollAPI/GetActivityScheduleTemplate", cancellationToken);
        }

        public Task<List<Lookup>> GetAdjustmentPayscaleItems(object empty, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/GrossPayrollAPI/GetAdjustmentPayscaleItems?empty={0}", cancellationToken, QueryString.Value(empty));
        }

        public Task<object> GetAdjustmentsByClientId(string clientId, bool value, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetAdjustmentsByClientId?clientId={0}&value={1}", cancellationToken, QueryString.Value(clientId), QueryString.Value(value));
        }

        public Task<PagedResponse<List<VesselDetails>>> GetAllVesselsLookup(object searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<VesselDetails>>, object>("api/v1/GrossPayrollAPI/GetAllVesselsLookup", searchRequest, cancellationToken);
        }

        public Task<object> GetAllotmentDetailsForPayCenter(object corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetAllotmentDetailsForPayCenter", corePagedRequest, cancellationToken);
        }

        public Task<object> GetAllotmentDetailsForPost(PagedRequest request, string payId, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, PagedRequest>(string.Format("api/v1/GrossPayrollAPI/GetAllotmentDetailsForPost?payId={0}", QueryString.Value(payId)), request, cancellationToken);
        }

        public Task<List<Lookup>> GetAllowancePayScaleLookup(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/GrossPayrollAPI/GetAllowancePayScaleLookup", cancellationToken);
        }

        public Task<object> GetAllowanceTemplateDetailsByAlhId(string allowanceHeaderId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetAllowanceTemplateDetailsByAlhId?allowanceHeaderId={0}", cancellationToken, QueryString.Value(allowanceHeaderId));
        }

        public Task<object> GetAllowanceTemplateHeader(string allowanceDescription, StatusFilter? fetchStatus, string allowanceHeaderIdForEdit, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetAllowanceTemplateHeader?allowanceDescription={0}&fetchStatus={1}&allowanceHeaderIdForEdit={2}", cancellationToken, QueryString.Value(allowanceDescription), QueryString.Value(fetchStatus), QueryString.Value(allowanceHeaderIdForEdit));
        }

        public Task<object> GetAvailableSigningCompaniesDetail(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetAvailableSigningCompaniesDetail", cancellationToken);
        }

        public Task<object> GetBackDateDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetBackDateDetails", request, cancellationToken);
        }

        public Task<object> GetBulkAdjustmentConfig(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetBulkAdjustmentConfig", cancellationToken);
        }

        public Task<object> GetChartDetailAccountList(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetChartDetailAccountList", request, cancellationToken);
        }

        public Task<object> GetChartDetailAccountListPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetChartDetailAccountListPaged", request, cancellationToken);
        }

        public Task<object> GetClientAccumulatorMappingById(object clientId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetClientAccumulatorMappingById?clientId={0}", cancellationToken, QueryString.Value(clientId));
        }

        public Task<object> GetClientContributionDetails(string clientId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetClientContributionDetails?clientId={0}", cancellationToken, QueryString.Value(clientId));
        }

        public Task<List<Lookup>> GetClientSetUpDetail(string clientIdentifier, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/GrossPayrollAPI/GetClientSetUpDetail?clientIdentifier={0}", cancellationToken, QueryString.Value(clientIdentifier));
        }

        public Task<object> GetClientSetUpListPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetClientSetUpListPaged", request, cancellationToken);
        }

        public Task<object> GetClientVesselDetailsByClientId(string clientId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetClientVesselDetailsByClientId?clientId={0}", cancellationToken, QueryString.Value(clientId));
        }

        public Task<object> GetContractualDetailsById(string pPCId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetContractualDetailsById?pPCId={0}", cancellationToken, QueryString.Value(pPCId));
        }

        public Task<object> GetContributionPayscaleItems(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetContributionPayscaleItems", cancellationToken);
        }

        public Task<object> GetCostCenterDetailById(string cenId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetCostCenterDetailById?cenId={0}", cancellationToken, QueryString.Value(cenId));
        }

        public Task<object> GetCostCenterHeaderDetails(string cenId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetCostCenterHeaderDetails?cenId={0}", cancellationToken, QueryString.Value(cenId));
        }

        public Task<int> GetCostCenterNextSequenceNo(CancellationToken cancellationToken)
        {
            return this.Get<int>("api/v1/GrossPayrollAPI/GetCostCenterNextSequenceNo", cancellationToken);
        }

        public Task<object> GetCostCenterSideDetailsList(object searchFilter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetCostCenterSideDetailsList", searchFilter, cancellationToken);
        }

        public Task<object> GetCrewAccumulatorDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetCrewAccumulatorDetails", request, cancellationToken);
        }

        public Task<object> GetCrewAccumulatorDetails_MV(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetCrewAccumulatorDetails_MV", request, cancellationToken);
        }

        public Task<object> GetCrewAllotmentDetail(string ptaId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetCrewAllotmentDetail?ptaId={0}", cancellationToken, QueryString.Value(ptaId));
        }

        public Task<object> GetCrewAllotmentDetailList(List<string> allotmentIds, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, List<string>>("api/v1/GrossPayrollAPI/GetCrewAllotmentDetailList", allotmentIds, cancellationToken);
        }

        public Task<object> GetCrewAllotmentHeaderDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetCrewAllotmentHeaderDetails", request, cancellationToken);
        }

        public Task<object> GetCrewAllowanceSummaryTrackingDetails(object searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetCrewAllowanceSummaryTrackingDetails", searchRequest, cancellationToken);
        }

        public Task<object> GetCrewAllowanceTrackerEarningsDeductionDetails(object searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetCrewAllowanceTrackerEarningsDeductionDetails", searchRequest, cancellationToken);
        }

        public Task<object> GetCrewAllowanceTrackerEarningsDeductionsPayscaleColumns(object searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetCrewAllowanceTrackerEarningsDeductionsPayscaleColumns", searchRequest, cancellationToken);
        }

        public Task<object> GetCrewAllowanceTrackerPayscaleColumns(object searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetCrewAllowanceTrackerPayscaleColumns", searchRequest, cancellationToken);
        }

        public Task<object> GetCrewAllowanceTrackerSummary(object searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetCrewAllowanceTrackerSummary", searchRequest, cancellationToken);
        }

        public Task<object> GetCrewAllowanceTrackingDetails(object searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetCrewAllowanceTrackingDetails", searchRequest, cancellationToken);
        }

        public Task<object> GetCrewAwaitingForReviewListPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetCrewAwaitingForReviewListPaged", request, cancellationToken);
        }

        public Task<object> GetCrewAwaitingForReviewList_MV(object requestObject, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetCrewAwaitingForReviewList_MV?requestObject={0}", cancellationToken, QueryString.Value(requestObject));
        }

        public Task<object> GetCrewBalanceSummaryDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetCrewBalanceSummaryDetails", request, cancellationToken);
        }

        public Task<object> GetCrewBalanceSummaryDetails_MV(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetCrewBalanceSummaryDetails_MV", request, cancellationToken);
        }

        public Task<object> GetCrewContractPayScaleDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetCrewContractPayScaleDetails", request, cancellationToken);
        }

        public Task<object> GetCrewEarningDetailList(object requset, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetCrewEarningDetailList?requset={0}", cancellationToken, QueryString.Value(requset));
        }

        public Task<object> GetCrewForBulkAdjustment(object requestParameter, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetCrewForBulkAdjustment?requestParameter={0}", cancellationToken, QueryString.Value(requestParameter));
        }

        public Task<object> GetCrewForEditOpeningBalance(object requestObject, string ppcId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetCrewForEditOpeningBalance?requestObject={0}&ppcId={1}", cancellationToken, QueryString.Value(requestObject), QueryString.Value(ppcId));
        }

        public Task<object> GetCrewForEditOpeningBalanceByCrewId_MV(object requestObject, string ppcId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetCrewForEditOpeningBalanceByCrewId_MV?requestObject={0}&ppcId={1}", cancellationToken, QueryString.Value(requestObject), QueryString.Value(ppcId));
        }

        public Task<object> GetCrewForEditOpeningBalance_MV(object requestObject, string ppcId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetCrewForEditOpeningBalance_MV?requestObject={0}&ppcId={1}", cancellationToken, QueryString.Value(requestObject), QueryString.Value(ppcId));
        }

        public Task<object> GetCrewForEditStaticInput(object requestObject, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetCrewForEditStaticInput?requestObject={0}", cancellationToken, QueryString.Value(requestObject));
        }

        public Task<object> GetCrewForEditStaticInput_MV(object requestObject, string ppcId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetCrewForEditStaticInput_MV?requestObject={0}&ppcId={1}", cancellationToken, QueryString.Value(requestObject), QueryString.Value(ppcId));
        }

        public Task<object> GetCrewInitialBalanceByCrewIdList_MV(object parameter, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetCrewInitialBalanceByCrewIdList_MV?parameter={0}", cancellationToken, QueryString.Value(parameter));
        }

        public Task<object> GetCrewInitialBalanceList(object parameter, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetCrewInitialBalanceList?parameter={0}", cancellationToken, QueryString.Value(parameter));
        }

        public Task<object> GetCrewInitialBalanceList_MV(object parameter, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetCrewInitialBalanceList_MV?parameter={0}", cancellationToken, QueryString.Value(parameter));
        }

        public Task<object> GetCrewInvalidAllotment(string payId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetCrewInvalidAllotment?payId={0}", cancellationToken, QueryString.Value(payId));
        }

        public Task<object> GetCrewLeaveSummaryPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetCrewLeaveSummaryPaged", request, cancellationToken);
        }

        public Task<object> GetCrewMissingContractList(string payId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetCrewMissingContractList?payId={0}", cancellationToken, QueryString.Value(payId));
        }

        public Task<object> GetCrewMultiServicePayrollDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetCrewMultiServicePayrollDetail", request, cancellationToken);
        }

        public Task<object> GetCrewPayrollPeriodInputsDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetCrewPayrollPeriodInputsDetails", request, cancellationToken);
        }

        public Task<object> GetCrewPayrollSummaryListPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetCrewPayrollSummaryListPaged", request, cancellationToken);
        }

        public Task<object> GetCrewPayrollSummaryList_MV(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetCrewPayrollSummaryList_MV", request, cancellationToken);
        }

        public Task<object> GetCrewPayrollSummaryList_NS(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetCrewPayrollSummaryList_NS", request, cancellationToken);
        }

        public Task<object> GetCrewTimesheetTrackerDetails(string ptkId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetCrewTimesheetTrackerDetails?ptkId={0}", cancellationToken, QueryString.Value(ptkId));
        }

        public Task<object> GetCrewTransaction(object request, bool isopen, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/GrossPayrollAPI/GetCrewTransaction?isopen={0}", QueryString.Value(isopen)), request, cancellationToken);
        }

        public Task<object> GetDetailsForPostToAccount(string payId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetDetailsForPostToAccount?payId={0}", cancellationToken, QueryString.Value(payId));
        }

        public Task<object> GetDuplicateAllotmentsWhileImport(object importAllotmentFile, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetDuplicateAllotmentsWhileImport?importAllotmentFile={0}", cancellationToken, QueryString.Value(importAllotmentFile));
        }

        public Task<object> GetDuplicteTransactionDetailsForImport_MV(object crewDetailList, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetDuplicteTransactionDetailsForImport_MV", crewDetailList, cancellationToken);
        }

        public Task<object> GetDynamicTimesheetPayscale(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetDynamicTimesheetPayscale", request, cancellationToken);
        }

        public Task<object> GetEarningsAndContributionByWagescaleId(object wagescaleId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetEarningsAndContributionByWagescaleId?wagescaleId={0}", cancellationToken, QueryString.Value(wagescaleId));
        }

        public Task<object> GetExportAllotmentValidationErrors(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetExportAllotmentValidationErrors", request, cancellationToken);
        }

        public Task<object> GetExtraCrewAuditLogById(string pecId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetExtraCrewAuditLogById?pecId={0}", cancellationToken, QueryString.Value(pecId));
        }

        public Task<object> GetExtraCrewAuditLogById_MV(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetExtraCrewAuditLogById_MV", request, cancellationToken);
        }

        public Task<object> GetExtraCrewColumnHeaders(object payId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetExtraCrewColumnHeaders?payId={0}", cancellationToken, QueryString.Value(payId));
        }

        public Task<object> GetExtraCrewForEditStaticInput_MV(object requestObject, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetExtraCrewForEditStaticInput_MV?requestObject={0}", cancellationToken, QueryString.Value(requestObject));
        }

        public Task<object> GetExtraCrewInputsDetailsById(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetExtraCrewInputsDetailsById", request, cancellationToken);
        }

        public Task<object> GetExtraCrewInputsDetailsById_MV(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetExtraCrewInputsDetailsById_MV", request, cancellationToken);
        }

        public Task<object> GetExtraCrewPayrollSummaryList_MV(object fetchExtraCrewSummaryRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetExtraCrewPayrollSummaryList_MV", fetchExtraCrewSummaryRequest, cancellationToken);
        }

        public Task<object> GetExtraCrewTransactionById(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetExtraCrewTransactionById", request, cancellationToken);
        }

        public Task<object> GetExtraCrewTransactionById_MV(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetExtraCrewTransactionById_MV", request, cancellationToken);
        }

        public Task<List<Lookup>> GetFrequency(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/GrossPayrollAPI/GetFrequency", cancellationToken);
        }

        public Task<object> GetFundRequestStatuses(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetFundRequestStatuses", cancellationToken);
        }

        public Task<object> GetImportAllotmentValidationErrors(object importAllotmentFile, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetImportAllotmentValidationErrors?importAllotmentFile={0}", cancellationToken, QueryString.Value(importAllotmentFile));
        }

        public Task<object> GetInvalidCrewContractDetails(object items, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetInvalidCrewContractDetails", items, cancellationToken);
        }

        public Task<object> GetInvalidCrewContractDetails_MV(object items, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetInvalidCrewContractDetails_MV", items, cancellationToken);
        }

        public Task<object> GetMappedSigningCompaniesDetail(string cenId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetMappedSigningCompaniesDetail?cenId={0}", cancellationToken, QueryString.Value(cenId));
        }

        public Task<PagedResponse<List<Lookup>>> GetMappedVesselsByUserIdPaged(PagedRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<Lookup>>, PagedRequest>("api/v1/GrossPayrollAPI/GetMappedVesselsByUserIdPaged", request, cancellationToken);
        }

        public Task<object> GetMismatchedCrewDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetMismatchedCrewDetails", request, cancellationToken);
        }

        public Task<string> GetMismatchedCrewDetails_MV(string payPeriodId, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/GrossPayrollAPI/GetMismatchedCrewDetails_MV?payPeriodId={0}", cancellationToken, QueryString.Value(payPeriodId));
        }

        public Task<string> GetMismatchedCrewDetails_NS(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/GrossPayrollAPI/GetMismatchedCrewDetails_NS", request, cancellationToken);
        }

        public Task<List<Lookup>> GetMovementTypes(bool isActiveOnly, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/GrossPayrollAPI/GetMovementTypes?isActiveOnly={0}", cancellationToken, QueryString.Value(isActiveOnly));
        }

        public Task<object> GetNonApprovedCrewDetails(object payId, List<string> crewList, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, List<string>>(string.Format("api/v1/GrossPayrollAPI/GetNonApprovedCrewDetails?payId={0}", QueryString.Value(payId)), crewList, cancellationToken);
        }

        public Task<List<Lookup>> GetObAttributeType(object transactionType, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/GrossPayrollAPI/GetObAttributeType?transactionType={0}", cancellationToken, QueryString.Value(transactionType));
        }

        public Task<object> GetOffSignerCrewListPaged(object searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetOffSignerCrewListPaged", searchRequest, cancellationToken);
        }

        public Task<object> GetOnboardTransactionsList(object selectedMenu, object selectedMonth, PayrollOBTransactionStatus? selectedTransactionStatus, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetOnboardTransactionsList?selectedMenu={0}&selectedMonth={1}&selectedTransactionStatus={2}", cancellationToken, QueryString.Value(selectedMenu), QueryString.Value(selectedMonth), QueryString.Value(selectedTransactionStatus));
        }

        public Task<object> GetOpenPayrollCrewEarningDeductionSummaryPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetOpenPayrollCrewEarningDeductionSummaryPaged", request, cancellationToken);
        }

        public Task<object> GetOpenPayrollCrewEarningDeductionSummary_MV(object requestObject, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetOpenPayrollCrewEarningDeductionSummary_MV?requestObject={0}", cancellationToken, QueryString.Value(requestObject));
        }

        public Task<object> GetOpenPayrollExtraCrewEarningDeductionSummary_MV(object fetchExtraCrewSummaryRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetOpenPayrollExtraCrewEarningDeductionSummary_MV", fetchExtraCrewSummaryRequest, cancellationToken);
        }

        public Task<object> GetOpenPayrollPeriod(string clientId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetOpenPayrollPeriod?clientId={0}", cancellationToken, QueryString.Value(clientId));
        }

        public Task<object> GetOverallPayCenterAllotmentCount(object selectedMenu, DateTime selectedMonth, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetOverallPayCenterAllotmentCount?selectedMenu={0}&selectedMonth={1}", cancellationToken, QueryString.Value(selectedMenu), QueryString.Value(selectedMonth));
        }

        public Task<object> GetOverallPayCenterAllotmentDetails(PagedRequest request, object payrollMenuHierarchyItem, object fromDate, string fundRequestStatus, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/GrossPayrollAPI/GetOverallPayCenterAllotmentDetails?fromDate={0}&fundRequestStatus={1}", QueryString.Value(fromDate), QueryString.Value(fundRequestStatus)), new { request, payrollMenuHierarchyItem }, cancellationToken);
        }

        public Task<object> GetOverallPayrollStatusVesselCount(object selectedMenu, DateTime seletedMonth, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetOverallPayrollStatusVesselCount?selectedMenu={0}&seletedMonth={1}", cancellationToken, QueryString.Value(selectedMenu), QueryString.Value(seletedMonth));
        }

        public Task<object> GetOverallShipManOfficeAllotmentCount(object selectedMenu, DateTime selectedMonth, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetOverallShipManOfficeAllotmentCount?selectedMenu={0}&selectedMonth={1}", cancellationToken, QueryString.Value(selectedMenu), QueryString.Value(selectedMonth));
        }

        public Task<object> GetOverallShipManOfficeAllotmentDetails(PagedRequest request, object payrollMenuHierarchyItem, object fromDate, DashboardAllotmentStatusTracker allotmentStage, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/GrossPayrollAPI/GetOverallShipManOfficeAllotmentDetails?fromDate={0}&allotmentStage={1}", QueryString.Value(fromDate), QueryString.Value(allotmentStage)), new { request, payrollMenuHierarchyItem }, cancellationToken);
        }

        public Task<CustomQueueResponse> GetOverdueContractDetails(object payIdsRequestObject, CancellationToken cancellationToken)
        {
            return this.Get<CustomQueueResponse>("api/v1/GrossPayrollAPI/GetOverdueContractDetails?payIdsRequestObject={0}", cancellationToken, QueryString.Value(payIdsRequestObject));
        }

        public Task<object> GetPRIncludeExcludeCrewList(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetPRIncludeExcludeCrewList", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> GetPRIncludeExcludeCrewList_MV(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/GrossPayrollAPI/GetPRIncludeExcludeCrewList_MV", request, cancellationToken);
        }

        public Task<object> GetPRIncludeExcludeCrewSummary(object countRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetPRIncludeExcludeCrewSummary", countRequest, cancellationToken);
        }

        public Task<object> GetPRIncludeExcludeCrewSummary_NS(object countRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetPRIncludeExcludeCrewSummary_NS", countRequest, cancellationToken);
        }

        public Task<object> GetPRIncludeExcludePpcIdList(string payId, bool? @default, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetPRIncludeExcludePpcIdList?payId={0}&default={1}", cancellationToken, QueryString.Value(payId), QueryString.Value(@default));
        }

        public Task<object> GetPRLIncludeExcludeCrewSummary_MV(object payId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetPRLIncludeExcludeCrewSummary_MV?payId={0}", cancellationToken, QueryString.Value(payId));
        }

        public Task<object> GetPRLPermanentlyExcludeCrewList(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetPRLPermanentlyExcludeCrewList", request, cancellationToken);
        }

        public Task<object> GetPayNameForOffsignedCrewByContractId(string contractId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetPayNameForOffsignedCrewByContractId?contractId={0}", cancellationToken, QueryString.Value(contractId));
        }

        public Task<object> GetPayPeriodDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetPayPeriodDetails", request, cancellationToken);
        }

        public Task<List<string>> GetPayScaleFormulaItems(CancellationToken cancellationToken)
        {
            return this.Get<List<string>>("api/v1/GrossPayrollAPI/GetPayScaleFormulaItems", cancellationToken);
        }

        public Task<List<Lookup>> GetPayScaleItems(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/GrossPayrollAPI/GetPayScaleItems", cancellationToken);
        }

        public Task<List<Lookup>> GetPayScaleItemsBySearch(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, object>("api/v1/GrossPayrollAPI/GetPayScaleItemsBySearch", request, cancellationToken);
        }

        public Task<object> GetPayScalesForAccountMapping(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetPayScalesForAccountMapping", cancellationToken);
        }

        public Task<object> GetPayrollAuditLogById(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetPayrollAuditLogById", request, cancellationToken);
        }

        public Task<List<Lookup>> GetPayrollBankTemplate(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/GrossPayrollAPI/GetPayrollBankTemplate", cancellationToken);
        }

        public Task<object> GetPayrollBulkAdjustmentExcelConfiguration(string clientId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetPayrollBulkAdjustmentExcelConfiguration?clientId={0}", cancellationToken, QueryString.Value(clientId));
        }

        public Task<object> GetPayrollBulkAdjustmentMVExcelConfiguration(string clientId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetPayrollBulkAdjustmentMVExcelConfiguration?clientId={0}", cancellationToken, QueryString.Value(clientId));
        }

        public Task<object> GetPayrollBulkAdjustmentMVMultiTypeExcelConfiguration(string clientId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetPayrollBulkAdjustmentMVMultiTypeExcelConfiguration?clientId={0}", cancellationToken, QueryString.Value(clientId));
        }

        public Task<object> GetPayrollBulkAdjustmentMultiTypeExcelConfiguration(string clientId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetPayrollBulkAdjustmentMultiTypeExcelConfiguration?clientId={0}", cancellationToken, QueryString.Value(clientId));
        }

        public Task<object> GetPayrollCALNEVIOSeniorityRateExcelConfiguration(string clientId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetPayrollCALNEVIOSeniorityRateExcelConfiguration?clientId={0}", cancellationToken, QueryString.Value(clientId));
        }

        public Task<object> GetPayrollClientByUser(object searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetPayrollClientByUser", searchRequest, cancellationToken);
        }

        public Task<object> GetPayrollClientHeaderDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetPayrollClientHeaderDetail", request, cancellationToken);
        }

        public Task<object> GetPayrollClientHeaderDetail_MV(string clientId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetPayrollClientHeaderDetail_MV?clientId={0}", cancellationToken, QueryString.Value(clientId));
        }

        public Task<object> GetPayrollClientList(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetPayrollClientList", cancellationToken);
        }

        public Task<object> GetPayrollClientPagedList(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetPayrollClientPagedList", request, cancellationToken);
        }

        public Task<object> GetPayrollClientVessels(object filter, PagedRequest pageRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetPayrollClientVessels", new { filter, pageRequest }, cancellationToken);
        }

        public Task<object> GetPayrollColumnHeaders(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetPayrollColumnHeaders", request, cancellationToken);
        }

        public Task<List<Lookup>> GetPayrollConfigurableStatuses(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/GrossPayrollAPI/GetPayrollConfigurableStatuses", cancellationToken);
        }

        public Task<object> GetPayrollCrewAllotmentSummary(string ppcId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetPayrollCrewAllotmentSummary?ppcId={0}", cancellationToken, QueryString.Value(ppcId));
        }

        public Task<object> GetPayrollCrewAllowanceDetailsByCrewId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetPayrollCrewAllowanceDetailsByCrewId", request, cancellationToken);
        }

        public Task<object> GetPayrollCrewContractDetails(string contractId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetPayrollCrewContractDetails?contractId={0}", cancellationToken, QueryString.Value(contractId));
        }

        public Task<object> GetPayrollCrewServiceById(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetPayrollCrewServiceById", request, cancellationToken);
        }

        public Task<object> GetPayrollCrewTransactionById(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetPayrollCrewTransactionById", request, cancellationToken);
        }

        public Task<object> GetPayrollCrewTransactionById_MV(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetPayrollCrewTransactionById_MV", request, cancellationToken);
        }

        public Task<object> GetPayrollCrewTransactionByPayScaleId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetPayrollCrewTransactionByPayScaleId", request, cancellationToken);
        }

        public Task<object> GetPayrollCrewValidationDetails(object searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetPayrollCrewValidationDetails", searchRequest, cancellationToken);
        }

        public Task<object> GetPayrollExcelConfiguration(string clientId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetPayrollExcelConfiguration?clientId={0}", cancellationToken, QueryString.Value(clientId));
        }

        public Task<object> GetPayrollExportTemplateDetails(ExportTemplateTypes exportTemplateType, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetPayrollExportTemplateDetails?exportTemplateType={0}", cancellationToken, QueryString.Value(exportTemplateType));
        }

        public Task<object> GetPayrollMenuTree(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetPayrollMenuTree", entity, cancellationToken);
        }

        public Task<object> GetPayrollOnboardPendingTransactionPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetPayrollOnboardPendingTransactionPaged", request, cancellationToken);
        }

        public Task<List<int>> GetPayrollPeriodHeader(string clientId, object year, CancellationToken cancellationToken)
        {
            return this.Get<List<int>>("api/v1/GrossPayrollAPI/GetPayrollPeriodHeader?clientId={0}&year={1}", cancellationToken, QueryString.Value(clientId), QueryString.Value(year));
        }

        public Task<object> GetPayrollProcessHistory(string payId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetPayrollProcessHistory?payId={0}", cancellationToken, QueryString.Value(payId));
        }

        public Task<object> GetPayrollStatusOffSignerCount(object selectedMenu, DateTime selectedMonth, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetPayrollStatusOffSignerCount?selectedMenu={0}&selectedMonth={1}", cancellationToken, QueryString.Value(selectedMenu), QueryString.Value(selectedMonth));
        }

        public Task<object> GetPayrollSummaryPagedList(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetPayrollSummaryPagedList", request, cancellationToken);
        }

        public Task<object> GetPayrollTracker(object payId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetPayrollTracker?payId={0}", cancellationToken, QueryString.Value(payId));
        }

        public Task<object> GetPayrollTracker_MV(object payId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetPayrollTracker_MV?payId={0}", cancellationToken, QueryString.Value(payId));
        }

        public Task<object> GetPayrollValidations(string cliId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetPayrollValidations?cliId={0}", cancellationToken, QueryString.Value(cliId));
        }

        public Task<List<int>> GetPayrollYearsById(string clientId, CancellationToken cancellationToken)
        {
            return this.Get<List<int>>("api/v1/GrossPayrollAPI/GetPayrollYearsById?clientId={0}", cancellationToken, QueryString.Value(clientId));
        }

        public Task<object> GetPayscaleAccountCodeMapping(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetPayscaleAccountCodeMapping", request, cancellationToken);
        }

        public Task<object> GetPayscaleAccountMapping(string clientId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetPayscaleAccountMapping?clientId={0}", cancellationToken, QueryString.Value(clientId));
        }

        public Task<object> GetPayscaleAccountMappingByClientId(string clientId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetPayscaleAccountMappingByClientId?clientId={0}", cancellationToken, QueryString.Value(clientId));
        }

        public Task<object> GetPayscaleItemDetailById(string psnId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetPayscaleItemDetailById?psnId={0}", cancellationToken, QueryString.Value(psnId));
        }

        public Task<object> GetPendingAllotmentsPushToAPSHeader(string clientId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetPendingAllotmentsPushToAPSHeader?clientId={0}", cancellationToken, QueryString.Value(clientId));
        }

        public Task<object> GetPendingAllotmentsPushToAPSPaged(object x, string clientId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetPendingAllotmentsPushToAPSPaged?x={0}&clientId={1}", cancellationToken, QueryString.Value(x), QueryString.Value(clientId));
        }

        public Task<object> GetPendingBankFileForNonAPS(object corePagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetPendingBankFileForNonAPS", corePagedRequest, cancellationToken);
        }

        public Task<object> GetPendingCrewForSync(string vesselId, string payId, string serviceIds, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetPendingCrewForSync?vesselId={0}&payId={1}&serviceIds={2}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(payId), QueryString.Value(serviceIds));
        }

        public Task<object> GetPermanentEmploymentCrewSummaryListPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetPermanentEmploymentCrewSummaryListPaged", request, cancellationToken);
        }

        public Task<object> GetPermanentEmploymentPayrollListPaged(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetPermanentEmploymentPayrollListPaged", request, cancellationToken);
        }

        public Task<List<Lookup>> GetPortageTemplate(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/GrossPayrollAPI/GetPortageTemplate", cancellationToken);
        }

        public Task<object> GetPreviewPayslipDetailsPaged(object pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetPreviewPayslipDetailsPaged", pagedRequest, cancellationToken);
        }

        public Task<object> GetPreviewPayslipHeader(object payId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetPreviewPayslipHeader?payId={0}", cancellationToken, QueryString.Value(payId));
        }

        public Task<List<Lookup>> GetPrlAttributeDefinition(object payScaleItemAvailableAttributes, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/GrossPayrollAPI/GetPrlAttributeDefinition?payScaleItemAvailableAttributes={0}", cancellationToken, QueryString.Value(payScaleItemAvailableAttributes));
        }

        public Task<List<Lookup>> GetPrlAttributeLookupTypeList(object emailFeatureLookup, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/GrossPayrollAPI/GetPrlAttributeLookupTypeList?emailFeatureLookup={0}", cancellationToken, QueryString.Value(emailFeatureLookup));
        }

        public Task<object> GetPrlClientDetailsByInhId(string invoiceHeaderId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetPrlClientDetailsByInhId?invoiceHeaderId={0}", cancellationToken, QueryString.Value(invoiceHeaderId));
        }

        public Task<object> GetProcessedPayrollCrewSummaryList(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetProcessedPayrollCrewSummaryList", request, cancellationToken);
        }

        public Task<object> GetScheduleActivitiesDetail(object activityScheduleTemplateId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetScheduleActivitiesDetail?activityScheduleTemplateId={0}", cancellationToken, QueryString.Value(activityScheduleTemplateId));
        }

        public Task<object> GetServiceValidationErrorCount(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetServiceValidationErrorCount", request, cancellationToken);
        }

        public Task<object> GetServiceValidationErrors(object validationRequest, PagedRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetServiceValidationErrors", new { validationRequest, request }, cancellationToken);
        }

        public Task<object> GetSummaryOfAccountsList(object requset, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetSummaryOfAccountsList?requset={0}", cancellationToken, QueryString.Value(requset));
        }

        public Task<object> GetSummaryOfEarningsList(object requset, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetSummaryOfEarningsList?requset={0}", cancellationToken, QueryString.Value(requset));
        }

        public Task<object> GetSupplierDetails(string coyId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetSupplierDetails?coyId={0}", cancellationToken, QueryString.Value(coyId));
        }

        public Task<object> GetTimesheetApprovalPendingSummary(object searchRequst, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetTimesheetApprovalPendingSummary?searchRequst={0}", cancellationToken, QueryString.Value(searchRequst));
        }

        public Task<object> GetTimesheetTrackerMissingCrew(object ptkId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetTimesheetTrackerMissingCrew?ptkId={0}", cancellationToken, QueryString.Value(ptkId));
        }

        public Task<object> GetTimesheetTrackerVesselDetails(object searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetTimesheetTrackerVesselDetails", searchRequest, cancellationToken);
        }

        public Task<object> GetTimesheetTrackerVesselSummary(object searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/GetTimesheetTrackerVesselSummary", searchRequest, cancellationToken);
        }

        public Task<object> GetTravelPayLookupList(CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetTravelPayLookupList", cancellationToken);
        }

        public Task<object> GetVesEarningDeductionSummary(object payPeriodId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetVesEarningDeductionSummary?payPeriodId={0}", cancellationToken, QueryString.Value(payPeriodId));
        }

        public Task<object> GetVesselDetailForClientSetup(object vesselManagementId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetVesselDetailForClientSetup?vesselManagementId={0}", cancellationToken, QueryString.Value(vesselManagementId));
        }

        public Task<object> GetVesselDetailsByClientId(object clientIdentifier, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetVesselDetailsByClientId?clientIdentifier={0}", cancellationToken, QueryString.Value(clientIdentifier));
        }

        public Task<object> GetVesselMasterAndSignedDate(string payId, CancellationToken cancellationToken = default)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/GetVesselMasterAndSignedDate?payId={0}", cancellationToken, QueryString.Value(payId));
        }

        public Task<List<Lookup>> GetVesselNamesByAllowanceId(object allowanceHeaderId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/GrossPayrollAPI/GetVesselNamesByAllowanceId?allowanceHeaderId={0}", cancellationToken, QueryString.Value(allowanceHeaderId));
        }

        public Task<string> ImportCALNEVIOSeniorityRateFileTemplateBatch(object importFile, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/GrossPayrollAPI/ImportCALNEVIOSeniorityRateFileTemplateBatch?importFile={0}", cancellationToken, QueryString.Value(importFile));
        }

        public Task<string> ImportCrewAllotmentDetailsBatch(object importFile, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/GrossPayrollAPI/ImportCrewAllotmentDetailsBatch?importFile={0}", cancellationToken, QueryString.Value(importFile));
        }

        public Task<string> ImportCrewPayrollDetailsBatch(object importFile, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/GrossPayrollAPI/ImportCrewPayrollDetailsBatch?importFile={0}", cancellationToken, QueryString.Value(importFile));
        }

        public Task<string> ImportExternalAdjustmentTransactionsBatch(object queuingRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/GrossPayrollAPI/ImportExternalAdjustmentTransactionsBatch", queuingRequest, cancellationToken);
        }

        public Task<string> ImportInitialPayrollBalanceBatch(object importBalanceFile, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/GrossPayrollAPI/ImportInitialPayrollBalanceBatch?importBalanceFile={0}", cancellationToken, QueryString.Value(importBalanceFile));
        }

        public Task<string> ImportPayrollBulkAdjustmentBatch(object importFile, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/GrossPayrollAPI/ImportPayrollBulkAdjustmentBatch?importFile={0}", cancellationToken, QueryString.Value(importFile));
        }

        public Task<string> ImportPayrollBulkAdjustmentBatch_MV(object importFile, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/GrossPayrollAPI/ImportPayrollBulkAdjustmentBatch_MV?importFile={0}", cancellationToken, QueryString.Value(importFile));
        }

        public Task<string> ImportPayrollBulkAdjustmentMultiTypeBatch(object importFile, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/GrossPayrollAPI/ImportPayrollBulkAdjustmentMultiTypeBatch?importFile={0}", cancellationToken, QueryString.Value(importFile));
        }

        public Task<string> ImportPayrollBulkAdjustmentMultiTypeBatch_MV(object importFile, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/GrossPayrollAPI/ImportPayrollBulkAdjustmentMultiTypeBatch_MV?importFile={0}", cancellationToken, QueryString.Value(importFile));
        }

        public Task<object> ImportTimesheetDetails(object listToImport, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/ImportTimesheetDetails?listToImport={0}", cancellationToken, QueryString.Value(listToImport));
        }

        public Task<bool> IncludeAndExcludeTimesheetCrewFromPayroll(object request, string payId, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>(string.Format("api/v1/GrossPayrollAPI/IncludeAndExcludeTimesheetCrewFromPayroll?payId={0}", QueryString.Value(payId)), request, cancellationToken);
        }

        public Task<object> OpenPayrollPeriod(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/OpenPayrollPeriod", entity, cancellationToken);
        }

        public Task<object> OpenPayrollPeriod_MV(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/OpenPayrollPeriod_MV", entity, cancellationToken);
        }

        public Task<UpdateResponse<Lookup>> PostToAccount(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<Lookup>, object>("api/v1/GrossPayrollAPI/PostToAccount", request, cancellationToken);
        }

        public Task<List<string>> PreviewBankFileBatch(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<string>, object>("api/v1/GrossPayrollAPI/PreviewBankFileBatch", request, cancellationToken);
        }

        public Task<List<Lookup>> ProcessPayrollBatch(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, object>("api/v1/GrossPayrollAPI/ProcessPayrollBatch", request, cancellationToken);
        }

        public Task<List<Lookup>> ProcessPayrollBatch_MV(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, object>("api/v1/GrossPayrollAPI/ProcessPayrollBatch_MV", request, cancellationToken);
        }

        public Task<string> PushAllotmentToAPSBatch(List<string> ptaIdsList, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, List<string>>("api/v1/GrossPayrollAPI/PushAllotmentToAPSBatch", ptaIdsList, cancellationToken);
        }

        public Task<object> RemoveExtraCrewFromPayroll(object ppcId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/RemoveExtraCrewFromPayroll?ppcId={0}", cancellationToken, QueryString.Value(ppcId));
        }

        public Task<object> RemoveExtraCrewFromPayroll_MV(string pecId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/RemoveExtraCrewFromPayroll_MV?pecId={0}", cancellationToken, QueryString.Value(pecId));
        }

        public Task<bool> RequestForRevisionOfCrewAllowances(object requests, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/GrossPayrollAPI/RequestForRevisionOfCrewAllowances?requests={0}", cancellationToken, QueryString.Value(requests));
        }

        public Task<string> ResetCrewInPayrollBatch(object payId, object crewList, List<string> excludeCrewPpcIdList, object resetPayPeriod, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>(string.Format("api/v1/GrossPayrollAPI/ResetCrewInPayrollBatch?payId={0}&resetPayPeriod={1}", QueryString.Value(payId), QueryString.Value(resetPayPeriod)), new { crewList, excludeCrewPpcIdList }, cancellationToken);
        }

        public Task<object> RollBackCrewByTranHeaderId(String offsignerPpcId, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, String>("api/v1/GrossPayrollAPI/RollBackCrewByTranHeaderId", offsignerPpcId, cancellationToken);
        }

        public Task<object> RollBackCrewByTranHeaderIds_MV(List<string> offsignerPPCIds, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, List<string>>("api/v1/GrossPayrollAPI/RollBackCrewByTranHeaderIds_MV", offsignerPPCIds, cancellationToken);
        }

        public Task<object> RollbackTimesheet(object ptkId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/RollbackTimesheet?ptkId={0}", cancellationToken, QueryString.Value(ptkId));
        }

        public Task<object> SaveClientSetUpDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/GrossPayrollAPI/SaveClientSetUpDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveClientVesselDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/GrossPayrollAPI/SaveClientVesselDetail", request, cancellationToken);
        }

        public Task<object> SaveCrewAdjustments(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/SaveCrewAdjustments", request, cancellationToken);
        }

        public Task<object> SaveCrewAdjustments_MV(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/SaveCrewAdjustments_MV", request, cancellationToken);
        }

        public Task<bool> SaveCrewAllotmentDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/GrossPayrollAPI/SaveCrewAllotmentDetail", request, cancellationToken);
        }

        public Task<object> SaveCrewAllowanceTrackingDetails(object crewdetails, AllowanceTrackerType selectedTab, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/GrossPayrollAPI/SaveCrewAllowanceTrackingDetails?selectedTab={0}", QueryString.Value(selectedTab)), crewdetails, cancellationToken);
        }

        public Task<bool> SaveCrewInitialBalanceAtCrewLevelList(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/GrossPayrollAPI/SaveCrewInitialBalanceAtCrewLevelList", request, cancellationToken);
        }

        public Task<bool> SaveCrewInitialBalanceList(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/GrossPayrollAPI/SaveCrewInitialBalanceList", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveCrewOpeningBalance(object crewList, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/GrossPayrollAPI/SaveCrewOpeningBalance", crewList, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveCrewOpeningBalanceAtCrewLevel(object crewList, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/GrossPayrollAPI/SaveCrewOpeningBalanceAtCrewLevel", crewList, cancellationToken);
        }

        public Task<object> SaveCrewTimesheetTrackerDetails(object list, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/SaveCrewTimesheetTrackerDetails", list, cancellationToken);
        }

        public Task<object> SaveExtraCrewAdjustments(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/SaveExtraCrewAdjustments", request, cancellationToken);
        }

        public Task<object> SaveExtraCrewAdjustments_MV(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/SaveExtraCrewAdjustments_MV", request, cancellationToken);
        }

        public Task<object> SaveExtraCrewInPayoll(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/SaveExtraCrewInPayoll", entity, cancellationToken);
        }

        public Task<object> SaveExtraCrewInPayoll_MV(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/SaveExtraCrewInPayoll_MV", entity, cancellationToken);
        }

        public Task<object> SaveExtraCrewInputs_MV(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/SaveExtraCrewInputs_MV", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveExtraCrewStaticInputs_MV(object crewList, object clientIdentifier, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>(string.Format("api/v1/GrossPayrollAPI/SaveExtraCrewStaticInputs_MV?clientIdentifier={0}", QueryString.Value(clientIdentifier)), crewList, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SavePRIncludeExcludeCrewList(object includeExcludeCrewList, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/GrossPayrollAPI/SavePRIncludeExcludeCrewList", includeExcludeCrewList, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SavePRLPermanentExcludeCrewList(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/GrossPayrollAPI/SavePRLPermanentExcludeCrewList", request, cancellationToken);
        }

        public Task<bool> SavePayAllowanceTemplateDetails(object allowanceDetail, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/GrossPayrollAPI/SavePayAllowanceTemplateDetails", allowanceDetail, cancellationToken);
        }

        public Task<object> SavePayAllowanceTemplateHeader(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/SavePayAllowanceTemplateHeader", entity, cancellationToken);
        }

        public Task<object> SavePayCenterDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/GrossPayrollAPI/SavePayCenterDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SavePayrollStaticInputs(object crewList, object clientIdentifier, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>(string.Format("api/v1/GrossPayrollAPI/SavePayrollStaticInputs?clientIdentifier={0}", QueryString.Value(clientIdentifier)), crewList, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SavePayrollStaticInputs_MV(object crewList, object clientIdentifier, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>(string.Format("api/v1/GrossPayrollAPI/SavePayrollStaticInputs_MV?clientIdentifier={0}", QueryString.Value(clientIdentifier)), crewList, cancellationToken);
        }

        public Task<object> SavePayscaleAccountMappingDetails(object entityList, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/SavePayscaleAccountMappingDetails", entityList, cancellationToken);
        }

        public Task<object> SavePayscaleItemDetail(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>(string.Format("api/v1/GrossPayrollAPI/SavePayscaleItemDetail?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveSigningCompanyDetail(object companiesForSave, CancellationToken cancellationToken)
        {
            return this.Get<UpdateResponse<bool>>("api/v1/GrossPayrollAPI/SaveSigningCompanyDetail?companiesForSave={0}", cancellationToken, QueryString.Value(companiesForSave));
        }

        public Task<bool> SaveTimesheetRequestForRevision(object requests, CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/GrossPayrollAPI/SaveTimesheetRequestForRevision?requests={0}", cancellationToken, QueryString.Value(requests));
        }

        public Task<bool> SaveTimesheetTrackerMissingCrew(object ptkId, object crewDetails, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>(string.Format("api/v1/GrossPayrollAPI/SaveTimesheetTrackerMissingCrew?ptkId={0}", QueryString.Value(ptkId)), crewDetails, cancellationToken);
        }

        public Task<string> SyncCrewDataToPayrollBatch_MV(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/GrossPayrollAPI/SyncCrewDataToPayrollBatch_MV", request, cancellationToken);
        }

        public Task<CustomQueueResponse> SyncCrewDataToPayrollForMultiplePayPeriods(object inputPayids, CancellationToken cancellationToken)
        {
            return this.Get<CustomQueueResponse>("api/v1/GrossPayrollAPI/SyncCrewDataToPayrollForMultiplePayPeriods?inputPayids={0}", cancellationToken, QueryString.Value(inputPayids));
        }

        public Task<string> SyncInvalidAllotmentsForPayId(string payId, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/GrossPayrollAPI/SyncInvalidAllotmentsForPayId?payId={0}", cancellationToken, QueryString.Value(payId));
        }

        public Task<string> SyncMismatchCrewToPayroll(string payPeriodId, object mismatchCrewListForSave, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/GrossPayrollAPI/SyncMismatchCrewToPayroll?payPeriodId={0}&mismatchCrewListForSave={1}", cancellationToken, QueryString.Value(payPeriodId), QueryString.Value(mismatchCrewListForSave));
        }

        public Task<string> SyncMismatchCrewToPayroll_MV(string payPeriodId, object mismatchCrewListForSave, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/GrossPayrollAPI/SyncMismatchCrewToPayroll_MV?payPeriodId={0}&mismatchCrewListForSave={1}", cancellationToken, QueryString.Value(payPeriodId), QueryString.Value(mismatchCrewListForSave));
        }

        public Task<string> SyncPayrollCrewDataBatch(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/GrossPayrollAPI/SyncPayrollCrewDataBatch", request, cancellationToken);
        }

        public Task<bool> SyncTransactionsToPayroll(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/GrossPayrollAPI/SyncTransactionsToPayroll", request, cancellationToken);
        }

        public Task<object> UnlockPayrollPeriods(List<Lookup> requestedPayIds, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, List<Lookup>>("api/v1/GrossPayrollAPI/UnlockPayrollPeriods", requestedPayIds, cancellationToken);
        }

        public Task<object> ValidateCrewSalaryPaymentModes(object closePayrollRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/ValidateCrewSalaryPaymentModes", closePayrollRequest, cancellationToken);
        }

        public Task<object> ValidateExternalAdjustments(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/ValidateExternalAdjustments", request, cancellationToken);
        }

        public Task<object> ValidateImportedTimesheets(object timesheetsRequests, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/ValidateImportedTimesheets?timesheetsRequests={0}", cancellationToken, QueryString.Value(timesheetsRequests));
        }

        public Task<object> ValidatePayrollBulkAdjustments(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/ValidatePayrollBulkAdjustments", request, cancellationToken);
        }

        public Task<object> ValidatePayrollBulkAdjustmentsPaged_MV(object adjustmentRequest, PagedRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/ValidatePayrollBulkAdjustmentsPaged_MV", new { adjustmentRequest, request }, cancellationToken);
        }

        public Task<object> ValidatePayrollPeriodForReset(object payId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/ValidatePayrollPeriodForReset?payId={0}", cancellationToken, QueryString.Value(payId));
        }

        public Task<object> ValidateZENNOZAMultiTypeBulkAdjustment(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/GrossPayrollAPI/ValidateZENNOZAMultiTypeBulkAdjustment", request, cancellationToken);
        }

        public Task<object> ValidationForApproveCrewTimesheetTrackerDetails(DateTime fromDate, DateTime todate, object selectedCrew, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/GrossPayrollAPI/ValidationForApproveCrewTimesheetTrackerDetails?fromDate={0}&todate={1}&selectedCrew={2}", cancellationToken, QueryString.Value(fromDate), QueryString.Value(todate), QueryString.Value(selectedCrew));
        }
    }
}
