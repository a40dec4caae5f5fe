/*
 * Imports a crew allotment Excel workbook for the single selected payroll row and hands the parsed
 * request to the allotment services. ImportAllotments checks the template marker and the pay
 * period in the workbook, asks the service whether the file was already imported, and then calls
 * ImportAllotmentFile. ImportAllotmentFile reads the first five sheets into the shared
 * _importAllotmentFile request, builds messages about excluded and missing crew, and passes to
 * ImportAllotmentsAfterDuplicateCheck. The fields _importAllotmentFile, _selectedClient,
 * _duplicateAllotmentDetails and _excludedCrewForImportMessage carry state between these steps and
 * the dialog callbacks, so each step reads what the one before it set.
 */
#region USING DIRECTIVES

using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using GalaSoft.MvvmLight.Command;
using Unity;
using Spire.Xls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

#endregion

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    public partial class AwaitingReviewInOfficeViewModel : BaseNavigationViewModel
    {
        #region Functions

        /// <summary>
        /// Import is allowed only when one row is selected, at least one selected row has no
        /// allotment file yet (option null or NoAllotmentCreated), and no selected row has its
        /// vessel onboard; a null IsVesselOnboard counts as not onboard.
        /// </summary>
        private bool CanImportAllotment()
        {
            return EarningDeductionList != null
                && EarningDeductionList.SelectedItemCount == 1
                && EarningDeductionList.SelectedItems != null
                && EarningDeductionList.SelectedItems.Any(x => (x.AllotmentFileOption == null || x.AllotmentFileOption == (int)AllotmentFileOption.NoAllotmentCreated))
                && !EarningDeductionList.SelectedItems.Any(x => x.IsVesselOnboard.GetValueOrDefault());
        }

        /// <summary>
        /// Entry point for the import command. A file counts as an allotment template only when
        /// cell (1,1) of the first sheet holds the PayrollAllotments key; any other file gets the
        /// "Invalid template file." error.
        /// </summary>
        private async void ImportAllotments()
        {
            AddIsBusy();
            Workbook importedWorkbook = new Workbook();
            _importAllotmentFile = new ImportCrewAllotmentRequest();
            string importErrors;
            // Any text in importErrors stops the import, and only that message is shown.
            importedWorkbook = ImportExcelFile(out importErrors);
            if (!string.IsNullOrWhiteSpace(importErrors))
            {
                VMService.DialogService.Alert(importErrors);
            }
            else if (importedWorkbook != null && importedWorkbook.Worksheets.Any(x => x.Visibility == WorksheetVisibility.Visible) && EarningDeductionList != null)
            {
                // Only visible sheets are gathered here; the file identifier is read from the
                // first of them, which need not be sheet 0.
                List<Spire.Xls.Core.IWorksheet> visibleWorkBooks = importedWorkbook.Worksheets.Where(x => x.Visibility == WorksheetVisibility.Visible).ToList();
                // Spire.Xls cells are addressed as [row, column] from 1, so [1, 1] is A1 and [2,
                // 1] below is A2.
                string templateId = importedWorkbook.Worksheets[0][1, 1].Value;
                bool isFileExists = false;
                if (!string.IsNullOrWhiteSpace(templateId) && templateId == EnumsHelper.GetKeyValue(ExportTemplateTypes.PayrollAllotments))
                {
                    _importAllotmentFile.PayrollPeriodId = importedWorkbook.Worksheets[0][2, 1].Value;
                    _importAllotmentFile.FileIdentifier = visibleWorkBooks[0][1, 2].Value;
                    _selectedClient = EarningDeductionList.SelectedItems.FirstOrDefault();
                    // The service check runs only when the workbook's pay period matches the
                    // selected row's PayId. On a mismatch isFileExists stays false, and
                    // ImportAllotmentFile then reports the invalid file format because it tests
                    // the same condition.
                    if (_selectedClient != null && !string.IsNullOrWhiteSpace(_importAllotmentFile.FileIdentifier)
                        && !string.IsNullOrWhiteSpace(_importAllotmentFile.PayrollPeriodId)
                        && _importAllotmentFile.PayrollPeriodId == _selectedClient.PayId)
                    {
                        isFileExists = await CheckIfFileExists(_importAllotmentFile.PayrollPeriodId, _importAllotmentFile.FileIdentifier);
                    }
                    if (isFileExists)
                    {
                        // An earlier import of the same file and period is not blocked: "Yes"
                        // imports again, and "No" ends here with nothing imported.
                        DialogParameters dialogParameters = new DialogParameters
                        {
                            OkButtonContent = "Yes",
                            CancelButtonContent = "No",
                            Content = "This Allotment file has already been imported for the payroll. Do you want to import again?",
                            Closed = async (response) =>
                            {
                                if (response != null && response.Value == true)
                                {
                                    ImportAllotmentFile(visibleWorkBooks, importedWorkbook);
                                }
                                else
                                {
                                    return;
                                }
                            }
                        };
                        VMService.DialogService.Confirm(dialogParameters);
                    }
                    else
                    {
                        ImportAllotmentFile(visibleWorkBooks, importedWorkbook);
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Invalid template file.");
                }
            }
            // This runs as soon as the dialog is shown or ImportAllotmentFile returns at its first
            // await, because neither of those is awaited.
            RemoveIsBusy();
        }

        /// <summary>
        /// Asks the service whether this file identifier was already imported for the pay period. A
        /// cancelled request is caught and gives false, so a cancelled check is treated as "not
        /// imported yet". Other exceptions go to the caller.
        /// </summary>
        private async Task<bool> CheckIfFileExists(string payrollPeriodId, string fileIdentifier)
        {
            bool isFileExists = false;
            AddIsBusy();
            try
            {
                isFileExists = await VMService.DataService.GrossPayrollServiceCoreAPI.CheckIfAllotmentFileImported(fileIdentifier, payrollPeriodId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // The finally pairs this call with the AddIsBusy above, so the busy indicator is
                // released on success, on cancellation and on error.
                RemoveIsBusy();
            }
            return isFileExists;
        }

        /// <summary>
        /// Builds the import request from the workbook and decides which crew warnings to show.
        /// Each data sheet is read from row 7 down and stops at the first row whose column 1 (the
        /// PPC id) is blank, so rows after a gap are never read. The code expects at least five
        /// worksheets, reached by the indexes 0 to 4.
        /// </summary>
        private async void ImportAllotmentFile(List<Spire.Xls.Core.IWorksheet> visibleWorkBooks, Workbook importedWorkbook)
        {
            // This repeats the pay period check from ImportAllotments, because this method is also
            // called when that check was skipped.
            if (_selectedClient != null && !string.IsNullOrWhiteSpace(_importAllotmentFile.PayrollPeriodId)
                && _importAllotmentFile.PayrollPeriodId == _selectedClient.PayId)
            {
                List<PayrollCrewIncludeExcludeDetail> includeExcludePayroll = null;
                try
                {
                    // If this call is cancelled, includeExcludePayroll stays null, and both crew
                    // comparisons below are skipped.
                    includeExcludePayroll = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPRIncludeExcludePpcIdList(_selectedClient.PayId, null, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                // Header cells on the first sheet: client in A3, vessel in A4, currency in I4 (row
                // 4, column 9).
                _importAllotmentFile.ClientId = importedWorkbook.Worksheets[0][3, 1].Value;
                _importAllotmentFile.VesselId = importedWorkbook.Worksheets[0][4, 1].Value;
                _importAllotmentFile.Currency = importedWorkbook.Worksheets[0][4, 9].Value;
                // Both lists are created anew here, so nothing from an earlier import is left in
                // the reused request object.
                _importAllotmentFile.CrewAllotmentDetailList = new List<PayrollCrewAllotmentDetails>();
                _importAllotmentFile.CrewAllotmentPaymentCardDetailsList = new List<PayrollCrewAllotmentPaymentCardDetails>();
                if (importedWorkbook.Worksheets[0].Visibility == WorksheetVisibility.Visible)
                {
                    for (int i = 7; i <= importedWorkbook.Worksheets[0].Rows.Count(); i++)
                    {
                        PayrollCrewAllotmentDetails crewDetail = new PayrollCrewAllotmentDetails();
                        crewDetail.PPC_Id = importedWorkbook.Worksheets[0][i, 1].Value;
                        if (string.IsNullOrWhiteSpace(crewDetail.PPC_Id))
                        {
                            break;
                        }
                        // When the cell can't be parsed, TryParse gives 0, so CheckAmount rejects
                        // the row. For example, a blank cell or the text "n/a" drops the row
                        // without any error.
                        Decimal.TryParse(importedWorkbook.Worksheets[0][i, 15].Value, out decimal amount);
                        crewDetail.AllotmentAmount = amount;
                        // Only rows with an amount are kept. Negative amounts pass, because the
                        // check only rules out zero.
                        if (CheckAmount(crewDetail.AllotmentAmount))
                        {
                            crewDetail.CAL_Id = importedWorkbook.Worksheets[0][i, 2].Value;
                            crewDetail.BeneficiaryAccountName = importedWorkbook.Worksheets[0][i, 18].Value;
                            crewDetail.BeneficiaryAccountCurrency = importedWorkbook.Worksheets[0][i, 21].Value;
                            // Sheet 0 rows are always labelled as fixed allotments, with
                            // IsFixedAllotment true.
                            crewDetail.AdjustmentTypeName = EnumsHelper.GetDescription(DeductionColumnSortOrder.FixedAllotments);
                            crewDetail.IsFixedAllotment = true;

                            _importAllotmentFile.CrewAllotmentDetailList.Add(crewDetail);
                        }
                    }
                }
                // Sheet 1 has the same layout one column to the left (amount in column 14, not
                // 15). Its rows are always fixed payments, with IsFixedAllotment false.
                if (importedWorkbook.Worksheets[1].Visibility == WorksheetVisibility.Visible)
                {
                    for (int i = 7; i <= importedWorkbook.Worksheets[1].Rows.Count(); i++)
                    {
                        PayrollCrewAllotmentDetails crewDetail = new PayrollCrewAllotmentDetails();
                        crewDetail.PPC_Id = importedWorkbook.Worksheets[1][i, 1].Value;
                        if (string.IsNullOrWhiteSpace(crewDetail.PPC_Id))
                        {
                            break;
                        }
                        Decimal.TryParse(importedWorkbook.Worksheets[1][i, 14].Value, out decimal amount);
                        crewDetail.AllotmentAmount = amount;
                        if (CheckAmount(crewDetail.AllotmentAmount))
                        {
                            crewDetail.CAL_Id = importedWorkbook.Worksheets[1][i, 2].Value;
                            crewDetail.BeneficiaryAccountName = importedWorkbook.Worksheets[1][i, 15].Value;
                            crewDetail.BeneficiaryAccountCurrency = importedWorkbook.Worksheets[1][i, 18].Value;
                            crewDetail.AdjustmentTypeName = EnumsHelper.GetDescription(DeductionColumnSortOrder.FixedPayments);
                            crewDetail.IsFixedAllotment = false;

                            _importAllotmentFile.CrewAllotmentDetailList.Add(crewDetail);
                        }
                    }
                }
                // Sheet 2 carries full beneficiary bank details and its own pay centre and
                // adjustment type for each row, so its type is taken from the file and not fixed
                // by the sheet.
                if (importedWorkbook.Worksheets[2].Visibility == WorksheetVisibility.Visible)
                {
                    for (int i = 7; i <= importedWorkbook.Worksheets[2].Rows.Count(); i++)
                    {
                        PayrollCrewAllotmentDetails crewDetail = new PayrollCrewAllotmentDetails();
                        crewDetail.PPC_Id = importedWorkbook.Worksheets[2][i, 1].Value;
                        if (string.IsNullOrWhiteSpace(crewDetail.PPC_Id))
                        {
                            break;
                        }
                        crewDetail.Crew_Id = importedWorkbook.Worksheets[2][i, 2].Value;
                        Decimal.TryParse(importedWorkbook.Worksheets[2][i, 18].Value, out decimal amount);
                        crewDetail.AllotmentAmount = amount;
                        crewDetail.BeneficiaryAccountName = importedWorkbook.Worksheets[2][i, 19].Value;
                        crewDetail.BeneficiaryAccountNumber = importedWorkbook.Worksheets[2][i, 20].Value;
                        crewDetail.BeneficiaryBank = importedWorkbook.Worksheets[2][i, 21].Value;
                        crewDetail.BeneficiaryAccountCurrency = importedWorkbook.Worksheets[2][i, 22].Value;
                        crewDetail.BeneficiaryBankBranch = importedWorkbook.Worksheets[2][i, 23].Value;
                        crewDetail.BeneficiaryBankSwiftCode = importedWorkbook.Worksheets[2][i, 24].Value;
                        crewDetail.TransactionComments = importedWorkbook.Worksheets[2][i, 26].Value;
                        crewDetail.BeneficiaryCountryId = importedWorkbook.Worksheets[2][i, 27].Value;
                        string payCenterName = importedWorkbook.Worksheets[2][i, 16].Value;
                        string adjustmentTypeName = importedWorkbook.Worksheets[2][i, 17].Value;
                        string payCenterId = importedWorkbook.Worksheets[2][i, 28].Value;
                        string adjustmentTypeId = importedWorkbook.Worksheets[2][i, 29].Value;
                        crewDetail.PayCenterName = payCenterName;
                        crewDetail.AdjustmentTypeName = adjustmentTypeName;
                        crewDetail.PayCenterId = payCenterId;
                        crewDetail.AdjustmentTypeId = adjustmentTypeId;
                        // A row counts as a fixed allotment only when its adjustment type id
                        // equals the Allotment key and its type name equals the FixedAllotments
                        // description. A row with the right id but a different name gives false.
                        crewDetail.IsFixedAllotment = (!string.IsNullOrWhiteSpace(adjustmentTypeId) && !string.IsNullOrWhiteSpace(adjustmentTypeName)
                         && string.Equals(adjustmentTypeId, EnumsHelper.GetKeyValue(AllotmentPayScaleItem.Allotment))
                         && string.Equals(adjustmentTypeName, EnumsHelper.GetDescription(DeductionColumnSortOrder.FixedAllotments)));
                        // Unlike sheets 0 and 1, every field is filled before the amount check,
                        // but a row with zero amount is still dropped.
                        if (CheckAmount(crewDetail.AllotmentAmount))
                        {
                            _importAllotmentFile.CrewAllotmentDetailList.Add(crewDetail);
                        }
                    }
                }
                // Payment card rows from sheet 3 go into their own list, so the crew lists built
                // below do not include them.
                if (importedWorkbook.Worksheets[3].Visibility == WorksheetVisibility.Visible)
                {
                    for (int i = 7; i <= importedWorkbook.Worksheets[3].Rows.Count(); i++)
                    {
                        PayrollCrewAllotmentPaymentCardDetails paymentCardDetails = new PayrollCrewAllotmentPaymentCardDetails();
                        paymentCardDetails.PpcId = importedWorkbook.Worksheets[3][i, 1].Value;
                        if (string.IsNullOrWhiteSpace(paymentCardDetails.PpcId))
                        {
                            break;
                        }
                        Decimal.TryParse(importedWorkbook.Worksheets[3][i, 14].Value, out decimal amount);
                        paymentCardDetails.AllotmentAmount = amount;
                        if (CheckAmount(paymentCardDetails.AllotmentAmount))
                        {
                            paymentCardDetails.CpcId = importedWorkbook.Worksheets[3][i, 2].Value;
                            paymentCardDetails.Provider = importedWorkbook.Worksheets[3][i, 15].Value;
                            paymentCardDetails.Identifier = importedWorkbook.Worksheets[3][i, 16].Value;
                            paymentCardDetails.Currency = importedWorkbook.Worksheets[3][i, 17].Value;

                            _importAllotmentFile.CrewAllotmentPaymentCardDetailsList.Add(paymentCardDetails);
                        }
                    }
                }
                List<string> crewsInExcel = new List<string>();
                // Sheet 4 is a list of PPC ids that starts at row 2 and has no header block. Each
                // id is added once, however many rows repeat it.
                if (importedWorkbook.Worksheets[4].Visibility == WorksheetVisibility.Visible)
                {
                    for (int i = 2; i <= importedWorkbook.Worksheets[4].Rows.Count(); i++)
                    {
                        string ppc_Id = importedWorkbook.Worksheets[4][i, 1].Value;
                        if (string.IsNullOrWhiteSpace(ppc_Id))
                        {
                            break;
                        }
                        if (!crewsInExcel.Any(crew => crew.Equals(ppc_Id)))
                        {
                            crewsInExcel.Add(ppc_Id);
                        }
                    }
                }
                // Distinct crew ids from sheets 0 to 2 after the zero-amount filter; a crew listed
                // only on the payment card sheet is not in this list.
                List<string> crewsAvailableForImport = _importAllotmentFile.CrewAllotmentDetailList.Select(x => x.PPC_Id).Distinct().ToList();
                // The item counts are recorded before any service call or dialog, so they hold
                // what was parsed from this file.
                _crewAllotmentDetailListCount = _importAllotmentFile.CrewAllotmentDetailList.Count;
                _crewAllotmentPaymentCardDetailsListCount = _importAllotmentFile.CrewAllotmentPaymentCardDetailsList.Count;
                string excludedCrewList = null;
                int numberOfCrew = 1;
                string crewNotInExcel = null;
                // This is reset on every import so that a message from an earlier file does not
                // remain when no crew are excluded this time.
                _excludedCrewForImportMessage = null;

                // Builds a numbered list of crew who are excluded for the pay period but still
                // have allotment rows in the file. Nothing else is done with them here; only the
                // message is stored.
                if (_importAllotmentFile.CrewAllotmentDetailList != null && includeExcludePayroll != null && crewsAvailableForImport != null && crewsAvailableForImport.Any()
                    && includeExcludePayroll.Any(x => x.IsExcluded && crewsAvailableForImport.Contains(x.PpcId)))
                {
                    foreach (PayrollCrewIncludeExcludeDetail item in includeExcludePayroll.Where(x => x.IsExcluded && crewsAvailableForImport.Contains(x.PpcId)))
                    {
                        // Names are written as "last, first middle". For example, last "L", first
                        // "F", middle "M" gives "1. L, F M" followed by a newline, and a blank
                        // first name gives "1. L, M".
                        excludedCrewList += numberOfCrew++ + ". " + Convert.ToString((!string.IsNullOrWhiteSpace(item.CrewLastName) ? item.CrewLastName + ", " : "") + (!string.IsNullOrWhiteSpace(item.CrewFirstName) ? item.CrewFirstName + " " + item.CrewMiddleName : item.CrewMiddleName)) + "\n";
                    }
                    _excludedCrewForImportMessage = $"Operation has not been performed for the following crew(s) as they have been excluded for the current pay period: \n\n{excludedCrewList}";
                }
                // Lists crew who are included in the payroll but whose PPC id is missing from
                // sheet 4. This check runs only when sheet 4 is visible and gives at least one id;
                // an empty or hidden sheet 4 skips it.
                if (_importAllotmentFile.CrewAllotmentDetailList != null && includeExcludePayroll != null && crewsInExcel != null && crewsInExcel.Any() && includeExcludePayroll.Any(x => !x.IsExcluded && !crewsInExcel.Contains(x.PpcId)))
                {
                    // Numbering starts again at 1, because the loop above used numberOfCrew. Each
                    // entry here begins with a newline, not ends with one.
                    numberOfCrew = 1;
                    foreach (PayrollCrewIncludeExcludeDetail item in includeExcludePayroll.Where(x => !x.IsExcluded && !crewsInExcel.Contains(x.PpcId)))
                    {
                        crewNotInExcel += "\n" + numberOfCrew++ + ". " + Convert.ToString((!string.IsNullOrWhiteSpace(item.CrewLastName) ? item.CrewLastName + ", " : "") + (!string.IsNullOrWhiteSpace(item.CrewFirstName) ? item.CrewFirstName + " " + item.CrewMiddleName : item.CrewMiddleName));
                    }
                }
                // Missing crew do not block the import. The user is asked to confirm, and "No"
                // ends the flow without sending anything.
                if (!string.IsNullOrWhiteSpace(crewNotInExcel))
                {
                    DialogParameters dialogParameters = new DialogParameters
                    {
                        OkButtonContent = "Yes",
                        CancelButtonContent = "No",
                        Content = $"Below listed crew(s) are active in payroll but not in excel:\n{crewNotInExcel}" + "\n\nAre you sure you want to continue?",
                        Closed = async (response) =>
                        {
                            if (response != null && response.Value == true)
                            {
                                await ImportAllotmentsAfterDuplicateCheck();
                            }
                            else
                            {
                                RemoveIsBusy();
                                return;
                            }
                        }
                    };
                    VMService.DialogService.Confirm(dialogParameters);
                }
                else
                {
                    await ImportAllotmentsAfterDuplicateCheck();
                }
            }
            else
            {
                // Reached when the workbook's pay period is blank or does not match the selected
                // row's PayId. The message uses the current period dates and the vessel name.
                VMService.DialogService.AlertOnUI(MessageType.Error, $@"Invalid file format for pay period '{_startDate.Value.ToShortDateString() + " to " + _endDate.Value.ToShortDateString()}' of vessel '{_selectedClient.VesselName}'.");
            }
        }

        /// <summary>
        /// Treats null and zero as "no amount". For example, 0 gives false, while 0.01 and -5 give
        /// true.
        /// </summary>
        private static bool CheckAmount(decimal? amount)
        {
            return amount != null && amount != 0;
        }

        /// <summary>
        /// Sends the parsed request to the service to look for duplicate allotments. If it finds
        /// any, it opens the duplicate review screen; if not, it goes straight to
        /// ImportAllotmentsAfterValidation.
        /// </summary>
        private async Task ImportAllotmentsAfterDuplicateCheck()
        {
            if (_importAllotmentFile != null)
            {
                // This starts as an empty list so that a cancelled service call leaves no
                // duplicates. The flow then goes on to ImportAllotmentsAfterValidation as if none
                // were found.
                _duplicateAllotmentDetails = new List<AllotmentValidationResponse>();

                try
                {
                    _duplicateAllotmentDetails = await VMService.DataService.GrossPayrollServiceCoreAPI.GetDuplicateAllotmentsWhileImport(_importAllotmentFile, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                if (_duplicateAllotmentDetails != null && _duplicateAllotmentDetails.Any())
                {
                    if (_selectedClient != null)
                    {
                        // The two callbacks are kept in fields and passed to the popup. Continuing
                        // runs CheckImportValidations, and cancelling runs
                        // RemoveDuplicateAllotmentsAndPaymentCards.
                        _onContinueDuplicateAllotmentPopup = CheckImportValidations;
                        _onCancelDuplicateAllotmentPopup = RemoveDuplicateAllotmentsAndPaymentCards;
                        // The popup is given the client, the period dates, the PayId, the
                        // duplicate list and the two callbacks under fixed key names.
                        Dictionary<string, object> inputParameter = new Dictionary<string, object>()
                      {
                        { "ClientId", _selectedClient.ClientId },
                        { "PayRollPeriodStartDate", _startDate.Value },
                        { "PayRollPeriodEndDate", _endDate.Value },
                        { "PayId", _selectedClient.PayId},
                        { "InvalidAllotmentDetails", _duplicateAllotmentDetails},
                        { "OnClosed", _onContinueDuplicateAllotmentPopup},
                        { "OnCloseAction", _onCancelDuplicateAllotmentPopup }
                      };
                        VMService.ModuleNavigationService.GrossPayroll.NavigateDuplicateImportAllotments(
                              NavigationContext,
                              inputParameter);
                    }
                }
                else
                {
                    // Setting this to null records that no duplicates were found before the import
                    // goes on.
                    _duplicateAllotmentDetails = null;
                    await ImportAllotmentsAfterValidation();
                }
            }
        }

        #endregion
    }
}
