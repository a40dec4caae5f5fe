/*
 * Adds payroll item screen actions that open crew include/exclude, sync-mismatch, invalid-contract
 * and bulk-adjustment export dialogs, request a Guernsey report, rerun payroll for one crew and
 * import a bulk adjustment Excel workbook. Most actions read the selected pay period
 * (_payPeriodListSelectedItem) and the client object (_tempobj) and pass them to navigation with
 * IsForDirectEmployment set to true. The Guernsey export stores a request id that ReportCreated
 * later matches against an incoming queue message before it opens the file. Rerun and the
 * invalid-contract dialogs share CheckForNonApprovedCrewAndProcess as the callback that starts
 * payroll processing. The import checks the workbook's template id and pay period cells, collects
 * positive adjustment rows, warns about excluded or missing crew and then calls
 * ImportBulkAdjustmentsAfterValidation.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using System.IO;
using Spire.Xls;
using EvraTo.Framework.GrossPayroll.ViewModel.Start;
using EvraTo.Framework.GrossPayroll.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using Spire.Xls.Core.Spreadsheet;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.GrossPayroll.Cyvofen.ViewModel.Data;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;

namespace EvraTo.Framework.GrossPayroll.Cyvofen.ViewModel.Payroll
{
    /// <summary>
    /// View Model for SingleTypeCrew
    /// </summary>
    public partial class PayrollItemViewModel_NS : DetailViewModel<Common.Module.ViewModelBase.ClientSetUpResponseViewModel>
    {
        /// <summary>
        /// Opens the crew include/exclude view for the selected pay period, passing the client id,
        /// period dates, client active status, pay id and the crew list access flag.
        /// </summary>
        private void NavigateCrewExcludeNavigationView()
        {
            // Both the client object and a selected pay period are needed to build the parameters,
            // so nothing happens if either is null.
            if (_tempobj != null && _payPeriodListSelectedItem != null)
            {
                var param = new Dictionary<string, object>
                {
                    {"ClientId", _tempobj.ClientIdentifier },
                    { "PayRollPeriodStartDate", _payPeriodListSelectedItem.PayPeriodStartDate },
                    { "PayRollPeriodEndDate", _payPeriodListSelectedItem.PayPeriodEndDate },
                    { "Status", _tempobj.IsActive },
                    { "PayId", _payPeriodListSelectedItem.PayId },
                    { "HasCrewListAccess", HasCrewListAccess },
                    { "IsForDirectEmployment",true}

            };
                VMService.ModuleNavigationService.GrossPayroll
                    .NavigateCrewExcludeNavigationView_NS(NavigationContext, param);
            }
        }
        /// <summary>
        /// The sync-mismatch command is enabled only when a summary is loaded and it reports at
        /// least one mismatched crew.
        /// </summary>
        private bool CanNavigateToSyncMismatchCrew()
        {
            return IncludeExcludeCrewSummary != null && IncludeExcludeCrewSummary.MismatchedCrewCount > 0;
        }

        /// <summary>
        /// Opens the sync-mismatch crew dialog with the same client and period values plus the ids
        /// of vessels relevant to the period.
        /// </summary>
        private void NavigateToSyncMismatchCrew()
        {
            if (_tempobj != null && _payPeriodListSelectedItem != null)
            {
                var param = new Dictionary<string, object>
                {
                    { "ClientId", _tempobj.ClientIdentifier },
                    { "PayRollPeriodStartDate", _payPeriodListSelectedItem.PayPeriodStartDate },
                    { "PayRollPeriodEndDate", _payPeriodListSelectedItem.PayPeriodEndDate },
                    { "Status", _tempobj.IsActive },
                    { "VesselId", _tempobj.VesselDetails.Where(cv => cv.StartDate == null || cv.StartDate < _payPeriodListSelectedItem.PayPeriodEndDate).Select(v => v.VesselIdentifier).ToList() },
                    { "PayId", _payPeriodListSelectedItem.PayId },
                    { "IsForDirectEmployment",true}
                };
                VMService.ModuleNavigationService.GrossPayroll
                    .NavigateToSyncMismatchCrewDialogView_MV(NavigationContext, param);
            }
        }

        /// <summary>
        /// Always enabled; the pay id check happens inside ExportGuernseyReport.
        /// </summary>
        private bool CanExportGuernseyReport()
        {
            return true;
        }

        /// <summary>
        /// Asks the service to generate the report for the selected pay id and keeps the returned
        /// request id so that ReportCreated can recognise the matching queue message.
        /// </summary>
        private async void ExportGuernseyReport()
        {
            string payId = _payPeriodListSelectedItem?.PayId;

            // Without a pay id no request is sent and no busy indicator is shown.
            if (!string.IsNullOrWhiteSpace(payId))
            {
                AddIsBusy();
                // Clearing the id first means a message for an earlier request no longer matches,
                // and a cancelled call leaves it null so the error alert is shown.
                _reportRequestId = null;
                try
                {
                    _reportRequestId = await VMService.DataService.GrossPayrollServiceCoreAPI
                        .GenerateGuernseyReport(payId, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }

                // A null or blank request id, whether from the service or from cancellation,
                // counts as failure.
                if (string.IsNullOrWhiteSpace(_reportRequestId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Guernsey report can not be exported. Please try again.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Guernsey report will be downloaded shortly.");
                }

                // The busy count is released once the request is placed; the file itself arrives
                // later through ReportCreated.
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Handles a report-ready queue message: only a message whose ResponseId equals the stored
        /// request id and whose file path exists on disk is acted on.
        /// </summary>
        private void ReportCreated(object sender, CustomQueueResponse reportGenerationMessage)
        {
            if (reportGenerationMessage != null
                && String.Equals(reportGenerationMessage.ResponseId, _reportRequestId)
                && !string.IsNullOrWhiteSpace(reportGenerationMessage.FilePath)
                && File.Exists(reportGenerationMessage.FilePath))
            {
                // Starts a process for the downloaded report path and then clears any remaining
                // busy state.
                System.Diagnostics.Process.Start(reportGenerationMessage.FilePath);
                ClearIsBusy();
            }
        }

        /// <summary>
        /// Enabled only when the selected earning/deduction row passes the exclude check, a pay
        /// period is selected and that row has a contract id.
        /// </summary>
        private bool CanReRunCrew()
        {
            return EarningDeductionListSelectedItemExcludeCheck() && _payPeriodListSelectedItem != null
                    && !string.IsNullOrWhiteSpace(GetEarningDeductionListSelectedItem().ContractId);
        }

        /// <summary>
        /// Reprocesses payroll for the crew of the selected row in the selected pay period, showing
        /// service validation errors first if there are any.
        /// </summary>
        private async void ReRunCrew()
        {
            PayrollProcessRequest_MV request = new PayrollProcessRequest_MV
            {
                PayperiodList = new List<string> { _payPeriodListSelectedItem.PayId }
            };

            if (EarningDeductionListSelectedItemExcludeCheck() && _payPeriodListSelectedItem != null)
            {
                var crewId = GetEarningDeductionListSelectedItem().CrewId;
                // A crew can appear in several rows, so the PPC ids of every row with the same
                // CrewId are collected; for example, two rows for one crew give two ids in
                // CrewList.
                request.CrewList = EarningDeductionList.Where(x => x.CrewId == crewId).Select(x => x.PPCId).ToList();

                // Validation is limited to this crew's services.
                var invalidCrewServices = await GetServiceValidationErrors(crewId, false);
                // The dialog is shown only when the overall service validation count is positive
                // and this crew has at least one error; otherwise processing starts directly.
                if (ServiceValidationCount > 0 && invalidCrewServices != null && invalidCrewServices.Any())
                {
                    InvalidContractsNavParameter navigationParameter = new InvalidContractsNavParameter();
                    // Only the service tab is relevant here, so no contract list is passed.
                    navigationParameter.InvalidCrewContracts = null;
                    navigationParameter.IsCalledForOffsigner = false; //nav from crew row button so false always.
                    navigationParameter.ClientName = ClientName;
                    navigationParameter.IsServiceTabSelected = true;
                    navigationParameter.OverDueContractCount = OverDueContractCount;
                    navigationParameter.PayrollPeriodStartDate = _payPeriodListSelectedItem.PayPeriodStartDate;
                    navigationParameter.PayrollPeriodEndDate = _payPeriodListSelectedItem.PayPeriodEndDate;
                    navigationParameter.PayIds = new List<String> { _payPeriodListSelectedItem.PayId };
                    navigationParameter.PayrollStatusDescription = _payPeriodListSelectedItem.StatusDescription;
                    navigationParameter.PayrollStatusShortCode = _payPeriodListSelectedItem.StatusShortCode;
                    navigationParameter.PayrollStatusColorCode = _payPeriodListSelectedItem.StatusColour;
                    navigationParameter.IsOverdueTabVisible = _isOverdueContractRestricted;
                    navigationParameter.ServiceValidationCount = ServiceValidationCount;
                    navigationParameter.InvalidCrewServices = invalidCrewServices;

                    navigationParameter.IsForDirectEmployment = true;
                    // Sync is disabled and the PPC ids are handed over so the dialog can process
                    // exactly these crew through the ProcessPayroll callback.
                    navigationParameter.IsSyncDisabled = true;
                    navigationParameter.PpcIds = request.CrewList;
                    navigationParameter.ProcessPayroll = CheckForNonApprovedCrewAndProcess;
                    VMService.ModuleNavigationService.GrossPayroll.NavigateToInvalidCrewContractDailog(NavigationContext, navigationParameter);
                }
                else
                {
                    await CheckForNonApprovedCrewAndProcess(request);
                }
            }
        }

        /// <summary>
        /// Callback shared by the rerun and invalid-contract flows; a null request is ignored.
        /// </summary>
        private async Task CheckForNonApprovedCrewAndProcess(PayrollProcessRequest_MV request)
        {
            if (request != null)
            {
                // Processing is started without being awaited, so this task completes before
                // payroll processing finishes.
                _ = ProcessPayrollAsync(request);
            }
        }


        /// <summary>
        /// Always enabled; the export method checks for a selected pay period itself.
        /// </summary>
        private bool CanExportBulkAdjustmentSingleTypeFile()
        {
            return true;
        }

        /// <summary>
        /// Opens the bulk adjustment export dialog for the selected pay period, using _clientId as
        /// the client id and the period's PayName as its description.
        /// </summary>
        private void ExportBulkAdjustmentSingleTypeFile()
        {
            if (_payPeriodListSelectedItem != null)
            {
                Dictionary<string, object> param = new Dictionary<string, object>();
                param.Add("ClientName", ClientName);
                param.Add("ClientId", _clientId);

                param.Add("PayPeriodDescription", _payPeriodListSelectedItem.PayName);
                param.Add("PayId", _payPeriodListSelectedItem.PayId);

                VMService.ModuleNavigationService.GrossPayroll.NavigateToExportBulkAdjustmentFileDialog_MV(NavigationContext, param);

            }
        }

        /// <summary>
        /// Loads both invalid contract details and all service validation errors, then opens the
        /// invalid-contract dialog with the overdue tab selected.
        /// </summary>
        private async void NavigateToOverDueContract()
        {
            var invalidCrewContracts = await GetInvalidCrewContractDetails();
            // Passing null as the crew id requests errors for all crew rather than for one crew.
            var invalidCrewServices = await GetServiceValidationErrors(null, false);
            InvalidContractsNavParameter navigationParameter = new InvalidContractsNavParameter();
            navigationParameter.InvalidCrewContracts = invalidCrewContracts;
            navigationParameter.IsCalledForOffsigner = false; //nav from crew row button so false always.
            navigationParameter.ClientName = ClientName;
            navigationParameter.IsOverdueTabSelected = true;
            navigationParameter.OverDueContractCount = OverDueContractCount;
            navigationParameter.PayrollPeriodStartDate = _payPeriodListSelectedItem.PayPeriodStartDate;
            navigationParameter.PayrollPeriodEndDate = _payPeriodListSelectedItem.PayPeriodEndDate;
            navigationParameter.PayIds = new List<String> { _payPeriodListSelectedItem.PayId };
            navigationParameter.PayrollStatusDescription = _payPeriodListSelectedItem.StatusDescription;
            navigationParameter.PayrollStatusShortCode = _payPeriodListSelectedItem.StatusShortCode;
            navigationParameter.PayrollStatusColorCode = _payPeriodListSelectedItem.StatusColour;
            navigationParameter.IsOverdueTabVisible = _isOverdueContractRestricted;
            navigationParameter.ServiceValidationCount = ServiceValidationCount;
            navigationParameter.InvalidCrewServices = invalidCrewServices;

            // The dialog may start payroll processing through this callback once the user resolves
            // or accepts the listed issues.
            navigationParameter.ProcessPayroll = CheckForNonApprovedCrewAndProcess;
            navigationParameter.IsForDirectEmployment = true;
            VMService.ModuleNavigationService.GrossPayroll.NavigateToInvalidCrewContractDailog(NavigationContext, navigationParameter);
        }

        /// <summary>
        /// Enabled only when there is at least one overdue contract.
        /// </summary>
        private bool CanNavigateToOverDueContract()
        {
            return OverDueContractCount > 0;
        }

        /// <summary>
        /// Opens the same invalid-contract dialog with the service tab selected; sync is disabled
        /// when the dialog is opened from payroll processing.
        /// </summary>
        private async void NavigateToServiceValidation(bool isFromProcessPayroll)
        {
            var invalidCrewContracts = await GetInvalidCrewContractDetails();
            var invalidCrewServices = await GetServiceValidationErrors(null, false);
            // The check comes after both awaits, so the selection is read at its current value
            // once the data has loaded.
            if (_payPeriodListSelectedItem == null)
            {
                return;
            }
            InvalidContractsNavParameter navigationParameter = new InvalidContractsNavParameter();
            navigationParameter.InvalidCrewContracts = invalidCrewContracts;
            navigationParameter.IsCalledForOffsigner = false; //nav from crew row button so false always.
            navigationParameter.ClientName = ClientName;
            navigationParameter.IsServiceTabSelected = true;
            navigationParameter.OverDueContractCount = OverDueContractCount;
            navigationParameter.PayrollPeriodStartDate = _payPeriodListSelectedItem.PayPeriodStartDate;
            navigationParameter.PayrollPeriodEndDate = _payPeriodListSelectedItem.PayPeriodEndDate;
            navigationParameter.PayIds = new List<String> { _payPeriodListSelectedItem.PayId };
            navigationParameter.PayrollStatusDescription = _payPeriodListSelectedItem.StatusDescription;
            navigationParameter.PayrollStatusShortCode = _payPeriodListSelectedItem.StatusShortCode;
            navigationParameter.PayrollStatusColorCode = _payPeriodListSelectedItem.StatusColour;
            navigationParameter.IsOverdueTabVisible = _isOverdueContractRestricted;
            navigationParameter.ServiceValidationCount = ServiceValidationCount;
            navigationParameter.InvalidCrewServices = invalidCrewServices;

            navigationParameter.IsForDirectEmployment = true;
            // The caller decides whether sync is available: true when the dialog is opened from
            // the process payroll flow.
            navigationParameter.IsSyncDisabled = isFromProcessPayroll;
            navigationParameter.ProcessPayroll = CheckForNonApprovedCrewAndProcess;
            VMService.ModuleNavigationService.GrossPayroll.NavigateToInvalidCrewContractDailog(NavigationContext, navigationParameter);
        }

        /// <summary>
        /// Always enabled for either value of isFromProcessPayroll.
        /// </summary>
        private bool CanNavigateToServiceValidation(bool isFromProcessPayroll)
        {
            return true;
        }

        private bool CanImportBulkAdjustmentSingleTypeFile()
        {
            return true;
        }

        /// <summary>
        /// Reads a bulk adjustment workbook, checks that it belongs to the selected pay period,
        /// gathers rows with a positive adjustment value, warns about excluded or missing crew and
        /// then hands off to ImportBulkAdjustmentsAfterValidation.
        /// </summary>
        private async void ImportBulkAdjustmentSingleTypeFile()
        {
            // A new request object is created on each import, so values from a previous file never
            // carry over.
            _importFile = new ImportBulkAdjustmentRequest();

            // The previous cancellation token is released before a new one is created, so the
            // configuration fetches below run under a fresh token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            AddIsBusy();

            BulkAdjustmentTemplateMV templateConfig = null;
            PayrollExportTemplateDetail payrollExportTemplateDetail = null;

            var importedWorkbook = new Workbook();
            string importErrors;
            // The workbook returned by ImportExcelFile replaces the one created above; any problem
            // reading the file is reported through importErrors.
            importedWorkbook = ImportExcelFile(out importErrors, true);

            // A read error is shown and the method goes straight to RemoveIsBusy.
            if (!string.IsNullOrEmpty(importErrors))
            {

                VMService.DialogService.Alert(importErrors);
            }
            else
            {
                if (importedWorkbook != null && importedWorkbook.Worksheets.Any())
                {
                    // The template configuration and the export template details are fetched at
                    // the same time, and their results are stored through callbacks.
                    await Task.WhenAll(
                        FetchPayrollBulkAdjustmentExcelConfigurationAsync(_tempobj?.ClientIdentifier, token, result => templateConfig = result),
                        FetchPayrollExportTemplateDetailsAsync(ExportTemplateTypes.BulkAdjustmentExcel, token, result => payrollExportTemplateDetail = result));

                    // The configuration gives the cell positions of the template id, client id,
                    // period id and column header row; without it the file cannot be read.
                    if (templateConfig != null)
                    {
                        //Check wroksheet format

                        var templateId = importedWorkbook.Worksheets[0][templateConfig.TemplateId.row, templateConfig.TemplateId.column].Value;

                        // The value in the configured client-id cell is stored as the request's
                        // PayItemId.
                        _importFile.PayItemId = importedWorkbook.Worksheets[0][templateConfig.ClientId.row, templateConfig.ClientId.column].Value;
                        // The currency is always read from the fixed cell at row 3, column 4, not
                        // from a configured position.
                        _bulkAdjustmentExcelclientCurrency = importedWorkbook.Worksheets[0][3, 4].Value;

                        // The file is accepted only if its template id cell equals the key of the
                        // bulk adjustment template type; if it does not, the method ends without
                        // an alert.
                        if (!string.IsNullOrWhiteSpace(templateId)
                            && templateId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(ExportTemplateTypes.BulkAdjustmentExcel))
                        {
                            _importFile.PayrollPeriodId = importedWorkbook.Worksheets[0][templateConfig.PeriodId.row, templateConfig.PeriodId.column].Value;

                            // The period id in the file must equal the selected pay period's
                            // PayId; otherwise the invalid file format error naming the period and
                            // client is shown.
                            if (_payPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(_importFile.PayrollPeriodId)
                                && _importFile.PayrollPeriodId == _payPeriodListSelectedItem.PayId)
                            {
                                List<PayrollCrewIncludeExcludeDetail> includeExcludePayroll = null;
                                // If this call is cancelled the list stays null, and both crew
                                // checks below are then skipped.
                                try
                                {
                                    includeExcludePayroll = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPRIncludeExcludePpcIdList(_payPeriodListSelectedItem.PayId, null, GetCurrentCancellationToken());
                                }
                                catch (OperationCanceledException) { }


                                // The pay id being imported is kept for the later import step.
                                _importPayPeriodId = _payPeriodListSelectedItem.PayId;

                                _importFile.CrewAdjustmentDetailList = new List<BulkAdjustmentTransactionDetails>();
                                List<string> crewsInExcel = new List<string>();
                                // Data rows start just below the configured header row. Cells are
                                // addressed as [row, column], with column 1 the reason, column 2
                                // the crew id and column 11 the value.
                                for (int count = 0, i = templateConfig.ColumnHeader.row + 1; i <= importedWorkbook.Worksheets[0].Rows.Count(); i++)
                                {
                                    BulkAdjustmentTransactionDetails crewDetail = new BulkAdjustmentTransactionDetails();
                                    crewDetail.AdjustmentReason = importedWorkbook.Worksheets[0][i, 1].Value;
                                    crewDetail.PeriodTransactionHeaderId = importedWorkbook.Worksheets[0][i, 2].Value;

                                    // The first row with a blank crew id ends the data, so rows
                                    // after a gap are not read.
                                    if (string.IsNullOrWhiteSpace(crewDetail.PeriodTransactionHeaderId))
                                    {
                                        break;
                                    }
                                    else if (!crewsInExcel.Any(crew=> crew == crewDetail.PeriodTransactionHeaderId))
                                    {
                                        crewsInExcel.Add(crewDetail.PeriodTransactionHeaderId);
                                    }
                                    
                                    // A value that cannot be parsed becomes 0. For example, values
                                    // "150", "0", "abc" and "-20" give 150, 0, 0 and -20.
                                    decimal.TryParse(importedWorkbook.Worksheets[0][i, 11].Value, out var adjustmentValue);
                                    crewDetail.Value = adjustmentValue;
                                    count++;

                                    // Only positive values are imported; in the example above only
                                    // the 150 row is added.
                                    if(adjustmentValue > 0)
                                    {
                                        _importFile.CrewAdjustmentDetailList.Add(crewDetail);
                                    }
                                }

                                // If no row has a positive value, nothing is imported and no
                                // message is shown.
                                if(_importFile.CrewAdjustmentDetailList != null && _importFile.CrewAdjustmentDetailList.Any())
                                {
                                    // The distinct crew ids of the rows to be imported are
                                    // compared with the payroll's PpcId values below.
                                    List<string> crewsAvailableForImport = _importFile.CrewAdjustmentDetailList.Select(x => x.PeriodTransactionHeaderId)
                                    .Distinct()
                                    .ToList();

                                    int numberOfCrew = 1;
                                    string crewNotInExcel = null;
                                    // The excluded-crew message is reset on each import, so it is
                                    // only filled when the current file contains excluded crew.
                                    _excludedCrewForImportMessage = null;

                                    // The message is built only if at least one crew with rows to
                                    // import is marked as excluded in this pay period.
                                    if (_importFile.CrewAdjustmentDetailList!= null && includeExcludePayroll != null 
                                        && crewsAvailableForImport !=null && crewsAvailableForImport.Any()
                                        && includeExcludePayroll.Any(x=>x.IsExcluded==true && crewsAvailableForImport.Contains(x.PpcId)))
                                    {
                                        string excludedCrewList = null;
                                        foreach (var crew in includeExcludePayroll.Where(x => x.IsExcluded == true && crewsAvailableForImport.Contains(x.PpcId)))
                                        {                                            
                                            // Each entry is numbered and formatted as "Last, First
                                            // Middle", falling back to the middle name when there
                                            // is no first name; for example, last name A, first
                                            // name B and middle name C give "1. A, B C".
                                            excludedCrewList += numberOfCrew++ + ". " + Convert.ToString((!string.IsNullOrWhiteSpace(crew.CrewLastName) ? (crew.CrewLastName + ", ") : "") +
                                                (!string.IsNullOrWhiteSpace(crew.CrewFirstName) ? crew.CrewFirstName + " " + crew.CrewMiddleName : crew.CrewMiddleName)) + "\n";
                                        }
                                        // This method only stores the message in the shared field
                                        // and does not display it.
                                        _excludedCrewForImportMessage = string.Format("Operation has not been performed for the following crew(s) as they have been excluded for the current pay period: \n\n{0}",
                                            excludedCrewList);
                                    }

                                    // The second check looks for crew who are active (not
                                    // excluded) in the payroll but have no row anywhere in the
                                    // file.
                                    if(_importFile.CrewAdjustmentDetailList != null && includeExcludePayroll != null
                                        && crewsInExcel.Any() && includeExcludePayroll.Any(x => x.IsExcluded == false && !crewsInExcel.Contains(x.PpcId)))
                                    {
                                        // Numbering starts again at 1 because the counter was
                                        // already advanced by the excluded list.
                                        numberOfCrew = 1;
                                        foreach (var crew in includeExcludePayroll.Where(x => x.IsExcluded == false && !crewsInExcel.Contains(x.PpcId)))
                                        {
                                            crewNotInExcel += "\n" + numberOfCrew++ + ". " + Convert.ToString((!string.IsNullOrWhiteSpace(crew.CrewLastName) ? (crew.CrewLastName + ", ") : "") +
                                                (!string.IsNullOrWhiteSpace(crew.CrewFirstName) ? crew.CrewFirstName + " " + crew.CrewMiddleName : crew.CrewMiddleName));
                                        }
                                    }

                                    // When active crew are missing from the file, the user must
                                    // confirm before importing; otherwise the import continues
                                    // straight away.
                                    if (!string.IsNullOrWhiteSpace(crewNotInExcel))
                                    {

                                        DialogParameters dialogParameters = new DialogParameters()
                                        {
                                            OkButtonContent = "Yes",
                                            CancelButtonContent = "No",
                                            Content = string.Format("Below listed crew(s) are active in payroll but not in excel:\n{0}",
                                            crewNotInExcel + "\n\nAre you sure you want to continue?"),

                                            Closed = async (response) =>
                                            {
                                                // Only an explicit Yes continues the import; No, or
                                                // closing the dialog without a value, releases the
                                                // busy state in the callback.
                                                if (response.HasValue && response.Value)
                                                {
                                                    await ImportBulkAdjustmentsAfterValidation();
                                                }
                                                else
                                                {
                                                    RemoveIsBusy();
                                                    return;
                                                }
                                            }
                                        };

                                        // The busy indicator added at the start is released by the
                                        // RemoveIsBusy call at the end of the method, and again in
                                        // the callback if the user answers No.
                                        VMService.DialogService.Confirm(dialogParameters);
                                    }
                                    else
                                    {
                                        await ImportBulkAdjustmentsAfterValidation();
                                    }
                                }                                
                            }
                            else
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("Invalid file format for pay period '{0}' of client '{1}'.", _payPeriodListSelectedItem?.PayName, _tempobj?.ClientName));
                            }
                        }
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Configuration for excel not found.");
                    }
                    // The workbook is disposed once its cells have been read, whether or not the
                    // configuration was found.
                    if ((importedWorkbook != null))
                        importedWorkbook.Dispose();
                }
            }

            // Releases the busy state added at the start on every path through the method,
            // including a read error or an empty workbook.
            RemoveIsBusy();
        }
    }
}
