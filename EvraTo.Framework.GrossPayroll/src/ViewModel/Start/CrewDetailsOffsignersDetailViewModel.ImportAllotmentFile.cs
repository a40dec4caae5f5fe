/*
 * Reads a user-chosen Excel allotment workbook and turns it into an ImportCrewAllotmentRequest for
 * the crew row selected in the offsigner grid. ImportAllotments checks the template marker and the
 * payroll period on the first sheet. It asks the service whether the file identifier was already
 * imported for that period and, after a Yes/No confirmation if it was, hands off to
 * ImportAllotmentFile. That method reads allotment, payment-card and summary sheets by fixed cell
 * positions and compares crew ids with the payroll include/exclude list, possibly asking for a
 * second confirmation. ImportAllotmentsAfterDuplicateCheck then asks for duplicates and either
 * opens a duplicate review view with continue and cancel callbacks or goes on to validation. The
 * fields _importAllotmentFile, _selectedClient and the list counts are written by earlier steps
 * and read by later ones.
 */
using GalaSoft.MvvmLight.CommandWpf;
using Spire.Xls;
using Spire.Xls.Core;
using Spire.Xls.Core.Spreadsheet;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Documents;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.View;
using EvraTo.Framework.Resource.Properties;
using EvraTo.Framework.GrossPayroll;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    public partial class CrewDetailsOffsignersDetailViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Import the allotment crew list
        /// </summary>
        private async void ImportAllotments()
        {
            // Raises the busy indicator, which is paired with the RemoveIsBusy call at the end of
            // this method.
            AddIsBusy();
            Workbook importedWorkbook = new Workbook();
            // A fresh request is created for each import so values from an earlier file are not
            // carried into this one; the later steps fill and read this same field.
            _importAllotmentFile = new ImportCrewAllotmentRequest();
            var importErrors = string.Empty;
            //Browse and read the excel template
            importedWorkbook = ImportExcelFile(out importErrors);
            if (!string.IsNullOrWhiteSpace(importErrors))
            {
                VMService.DialogService.Alert(importErrors);
            }
            else
            {
                // The import only goes on if a workbook exists with at least one visible sheet and
                // the offsigner grid exists; otherwise the method just drops the busy indicator.
                if (importedWorkbook != null && importedWorkbook.Worksheets.Any(x => x.Visibility == WorksheetVisibility.Visible) && OffsignerCrewList != null)
                {
                    // Holds only the visible sheets, in workbook order, so its index 0 is the
                    // first visible sheet, which differs from Worksheets[0] when leading sheets
                    // are hidden.
                    var visibleWorkBooks = importedWorkbook.Worksheets.Where(x => x.Visibility == WorksheetVisibility.Visible).ToList();
                    // Spire indexers take a 1-based row and then a column, so this is the top-left
                    // cell of the first sheet, which holds the template marker compared below.
                    string templateId = importedWorkbook.Worksheets[0][1, 1].Value;
                    var isFileExists = false;

                    if (!string.IsNullOrWhiteSpace(templateId) && templateId == ExportTemplateTypes.Allotment_Template.GetKeyValue())
                    {
                        // Row 2, column 1 of the first sheet carries the payroll period id; row 1,
                        // column 2 of the first visible sheet carries the identifier used to
                        // detect a file imported twice.
                        _importAllotmentFile.PayrollPeriodId = importedWorkbook.Worksheets[0][2, 1].Value;
                        _importAllotmentFile.FileIdentifier = visibleWorkBooks[0][1, 2].Value;
                        // Only the first selected row is used, even when several are selected; it
                        // is null when nothing is selected.
                        _selectedClient = (from row in OffsignerCrewList.SelectedItems select row).FirstOrDefault();

                        // The server check runs only with a selected row, both ids present and the
                        // sheet's period equal to the row's PayId; otherwise isFileExists stays
                        // false and ImportAllotmentFile repeats the period check and shows its own
                        // warning.
                        if (_selectedClient != null && !string.IsNullOrWhiteSpace(_importAllotmentFile.FileIdentifier) && !string.IsNullOrWhiteSpace(_importAllotmentFile.PayrollPeriodId) && _importAllotmentFile.PayrollPeriodId == _selectedClient.PayId)
                        {
                            isFileExists = await CheckIfFileExists(_importAllotmentFile.PayrollPeriodId, _importAllotmentFile.FileIdentifier);
                        }

                        if (isFileExists)
                        {
                            // A file already known for this period needs the user's confirmation;
                            // answering No just closes the dialog and nothing is imported.
                            var dialogParameters = new DialogParameters()
                            {
                                OkButtonContent = "Yes",
                                CancelButtonContent = "No",
                                Content = "This Allotment file has already been imported for the payroll. Do you want to import again?",
                                Closed = async (response) =>
                                {
                                    // The response is compared with true, so only an explicit Yes
                                    // goes on; a null or false answer imports nothing.
                                    if (response==true)
                                    {
                                        ImportAllotmentFile(visibleWorkBooks, importedWorkbook);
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
                        // Reached when the marker cell is blank or holds a different template key.
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Invalid template file.");
                    }

                }
            }
            RemoveIsBusy();
        }

        /// <summary>
        /// Checks whether the allotment file has already been imported for the payroll
        /// </summary>
        /// <param name="payrollPeriodId">The payroll period id</param>
        /// <param name="fileIdentifier">The file identifier</param>
        /// <returns>True if the file was already imported</returns>
        private async Task<bool> CheckIfFileExists(string payrollPeriodId, string fileIdentifier)
        {
            // Starts as false so that a cancelled request reports the file as not yet imported.
            bool isFileExists = false;
            // The busy indicator is raised here and dropped in finally, so cancellation or another
            // exception still restores it.
            AddIsBusy();
            try
            {
                // The service takes the file identifier first and the payroll period id second,
                // the reverse of this method's own parameter order.
                isFileExists = await VMService.DataService.GrossPayrollServiceCoreAPI.CheckIfAllotmentFileImported(fileIdentifier, payrollPeriodId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // Only OperationCanceledException is swallowed; any other exception from the service
            // leaves this method after the finally block.
            return isFileExists;
        }

        /// <summary>
        /// Imports allotment file
        /// </summary>
        /// <param name="visibleWorkBooks">Gets or sets the visible work books</param>
        private async void ImportAllotmentFile(List<IWorksheet> visibleWorkBooks, Workbook importedWorkbook)
        {
            // The guard is repeated because this method is also reached from the confirmation
            // callback; a missing selection or a period that differs from the selected row's PayId
            // leads to the warning at the end.
            if (_selectedClient != null && !string.IsNullOrWhiteSpace(_importAllotmentFile.PayrollPeriodId) && _importAllotmentFile.PayrollPeriodId == _selectedClient.PayId)
            {
                List<PayrollCrewIncludeExcludeDetail> includeExcludePayroll = null;

                try
                {
                    // Loads the include/exclude entries for the selected pay period; on
                    // cancellation the list stays null and both crew comparisons below are
                    // skipped.
                    includeExcludePayroll = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPRIncludeExcludePpcIdList(_selectedClient.PayId, null, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                { }

                // Header values always come from Worksheets[0] whether or not it is visible:
                // client id at row 3 column 1, vessel id at row 4 column 1, currency at row 4
                // column 9.
                _importAllotmentFile.ClientId = importedWorkbook.Worksheets[0][3, 1].Value;
                _importAllotmentFile.VesselId = importedWorkbook.Worksheets[0][4, 1].Value;
                _importAllotmentFile.Currency = importedWorkbook.Worksheets[0][4, 9].Value;
                // Both lists are replaced on every call, so an import repeated after Yes starts
                // from empty lists.
                _importAllotmentFile.CrewAllotmentDetailList = new List<PayrollCrewAllotmentDetails>();
                _importAllotmentFile.CrewAllotmentPaymentCardDetailsList = new List<PayrollCrewAllotmentPaymentCardDetails>();

                // Sheets are addressed by position: 0 fixed allotments, 1 external allotments, 2
                // all-pay rows, 3 payment cards, 4 summary; each hidden sheet is skipped whole.
                if (importedWorkbook.Worksheets[0].Visibility == WorksheetVisibility.Visible)
                {
                    //Take allotment list according to Allotment Pay Scale Item
                    for (int rowvalue = 7; rowvalue <= importedWorkbook.Worksheets[0].Rows.Count(); rowvalue++)
                    {
                        var crewDetail = new PayrollCrewAllotmentDetails();
                        // Data rows start at row 7, and the first row with a blank column 1 ends
                        // the loop, so rows after a gap are never read.
                        crewDetail.PPC_Id = importedWorkbook.Worksheets[0][rowvalue, 1].Value;
                        if (string.IsNullOrWhiteSpace(crewDetail.PPC_Id))
                        {
                            break;
                        }
                        // A failed parse leaves amount at 0, which goes to CheckAmount like any
                        // other value; only rows it accepts are added.
                        decimal.TryParse(importedWorkbook.Worksheets[0][rowvalue, 15].Value, out decimal amount);
                        crewDetail.AllotmentAmount = amount;
                        if (CheckAmount(crewDetail.AllotmentAmount))
                        {
                            crewDetail.CAL_Id = importedWorkbook.Worksheets[0][rowvalue, 2].Value;
                            crewDetail.BeneficiaryAccountName = importedWorkbook.Worksheets[0][rowvalue, 18].Value;
                            crewDetail.BeneficiaryAccountCurrency = importedWorkbook.Worksheets[0][rowvalue, 21].Value;
                            // Every accepted row from this sheet is marked as a fixed allotment
                            // and typed with the Fixed_allotment description.
                            crewDetail.AdjustmentTypeName = DeductionColumnSortOrder.Fixed_allotment.GetDescription();
                            crewDetail.IsFixedAllotment = true;

                            _importAllotmentFile.CrewAllotmentDetailList.Add(crewDetail);
                        }
                    }
                }

                if (importedWorkbook.Worksheets[1].Visibility == WorksheetVisibility.Visible)
                {
                    //Take allotment list external allotment
                    for (int rowvalue = 7; rowvalue <= importedWorkbook.Worksheets[1].Rows.Count(); rowvalue++)
                    {
                        var crewDetail = new PayrollCrewAllotmentDetails();
                        crewDetail.PPC_Id = importedWorkbook.Worksheets[1][rowvalue, 1].Value;
                        if (string.IsNullOrWhiteSpace(crewDetail.PPC_Id))
                        {
                            break;
                        }
                        // This sheet's columns differ from the first sheet: amount is in 14,
                        // account name in 15 and currency in 18.
                        decimal.TryParse(importedWorkbook.Worksheets[1][rowvalue, 14].Value, out decimal amount);
                        crewDetail.AllotmentAmount = amount;
                        if (CheckAmount(crewDetail.AllotmentAmount))
                        {
                            crewDetail.CAL_Id = importedWorkbook.Worksheets[1][rowvalue, 2].Value;
                            crewDetail.BeneficiaryAccountName = importedWorkbook.Worksheets[1][rowvalue, 15].Value;
                            crewDetail.BeneficiaryAccountCurrency = importedWorkbook.Worksheets[1][rowvalue, 18].Value;
                            // Every accepted row here is non-fixed and typed with the Allotment
                            // description.
                            crewDetail.AdjustmentTypeName = DeductionColumnSortOrder.Allotment.GetDescription();
                            crewDetail.IsFixedAllotment = false;

                            _importAllotmentFile.CrewAllotmentDetailList.Add(crewDetail);
                        }
                    }
                }

                if (importedWorkbook.Worksheets[2].Visibility == WorksheetVisibility.Visible)
                {
                    //Take all-pay allotment list
                    for (int rowvalue = 7; rowvalue <= importedWorkbook.Worksheets[2].Rows.Count(); rowvalue++)
                    {
                        var crewDetail = new PayrollCrewAllotmentDetails();
                        crewDetail.PPC_Id = importedWorkbook.Worksheets[2][rowvalue, 1].Value;
                        if (string.IsNullOrWhiteSpace(crewDetail.PPC_Id))
                        {
                            break;
                        }
                        // Unlike the first two sheets, all columns are copied before the amount
                        // check, and the adjustment type comes from each row rather than from the
                        // sheet.
                        crewDetail.Crew_Id = importedWorkbook.Worksheets[2][rowvalue, 2].Value;
                        decimal.TryParse(importedWorkbook.Worksheets[2][rowvalue, 18].Value, out decimal amount);
                        crewDetail.AllotmentAmount = amount;
                        crewDetail.BeneficiaryAccountName = importedWorkbook.Worksheets[2][rowvalue, 19].Value;
                        crewDetail.BeneficiaryAccountNumber = importedWorkbook.Worksheets[2][rowvalue, 20].Value;
                        crewDetail.BeneficiaryBank = importedWorkbook.Worksheets[2][rowvalue, 21].Value;
                        crewDetail.BeneficiaryAccountCurrency = importedWorkbook.Worksheets[2][rowvalue, 22].Value;
                        crewDetail.BeneficiaryBankBranch = importedWorkbook.Worksheets[2][rowvalue, 23].Value;
                        crewDetail.BeneficiaryBankSwiftCode = importedWorkbook.Worksheets[2][rowvalue, 24].Value;
                        crewDetail.TransactionComments = importedWorkbook.Worksheets[2][rowvalue, 26].Value;
                        crewDetail.BeneficiaryCountryId = importedWorkbook.Worksheets[2][rowvalue, 27].Value;
                        var payCenterName = importedWorkbook.Worksheets[2][rowvalue, 16].Value;
                        var adjustmentTypeName = importedWorkbook.Worksheets[2][rowvalue, 17].Value;
                        var payCenterId = importedWorkbook.Worksheets[2][rowvalue, 28].Value;
                        var adjustmentTypeId = importedWorkbook.Worksheets[2][rowvalue, 29].Value;
                        crewDetail.PayCenterName = payCenterName;
                        crewDetail.AdjustmentTypeName = adjustmentTypeName;
                        crewDetail.PayCenterId = payCenterId;
                        crewDetail.AdjustmentTypeId = adjustmentTypeId;
                        // A row counts as fixed only if its type id equals the Fixed_Allotment key
                        // and its type name equals the Fixed_allotment description; a matching id
                        // with a differently worded name gives false.
                        crewDetail.IsFixedAllotment = !string.IsNullOrWhiteSpace(adjustmentTypeId) && !string.IsNullOrWhiteSpace(adjustmentTypeName) 
                                                        && string.Equals(adjustmentTypeId, AllotmentPayScaleItem.Fixed_Allotment.GetKeyValue())
                                                        && string.Equals(adjustmentTypeName, DeductionColumnSortOrder.Fixed_allotment.GetDescription());

                        if (CheckAmount(crewDetail.AllotmentAmount))
                        {
                            _importAllotmentFile.CrewAllotmentDetailList.Add(crewDetail);
                        }
                    }
                }

                if (importedWorkbook.Worksheets[3].Visibility == WorksheetVisibility.Visible)
                {
                    //Take all-payment card allotment list
                    for (int rowvalue = 7; rowvalue <= importedWorkbook.Worksheets[3].Rows.Count(); rowvalue++)
                    {
                        var paymentCardDetails = new PayrollCrewAllotmentPaymentCardDetails();
                        // Payment-card rows go to their own list and are keyed by PpcId, so they
                        // take no part in the exclusion check below.
                        paymentCardDetails.PpcId = importedWorkbook.Worksheets[3][rowvalue, 1].Value;
                        if (string.IsNullOrWhiteSpace(paymentCardDetails.PpcId))
                        {
                            break;
                        }
                        decimal.TryParse(importedWorkbook.Worksheets[3][rowvalue, 14].Value, out decimal amount);
                        paymentCardDetails.AllotmentAmount = amount;

                        if (CheckAmount(paymentCardDetails.AllotmentAmount))
                        {
                            paymentCardDetails.CpcId = importedWorkbook.Worksheets[3][rowvalue, 2].Value;
                            paymentCardDetails.Provider = importedWorkbook.Worksheets[3][rowvalue, 15].Value;
                            paymentCardDetails.Identifier = importedWorkbook.Worksheets[3][rowvalue, 16].Value;
                            paymentCardDetails.Currency = importedWorkbook.Worksheets[3][rowvalue, 17].Value;
                            _importAllotmentFile.CrewAllotmentPaymentCardDetailsList.Add(paymentCardDetails);
                        }
                    }
                }

                List<string> crewsInExcel = new List<string>();
                //Take crew list from Summary Sheet
                if (importedWorkbook.Worksheets[4].Visibility == WorksheetVisibility.Visible)
                {
                    
                    // The summary sheet has data from row 2; a hidden summary leaves crewsInExcel
                    // empty, which skips the not-in-excel check further down.
                    for (int rowvalue = 2; rowvalue <= importedWorkbook.Worksheets[4].Rows.Count(); rowvalue++)
                    {
                        var ppc_Id = importedWorkbook.Worksheets[4][rowvalue, 1].Value;
                        if (string.IsNullOrWhiteSpace(ppc_Id))
                        {
                            break;
                        }

                        // Ids are kept once each, compared by exact, case-sensitive string
                        // equality.
                        if (!crewsInExcel.Any(crew => crew.Equals(ppc_Id)))
                        {
                            crewsInExcel.Add(ppc_Id);
                        }
                        
                    }                    
                }

                // The distinct crew ids among accepted rows from the first three sheets;
                // payment-card rows add nothing here.
                List<string> crewsAvailableForImport = _importAllotmentFile.CrewAllotmentDetailList.Select(x => x.PPC_Id).Distinct().ToList();

                // The counts are stored in fields so they outlive this method.
                _crewAllotmentDetailListCount = _importAllotmentFile.CrewAllotmentDetailList.Count;
                _crewAllotmentPaymentCardDetailsListCount = _importAllotmentFile.CrewAllotmentPaymentCardDetailsList.Count;
                var numberOfCrew = 1;
                var crewNotInExcel = string.Empty;

                // Cleared so a message from an earlier import is not reused; it is set again only
                // when an excluded crew member has accepted rows in this file.
                _excludedCrewForImportMessage = null;

                // For example, if crew P1 has an accepted allotment row and the include/exclude
                // list marks P1 as excluded, P1's name goes into the message.
                if (_importAllotmentFile.CrewAllotmentDetailList != null && includeExcludePayroll != null && crewsAvailableForImport != null
                    && crewsAvailableForImport.Any() && includeExcludePayroll.Any(x => x.IsExcluded && crewsAvailableForImport.Contains(x.PpcId)))
                {
                    var excludedCrewList = string.Empty;

                    foreach (var item in includeExcludePayroll.Where(x => x.IsExcluded && crewsAvailableForImport.Contains(x.PpcId)))
                    {
                        // Each line reads "n. Last, First Middle"; a blank last name drops that
                        // part and its comma, and a blank first name leaves only the middle name.
                        excludedCrewList += numberOfCrew++ + ". " + Convert.ToString((!string.IsNullOrWhiteSpace(item.CrewLastName) ? item.CrewLastName + ", " : "") + (!string.IsNullOrWhiteSpace(item.CrewFirstName) ? item.CrewFirstName + " " + item.CrewMiddleName : item.CrewMiddleName)) + "\n";
                    }

                    _excludedCrewForImportMessage = string.Format("Operation has not been performed for the following crew(s) as they have been excluded for the current pay period: \n\n{0}", excludedCrewList);
                }

                if (_importAllotmentFile.CrewAllotmentDetailList != null && includeExcludePayroll != null && crewsInExcel != null
                     && crewsInExcel.Any() && includeExcludePayroll.Any(x => !x.IsExcluded && !crewsInExcel.Contains(x.PpcId)))
                {
                    // Numbering restarts at 1 for this second list.
                    numberOfCrew = 1;

                    // Lists crew who are included in the payroll but absent from the summary
                    // sheet; here each entry is prefixed with a newline instead of ending with
                    // one.
                    foreach (var item in includeExcludePayroll.Where(x => !x.IsExcluded && !crewsInExcel.Contains(x.PpcId)))
                    {
                        crewNotInExcel += "\n" + numberOfCrew++ + ". " + Convert.ToString((!string.IsNullOrWhiteSpace(item.CrewLastName) ? item.CrewLastName + ", " : "") + (!string.IsNullOrWhiteSpace(item.CrewFirstName) ? item.CrewFirstName + " " + item.CrewMiddleName : item.CrewMiddleName));
                    }
                }

                // Any such crew triggers a confirmation: Yes goes on to the duplicate check, No
                // drops the busy indicator and stops.
                if (!string.IsNullOrWhiteSpace(crewNotInExcel))
                {
                    var dialogParameters = new DialogParameters()
                    {
                        OkButtonContent = "Yes",
                        CancelButtonContent = "No",
                        Content = string.Format("Below listed crew(s) are active in payroll but not in excel:\n{0}", crewNotInExcel + "\n\nAre you sure you want to continue?"),
                        Closed = async (response) =>
                        {
                            if (response == true)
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
                // The period is shown as two short dates joined by " to ", and the vessel name is
                // blank when no row is selected.
                VMService.DialogService.AlertOnUI(MessageType.Warning, string.Format("Invalid file format for pay period '{0}' of vessel '{1}'.", _startDate.Value.ToShortDateString() + " to " + _endDate.Value.ToShortDateString(), _selectedClient?.VesselName));
            }

        }

        /// <summary>
        /// Imports the valid allotments once user confirmation
        /// </summary>
        private async Task ImportAllotmentsAfterDuplicateCheck()
        {
            // Only OperationCanceledException from the service call below is swallowed.
            if (_importAllotmentFile != null)
            {
                // Set to an empty list first, so a cancelled call counts as no duplicates and
                // leads straight to validation.
                _duplicateAllotmentDetails = new List<AllotmentValidationResponse>();
                try
                {
                    _duplicateAllotmentDetails = await VMService.DataService.GrossPayrollServiceCoreAPI.GetDuplicateAllotmentsWhileImport(_importAllotmentFile, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                { }

                // When duplicates are found, the next step is left to the review view's callbacks
                // rather than continuing here.
                if (_duplicateAllotmentDetails != null && _duplicateAllotmentDetails.Any())
                {
                    if (_selectedClient != null)
                    {
                        // Continuing from the review view runs CheckImportValidations and
                        // cancelling runs RemoveDuplicateAllotmentsAndPaymentCards; both are
                        // passed in as the OnClosed and OnCloseAction parameters.
                        _onContinueDuplicateAllotmentPopup = new Action(CheckImportValidations);
                        _onCancelDuplicateAllotmentPopup = new Action(RemoveDuplicateAllotmentsAndPaymentCards);
                        // The review view receives the selected row's client and pay ids, the
                        // period dates and the duplicate list.
                        var inputParameter = new Dictionary<string, object>()
                        {
                            { "ClientId", _selectedClient.ClientId },
                            { "PayRollPeriodStartDate", _startDate.Value },
                            { "PayRollPeriodEndDate", _endDate.Value },
                            { "PayId", _selectedClient.PayId},
                            { "InvalidAllotmentDetails", _duplicateAllotmentDetails},
                            { "OnClosed", _onContinueDuplicateAllotmentPopup },
                            { "OnCloseAction", _onCancelDuplicateAllotmentPopup }
                        };
                        VMService.ModuleNavigationService.GrossPayroll.NavigateDuplicateImportAllotments(NavigationContext, inputParameter);
                    }
                }
                else
                {
                    // Set to null, not left empty, before validation is run directly.
                    _duplicateAllotmentDetails = null;
                    await ImportAllotmentsAfterValidation();
                }
            }
        }
    }
}
