/*
 * Imports bulk payroll adjustments from Excel in a multi-type and a single-type layout, and
 * navigates to overdue crew contracts. Both imports open the workbook and load cell positions for
 * the client. They read rows only when a template id cell matches the expected template key and
 * the period id cell matches the selected pay period. Multi-type rows get a message from
 * ValidateRecord and go to ImportMultiTypeBulkAdjustmentValidation. Single-type rows with positive
 * values are checked against payroll inclusion and validated by the server, then shown in a
 * summary before ImportBulkAdjustments. Fields such as _importFile and
 * _bulkAdjustmentExcelclientCurrency carry state between these steps.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Win32;
using Newtonsoft.Json;
using Spire.Xls;
using System;
using System.Collections.Generic;
using System.Diagnostics.Eventing.Reader;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Policy;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using Unity;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    public partial class PayrollItemViewModel : DetailViewModel<ClientSetUpResponseViewModel>
    {
        #region Methods
        /// <summary>
        /// Entry point for the multi-type import. It creates a new
        /// _importBulkAdjustmentMultiTypeRequest on every run, so rows from an earlier import are
        /// not carried into this one.
        /// </summary>
        private async void ImportBulkAdjustmentMultiTypeFile()
        {
            _importBulkAdjustmentMultiTypeRequest = new ImportBulkAdjustmentMultiTypeRequest();
            CancellationToken token = GetCurrentCancellationToken();

            BulkAdjustmentTemplateMultiType templateConfig = null;
            Workbook importedWorkbook = new Workbook();
            var importErrorsResponse = string.Empty;

            // The out string carries any load error. A non-blank value takes priority, and the
            // workbook content is then not read.
            importedWorkbook = ImportExcelFile(out importErrorsResponse, true);
            if (!string.IsNullOrWhiteSpace(importErrorsResponse))
            {
                VMService.DialogService.Alert(importErrorsResponse);
            }
            else if (importedWorkbook is Workbook && importedWorkbook.Worksheets != null && importedWorkbook.Worksheets.Any())
            {
                // The configuration arrives through the callback rather than as a return value.
                // templateConfig stays null if the callback does not run, which leads to the
                // 'Configuration for excel not found' warning.
                await FetchPayrollBulkAdjustmentMultitTypeExcelConfigurationAsync(_tempobj?.ClientIdentifier, token, (result) =>
                {
                    templateConfig = result;
                });
                if (templateConfig != null)
                {
                    // The position of the template id cell comes from the configuration. The
                    // currency cell read next is fixed at row 3, column 7 of the first sheet.
                    string templateId = importedWorkbook.Worksheets[0][templateConfig.TemplateId.row, templateConfig.TemplateId.column].Value;
                    // The currency text goes into a shared field so that later dialogs, such as
                    // the import summary, can print it next to amounts.
                    _bulkAdjustmentExcelclientCurrency = importedWorkbook.Worksheets[0][3, 7].Value;
                    // Only a sheet whose template id equals the key of
                    // ExportTemplateTypes.BulkAdjustmentMulti is processed by this path.
                    if (!string.IsNullOrWhiteSpace(templateId) && templateId == EnumsHelper.GetKeyValue(ExportTemplateTypes.BulkAdjustmentMulti))
                    {
                        _importBulkAdjustmentMultiTypeRequest.PayrollPeriodId = importedWorkbook.Worksheets[0][templateConfig.PeriodId.row, templateConfig.PeriodId.column].Value;

                        // The period id in the file must equal the selected pay period's PayId as
                        // a string. This keeps adjustments from going into a different period than
                        // the one on screen.
                        if (PayPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(_importBulkAdjustmentMultiTypeRequest.PayrollPeriodId) && _importBulkAdjustmentMultiTypeRequest.PayrollPeriodId == PayPeriodListSelectedItem.PayId)
                        {
                            // _importPayPeriodId records which period the imported rows belong to,
                            // for the steps that follow.
                            _importPayPeriodId = PayPeriodListSelectedItem.PayId;
                            _importBulkAdjustmentMultiTypeRequest.CrewAdjustmentDetailList = new List<ImportBulkAdjustmentMultiTypeResponse>();
                            List<string> crewsInExcel = new List<string>();
                            // Data rows start on the row after the configured column header row
                            // and run through Rows.Count() inclusive, with 1-based Spire.Xls
                            // indexes. For a header on row 5 and Rows.Count() of 20, the loop
                            // reads rows 6 to 20.
                            for (int count = 0, i = templateConfig.ColumnHeader.row + 1; i <= importedWorkbook.Worksheets[0].Rows.Count(); i++)
                            {
                                ImportBulkAdjustmentMultiTypeResponse crewDetail = new ImportBulkAdjustmentMultiTypeResponse();
                                // Column map for this layout: 1 PPC id, 2 extra-crew flag, 3 full
                                // name, 4 PCN, 5 service period, 6 rank, 7 adjustment type, 8
                                // amount, 9 adjustment type id.
                                crewDetail.PpcId = importedWorkbook.Worksheets[0][i, 1].Value;
                                crewDetail.CrewFullName = importedWorkbook.Worksheets[0][i, 3].Value;
                                crewDetail.CrewPCN = importedWorkbook.Worksheets[0][i, 4].Value;
                                crewDetail.ServicePeriod = importedWorkbook.Worksheets[0][i, 5].Value;
                                crewDetail.CrewRank = importedWorkbook.Worksheets[0][i, 6].Value;
                                crewDetail.AdjustmentType = importedWorkbook.Worksheets[0][i, 7].Value;
                                crewDetail.AdjustmentTypeId = importedWorkbook.Worksheets[0][i, 9].Value;
                                // Only the exact text TRUE marks a row as extra crew, while
                                // 'true', 'Yes' or a blank cell give false. Extra crew may leave
                                // the service period empty in ValidateRecord.
                                crewDetail.IsExtraCrew = !string.IsNullOrWhiteSpace(importedWorkbook.Worksheets[0][i, 2].Value) && importedWorkbook.Worksheets[0][i, 2].Value == "TRUE" ? true : false;
                                // A non-numeric or empty amount fails TryParse and leaves 0.
                                // ValidateRecord then reports that as an invalid amount.
                                decimal.TryParse(importedWorkbook.Worksheets[0][i, 8].Value, out decimal adjustmentValue);
                                crewDetail.Amount = adjustmentValue;
                                // Each row is validated before the blank-name filter. Rows with
                                // errors are still added, so the message travels with the row
                                // instead of stopping the import.
                                crewDetail.ErrorMessage = ValidateRecord(crewDetail);
                                count++;
                                // Rows with a blank full name are skipped but do not end the loop,
                                // so blank rows in the middle of the sheet do not cut off the rows
                                // after them.
                                if (!string.IsNullOrWhiteSpace(crewDetail.CrewFullName))
                                {
                                    _importBulkAdjustmentMultiTypeRequest.CrewAdjustmentDetailList.Add(crewDetail);
                                }
                            }
                            if (_importBulkAdjustmentMultiTypeRequest.CrewAdjustmentDetailList != null && _importBulkAdjustmentMultiTypeRequest.CrewAdjustmentDetailList.Any())
                            {
                                // Further validation and the rest of this import continue in
                                // ImportMultiTypeBulkAdjustmentValidation.
                                ImportMultiTypeBulkAdjustmentValidation();
                            }
                            else
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Warning, "No records to import.");
                            }
                        }
                        else
                        {
                            // This message is also shown when the selected pay period is null. In
                            // that case the pay period name is left blank.
                            VMService.DialogService.AlertOnUI(MessageType.Warning, $"Invalid file format for pay period '{PayPeriodListSelectedItem?.PayName}' of vessel '{_tempobj.VesselName}'.");
                        }
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Configuration for excel not found.");
                }
            }
            // This runs after every branch, including the load-error branch, so a returned
            // workbook is released.
            if (importedWorkbook != null)
            {
                importedWorkbook.Dispose();
            }
        }
        /// <summary>
        /// Builds the navigation parameter for the overdue tab of the invalid-contract dialog. It
        /// reads _payperiodListSelectedItem directly, so a pay period must already be selected.
        /// </summary>
        private async void NavigateToOverDueContract()
        {
            // The invalid contract details are fetched before navigation and handed over inside
            // the parameter object.
            var invalidCrewContracts = await GetInvalidCrewContractDetails();            
            InvalidContractsNavParameter navigationParameter = new InvalidContractsNavParameter();
            navigationParameter.InvalidCrewContracts = invalidCrewContracts;
            navigationParameter.IsCalledForOffsigner = false;
            navigationParameter.ClientName = ClientName;
            navigationParameter.IsOverdueTabSelected = true;
            navigationParameter.OverDueContractCount = OverDueContractCount;
            navigationParameter.PayrollPeriodStartDate = _payperiodListSelectedItem.PayPeriodStartDate;
            navigationParameter.PayrollPeriodEndDate = _payperiodListSelectedItem.PayPeriodEndDate;
            // Only the selected period's id is sent, as a one-item list.
            navigationParameter.PayIds = new List<string> { _payperiodListSelectedItem.PayId };
            navigationParameter.PayrollStatusDescription = _payperiodListSelectedItem.StatusDescription;
            navigationParameter.PayrollStatusShortCode = _payperiodListSelectedItem.StatusShortCode;
            navigationParameter.PayrollStatusColorCode = _payperiodListSelectedItem.StatusColour;
            // Whether the overdue tab is visible follows the _isOverdueContactRestricted flag.
            navigationParameter.IsOverdueTabVisible = _isOverdueContactRestricted;

            // Navigate with NavigationParameters
            VMService.ModuleNavigationService.GrossPayroll.NavigateToInvalidCrewContractDailog(this.NavigationContext, navigationParameter);
        }

        /// <summary>
        /// Returns null for a valid row; otherwise it returns a message covering up to two
        /// problems. Mandatory fields are full name, adjustment type and adjustment type id, plus
        /// service period unless the row is extra crew. When both problems occur, each starts with
        /// ' - ' and a newline joins them. When only one occurs, it has no prefix. Example: a named
        /// row with no adjustment type and amount 0 gives ' - Mandatory transaction details are
        /// missing.\n - Amount cannot be negative or null.'
        /// </summary>
        private string ValidateRecord(ImportBulkAdjustmentMultiTypeResponse crewDetail)
        {
            var message = default(string);
            // The type check is false for a null argument, so null input returns null.
            if (crewDetail is ImportBulkAdjustmentMultiTypeResponse)
            {
                if (!(!string.IsNullOrWhiteSpace(crewDetail.CrewFullName)
                    && ((crewDetail.IsExtraCrew) || (!string.IsNullOrWhiteSpace(crewDetail.ServicePeriod)))
                    && !string.IsNullOrWhiteSpace(crewDetail.AdjustmentType)
                    && !string.IsNullOrWhiteSpace(crewDetail.AdjustmentTypeId)))
                {
                    message = crewDetail.Amount == null || crewDetail.Amount <= 0 ? " - " + "Mandatory transaction details are missing." : "Mandatory transaction details are missing.";
                }
                // Zero fails the same check as a negative or missing amount, so only amounts above
                // 0 pass.
                if (crewDetail.Amount == null || crewDetail.Amount <= 0)
                {
                    if (!string.IsNullOrWhiteSpace(message))
                        message += "\n - " + "Amount cannot be negative or null.";
                    else if (string.IsNullOrWhiteSpace(message))
                        message = "Amount cannot be negative or null.";
                }
            }
            return message;
        }

        /// <summary>
        /// Always returns true, so this check never disables the single-type import.
        /// </summary>
        private bool CanImportBulkAdjustmentSingleTypeFile()
        {
            return true;
        }
        /// <summary>
        /// Entry point for the single-type import. It releases the current cancellation token and
        /// creates a new one before any service call, then marks the view busy. RemoveIsBusy runs
        /// at the end of the method, and the dialog callbacks also call it on their decline paths.
        /// </summary>
        private async void ImportBulkAdjustmentSingleTypeFile()
        {
            _importFile = new ImportBulkAdjustmentRequest();

            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            base.AddIsBusy();
            BulkAdjustmentTemplate templateConfig = null;
            PayrollExportTemplateDetail payrollExportTemplateDetail = null;
            Workbook importedWorkbook = new Workbook();
            var importErrorsResponse = string.Empty;

            importedWorkbook = ImportExcelFile(out importErrorsResponse, true);
            if (!string.IsNullOrWhiteSpace(importErrorsResponse))
            {
                VMService.DialogService.Alert(importErrorsResponse);
            }
            else
            {
                if (importedWorkbook is Workbook && importedWorkbook.Worksheets != null && importedWorkbook.Worksheets.Any())
                {
                    // The template configuration and the export template details are fetched at
                    // the same time. Both results arrive through callbacks.
                    await Task.WhenAll(
                         FetchPayrollBulkAdjustmentExcelConfigurationAsync(_tempobj?.ClientIdentifier, token, (result) =>
                         {
                             templateConfig = result;
                         }),
                         FetchPayrollExportTemplateDetailsAsync(ExportTemplateTypes.Bulkadjustment, token, (result) =>
                         {
                             payrollExportTemplateDetail = result;
                         })
                        );

                    if (templateConfig != null)
                    {
                        // In this layout, the template id comes from the cell at the
                        // configuration's VesselId position. The pay item id comes from the
                        // ClientId position.
                        string templateId = importedWorkbook.Worksheets[0][templateConfig.VesselId.row, templateConfig.VesselId.column].Value;
                        _importFile.PayItemId = importedWorkbook.Worksheets[0][templateConfig.ClientId.row, templateConfig.ClientId.column].Value;
                        _bulkAdjustmentExcelclientCurrency = importedWorkbook.Worksheets[0][3, 7].Value;
                        // Only a sheet whose template id equals the key of
                        // ExportTemplateTypes.Bulkadjustment is processed by this path.
                        if (!string.IsNullOrWhiteSpace(templateId) && templateId == EnumsHelper.GetKeyValue(ExportTemplateTypes.Bulkadjustment))
                        {
                            _importFile.PayrollPeriodId = importedWorkbook.Worksheets[0][templateConfig.PeriodId.row, templateConfig.PeriodId.column].Value;
                            if (PayPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(_importFile.PayrollPeriodId) && _importFile.PayrollPeriodId == PayPeriodListSelectedItem.PayId)
                            {
                                List<PayrollCrewIncludeExcludeDetail> includeExcludePayroll = null;
                                try
                                {
                                    // The include/exclude list drives both crew warnings below. If
                                    // the call is cancelled, the list stays null, both warnings
                                    // are skipped, and the import continues.
                                    includeExcludePayroll = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPRIncludeExcludePpcIdList(PayPeriodListSelectedItem.PayId, null, GetCurrentCancellationToken());
                                }
                                catch (OperationCanceledException)
                                {
                                }

                                _importPayPeriodId = PayPeriodListSelectedItem.PayId;
                                _importFile.CrewAdjustmentDetailList = new List<BulkAdjustmentTransactionDetails>();
                                // crewsInExcel collects every distinct crew id in the sheet,
                                // including rows whose value is dropped later. A crew listed with
                                // 0 is therefore not reported as missing from the excel.
                                List<string> crewsInExcel = new List<string>();
                                for (int count = 0, i = templateConfig.ColumnHeader.row + 1; i <= importedWorkbook.Worksheets[0].Rows.Count(); i++)
                                {
                                    BulkAdjustmentTransactionDetails crewDetail = new BulkAdjustmentTransactionDetails();
                                    // Column map for this layout: 1 adjustment reason, 2 crew id
                                    // (stored as PeriodTransactionHeaderId and compared with PpcId
                                    // below), 7 value.
                                    crewDetail.AdjustmentReason = importedWorkbook.Worksheets[0][i, 1].Value;
                                    crewDetail.PeriodTransactionHeaderId = importedWorkbook.Worksheets[0][i, 2].Value;
                                    // A blank id in column 2 ends the loop, so rows after the
                                    // first blank one are never read.
                                    if (string.IsNullOrWhiteSpace(crewDetail.PeriodTransactionHeaderId))
                                    {
                                        break;
                                    }
                                    if (!crewsInExcel.Any(crew => crew.Equals(crewDetail.PeriodTransactionHeaderId)))
                                    {
                                        crewsInExcel.Add(crewDetail.PeriodTransactionHeaderId);
                                    }
                                    decimal.TryParse(importedWorkbook.Worksheets[0][i, 7].Value, out decimal adjustmentValue);
                                    crewDetail.Value = adjustmentValue;
                                    count++;
                                    // Only positive values are kept. Zero, negative and
                                    // unparseable values are dropped without a message.
                                    if (adjustmentValue > 0)
                                    {
                                        _importFile.CrewAdjustmentDetailList.Add(crewDetail);                                        
                                    }
                                }

                                if (_importFile.CrewAdjustmentDetailList != null && _importFile.CrewAdjustmentDetailList.Any())
                                {
                                    // Distinct ids of the rows that will actually be imported,
                                    // used to find excluded crew.
                                    List<string> crewsAvailableForImport = _importFile.CrewAdjustmentDetailList.Select(x=> x.PeriodTransactionHeaderId).Distinct().ToList();
                                    int numberOfCrew = 1;
                                    string crewNotInExcel = null;
                                    _excludedCrewForImportMessage = null;
                                    // Builds a numbered list of excluded crew who still have rows
                                    // to import and stores it in _excludedCrewForImportMessage for
                                    // a later step. The field is reset to null first, so an
                                    // earlier import's list is not reused.
                                    if (_importFile.CrewAdjustmentDetailList != null && includeExcludePayroll != null && crewsAvailableForImport != null
                                        && crewsAvailableForImport.Any() && includeExcludePayroll.Any(x => x.IsExcluded && crewsAvailableForImport.Contains(x.PpcId)))
                                    {
                                        var excludedCrewList = default(string);
                                        foreach (var item in includeExcludePayroll.Where(x => x.IsExcluded && crewsAvailableForImport.Contains(x.PpcId)))
                                        {
                                            // Names are formatted as 'Last, First Middle', or
                                            // 'Last, Middle' when the first name is blank. Each
                                            // entry ends with a newline, e.g. '1. Last, First
                                            // Middle\n'.
                                            excludedCrewList += $"{numberOfCrew++}. {Convert.ToString((!string.IsNullOrWhiteSpace(item.CrewLastName) ? item.CrewLastName + ", " : "")  + (!string.IsNullOrWhiteSpace(item.CrewFirstName) ? item.CrewFirstName + " " + item.CrewMiddleName : item.CrewMiddleName))}\n";
                                        }
                                        _excludedCrewForImportMessage = $"Operation has not been performed for the following crew(s) as they have been excluded for the current pay period: \n\n{excludedCrewList}";
                                    }
                                    // Lists crew who are included in the payroll but have no row
                                    // at all in the sheet. Numbering restarts at 1, and each entry
                                    // starts with a newline.
                                    if (_importFile.CrewAdjustmentDetailList != null && includeExcludePayroll != null && crewsInExcel.Any() && includeExcludePayroll.Any(x => !x.IsExcluded && !crewsInExcel.Contains(x.PpcId)))
                                    {
                                        numberOfCrew = 1;
                                        foreach (var item in includeExcludePayroll.Where(x => !x.IsExcluded && !crewsInExcel.Contains(x.PpcId)))
                                        {
                                            crewNotInExcel += $"{"\n"}{numberOfCrew++}. {Convert.ToString((!string.IsNullOrWhiteSpace(item.CrewLastName) ? item.CrewLastName + ", " : "") + (!string.IsNullOrWhiteSpace(item.CrewFirstName) ? item.CrewFirstName + " " + item.CrewMiddleName : item.CrewMiddleName))}";
                                        }
                                    }

                                    // When such crew exist, the import goes ahead only from the
                                    // Yes branch of the confirmation dialog. Otherwise it goes
                                    // ahead at once.
                                    if (!string.IsNullOrWhiteSpace(crewNotInExcel))
                                    {
                                        var dialogParameters = new DialogParameters
                                        {
                                            OkButtonContent = "Yes",
                                            CancelButtonContent = "No",
                                            Content = $"Below listed crew(s) are active in payroll but not in excel:\n{crewNotInExcel + "\n\nAre you sure you want to continue?"}",
                                            Closed = async response =>
                                            {
                                                if (response.HasValue && response.Value)
                                                {
                                                    await ImportBulkAdjustmentsAfterValidation();
                                                }
                                                else
                                                {
                                                    // Declining clears the busy mark and leaves the
                                                    // parsed rows unimported.
                                                    base.RemoveIsBusy();
                                                    return;
                                                }
                                            }
                                        };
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
                                VMService.DialogService.AlertOnUI(MessageType.Warning, $"Invalid file format for pay period '{PayPeriodListSelectedItem?.PayName}' of vessel '{_tempobj.VesselName}'.");
                            }
                        }
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Configuration for excel not found.");
                    }
                    // The workbook is disposed only after its rows have been copied into
                    // _importFile, so later steps never read from it.
                    if (importedWorkbook != null)
                    {
                        importedWorkbook.Dispose();
                    }
                }
            }

            // Clears the busy mark set at the start. It runs on every path through the method,
            // including after the confirmation dialog has been opened.
            base.RemoveIsBusy();
        }
        /// <summary>
        /// Shows the count of rows in _importFile and the sum of their values, in the currency read
        /// from the sheet. For rows of 100 and 250.50 it reports 2 transactions and 350.50. A true
        /// dialog response sends _importFile to ImportBulkAdjustments; any other response clears
        /// the busy mark.
        /// </summary>
        private void ShowImportedTotalAndImport()
        {
            if (_importFile.CrewAdjustmentDetailList.Any())
            {
                var dialogParameters = new DialogParameters
                {
                    Content = $"Bulk adjustment import Summary:\n\n" +
                        $"Total No. of transaction(s) imported: {_importFile.CrewAdjustmentDetailList.Count}.\n" +
                        $"Total amount of adjustment(s) imported: {_importFile.CrewAdjustmentDetailList.Sum(item => item.Value)} {_bulkAdjustmentExcelclientCurrency}.",
                    Closed = async response =>
                    {
                        if (response.HasValue && response.Value)
                        {
                            await ImportBulkAdjustments(_importFile);
                        }
                        else
                        {
                            base.RemoveIsBusy();
                            return;
                        }
                    }
                };
                VMService.DialogService.Alert(dialogParameters);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "No records to import.");
            }
        }

        /// <summary>
        /// Sends the crew ids of all remaining rows for server-side validation. A non-empty error
        /// list leads to the validation view, and an empty one leads to the summary dialog.
        /// </summary>
        private async Task ImportBulkAdjustmentsAfterValidation()
        {
            if (_importFile != null && _importFile.CrewAdjustmentDetailList != null && _importFile.CrewAdjustmentDetailList.Any())
            {
                ValidateCrewBulkAdjustmentRequest request = new ValidateCrewBulkAdjustmentRequest();
                request.PayrollPeriodId = _importFile.PayrollPeriodId;
                request.PayItemId = _importFile.PayItemId;
                // Ids are joined with commas without removing duplicates, so a crew with three
                // rows appears three times, as in 'A,A,A,B'.
                request.PpcIds = string.Join(",", _importFile.CrewAdjustmentDetailList.Select(c => c.PeriodTransactionHeaderId)?.ToList());
                List<BulkAdjustmentExcelDetails> validationErrors = new List<BulkAdjustmentExcelDetails>();
                try
                {
                    validationErrors = await VMService.DataService.GrossPayrollServiceCoreAPI.ValidatePayrollBulkAdjustments(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                if (validationErrors != null && validationErrors.Any())
                {
                    // Navigation needs both the client object and the selected pay period.
                    if (_tempobj != null && PayPeriodListSelectedItem != null)
                    {
                        // The error list goes to RemoveInvalidAdjustments before navigation. The
                        // same list is then handed to the validation view under
                        // InvalidAdjustmentDetails.
                        RemoveInvalidAdjustments(validationErrors);
                        Dictionary<string, object> inputParameters = new Dictionary<string, object>();
                        inputParameters.Add("ClientId", _tempobj.ClientIdentifier);
                        inputParameters.Add("PayRollPeriodStartDate", PayPeriodListSelectedItem.PayPeriodStartDate);
                        inputParameters.Add("PayRollPeriodEndDate", PayPeriodListSelectedItem.PayPeriodEndDate);
                        inputParameters.Add("PayId", PayPeriodListSelectedItem.PayId);
                        // The pay item id read from the sheet is passed under the key PsnId.
                        inputParameters.Add("PsnId", _importFile.PayItemId);
                        inputParameters.Add("InvalidAdjustmentDetails", validationErrors);
                        VMService.ModuleNavigationService.GrossPayroll.NavigateImportBulkAdjustmentVallidation(this.NavigationContext, inputParameters);
                    }
                }
                else
                {
                    ShowImportedTotalAndImport();
                }
            }
        }
        #endregion
    }
}
