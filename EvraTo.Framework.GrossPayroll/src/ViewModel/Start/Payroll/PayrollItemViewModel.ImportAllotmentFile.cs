/*
 * Reads a multi-sheet allotment workbook into the pending import request for the selected pay
 * period, then runs it through crew and duplicate checks before handing it to
 * ImportAllotmentsAfterValidation. ImportAllotmentFile fills _importAllotmentFile from the sheets
 * and compares the crew found against the pay period's include/exclude list. It may ask the user
 * to confirm before calling ImportAllotmentsAfterDuplicateCheck. That method asks the server for
 * duplicates and, when any exist, opens a popup wired to two callbacks: CheckImportValidations
 * keeps every row, and RemoveDuplicateAllotmentsAndPaymentCards drops the duplicated rows first.
 * The methods share _importAllotmentFile and _duplicateAllotmentDetails, so they must run in that
 * order for one import.
 */
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using System;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModelBase;
using System.Threading.Tasks;
using System.Windows.Controls;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using Spire.Xls;
using Spire.Xls.Core;
using System.Windows;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    public partial class PayrollItemViewModel : DetailViewModel<ClientSetUpResponseViewModel>
    {
        /// <summary>
        /// Runs as async void, so callers cannot await it or observe its exceptions. Sheets are
        /// addressed by fixed index 0 to 4 of importedWorkbook, while the header cells come from
        /// the first entry of visibleWorkBooks.
        /// </summary>
        private async void ImportAllotmentFile(List<IWorksheet> visibleWorkBooks, Workbook importedWorkbook)
        {
            // The import only proceeds when the pay period id stored on the request is present and
            // equals the selected period's PayId; any other case falls through to the error alert
            // at the end.
            if (PayPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(_importAllotmentFile.PayrollPeriodId) && _importAllotmentFile.PayrollPeriodId == PayPeriodListSelectedItem.PayId)
            {
                // Stays null if the request is cancelled, and both crew checks below require it to
                // be non-null, so a cancelled lookup silently skips them.
                List<PayrollCrewIncludeExcludeDetail> includeExcludePayroll = null;
                try
                {
                    includeExcludePayroll = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPRIncludeExcludePpcIdList(PayPeriodListSelectedItem.PayId, default, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {

                }
                // Remembers which pay period this import belongs to.
                _importPayPeriodId = PayPeriodListSelectedItem.PayId;
                //Setting the client Id
                _importAllotmentFile.ClientId = visibleWorkBooks[0][3, 1].Value;
                //Setting the vessel Id
                _importAllotmentFile.VesselId = visibleWorkBooks[0][4, 1].Value;
                //Setting the Currency Id
                _importAllotmentFile.Currency = visibleWorkBooks[0][4, 9].Value;

                // Fresh lists are created for every import so rows from an earlier import are not
                // carried into this one.
                _importAllotmentFile.CrewAllotmentDetailList = new List<PayrollCrewAllotmentDetails>();
                _importAllotmentFile.CrewAllotmentPaymentCardDetailsList = new List<PayrollCrewAllotmentPaymentCardDetails>();

                // A hidden sheet is skipped entirely. Spire.Xls cell indexing is one-based [row,
                // column], and data rows start at row 7 on sheets 0 to 3.
                if (importedWorkbook.Worksheets[0].Visibility == WorksheetVisibility.Visible)
                {
                    // Rows.Count() bounds the scan, but the loop normally stops earlier at the
                    // first row whose column 1 is blank, so any rows after a gap are ignored.
                    for (int i = 7; i <= importedWorkbook.Worksheets[0].Rows.Count(); i++)
                    {
                        PayrollCrewAllotmentDetails crewDetail = new PayrollCrewAllotmentDetails();
                        crewDetail.PPC_Id = importedWorkbook.Worksheets[0][i, 1].Value;
                        if (string.IsNullOrWhiteSpace(crewDetail.PPC_Id))
                        {
                            break;
                        }
                        decimal amount;
                        // When parsing fails, TryParse leaves amount at 0, which CheckAmount then
                        // rejects. For example, "abc" or an empty cell gives 0 and the row is
                        // dropped, while "150.00" gives 150 and the row is kept.
                        decimal.TryParse(importedWorkbook.Worksheets[0][i, 15].Value, out amount);
                        crewDetail.AllotmentAmount = amount;

                        // Remaining columns are read only for rows with a usable amount. Rows from
                        // this sheet are always marked as fixed allotments.
                        if (CheckAmount(crewDetail.AllotmentAmount))
                        {
                            crewDetail.CAL_Id = importedWorkbook.Worksheets[0][i, 2].Value;
                            crewDetail.BeneficiaryAccountName = importedWorkbook.Worksheets[0][i, 18].Value;
                            crewDetail.BeneficiaryAccountCurrency = importedWorkbook.Worksheets[0][i, 21].Value;
                            crewDetail.AdjustmentTypeName = EnumsHelper.GetDescription(DeductionColumnSortOrder.DefinedAllotmentFixedAllotment);
                            crewDetail.IsFixedAllotment = true;
                            _importAllotmentFile.CrewAllotmentDetailList.Add(crewDetail);
                        }
                    }
                }
                // Same layout as the first sheet, but the amount, name and currency columns are
                // shifted one to the left, and rows are marked as additional (non-fixed)
                // allotments.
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
                        decimal amount;
                        decimal.TryParse(importedWorkbook.Worksheets[1][i, 14].Value, out amount);
                        crewDetail.AllotmentAmount = amount;

                        if (CheckAmount(crewDetail.AllotmentAmount))
                        {
                            crewDetail.CAL_Id = importedWorkbook.Worksheets[1][i, 2].Value;
                            crewDetail.BeneficiaryAccountName = importedWorkbook.Worksheets[1][i, 15].Value;
                            crewDetail.BeneficiaryAccountCurrency = importedWorkbook.Worksheets[1][i, 18].Value;
                            crewDetail.AdjustmentTypeName = EnumsHelper.GetDescription(DeductionColumnSortOrder.DefinedAllotmentAdditionalAllotment);
                            crewDetail.IsFixedAllotment = false;
                            _importAllotmentFile.CrewAllotmentDetailList.Add(crewDetail);
                        }
                    }
                }
                // Unlike the first two sheets, every column is read before the amount check, and
                // the pay center and adjustment type come from the row itself rather than a fixed
                // description.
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
                        decimal amount;
                        decimal.TryParse(importedWorkbook.Worksheets[2][i, 18].Value, out amount);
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
                        // A row counts as fixed only when both the adjustment type id and its name
                        // are non-blank and match the fixed-allotment key and description. For
                        // example, the right id with a different name gives false.
                        crewDetail.IsFixedAllotment = !string.IsNullOrWhiteSpace(adjustmentTypeId) && !string.IsNullOrWhiteSpace(adjustmentTypeName) && string.Equals(adjustmentTypeId, EnumsHelper.GetKeyValue(AllotmentPayScaleItem.FixedAllotment)) && string.Equals(adjustmentTypeName, EnumsHelper.GetDescription(DeductionColumnSortOrder.DefinedAllotmentFixedAllotment));

                        if (CheckAmount(crewDetail.AllotmentAmount))
                        {
                            _importAllotmentFile.CrewAllotmentDetailList.Add(crewDetail);
                        }

                    }
                }
                // Payment card rows go to a separate list with their own field names, and the card
                // provider, identifier and currency are read from columns 15 to 17.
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
                        decimal amount;
                        decimal.TryParse(importedWorkbook.Worksheets[3][i, 14].Value, out amount);
                        paymentCardDetails.AllotmentAmount = amount;

                        if (CheckAmount(paymentCardDetails.AllotmentAmount))
                        {
                            paymentCardDetails.CpcId = importedWorkbook.Worksheets[3][i, 2].Value;
                            paymentCardDetails.Provider = importedWorkbook.Worksheets[3][i, 15].Value;
                            paymentCardDetails.Identifier = importedWorkbook.Worksheets[3][i, 16].Value;
                            paymentCardDetails.Currency = importedWorkbook.Worksheets[3][i, 17].Value;
                            paymentCardDetails.AdjustmentTypeName = EnumsHelper.GetDescription(DeductionColumnSortOrder.DefinedAllotmentPaymentCards);
                            _importAllotmentFile.CrewAllotmentPaymentCardDetailsList.Add(paymentCardDetails);
                        }
                    }
                }
                List<string> crewsInExcel = new List<string>();
                // The crew list sheet starts at row 2 and is reduced to distinct ids. For example,
                // column 1 values P1, P2, P1, blank give [P1, P2], and the scan stops at the
                // blank.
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

                // Built only from the allotment detail list, so crew who appear only on the
                // payment card sheet are not checked for exclusion.
                List<string> crewsAvailableForImport = _importAllotmentFile.CrewAllotmentDetailList.Select(x => x.PPC_Id).Distinct().ToList();
                // Counts are taken before any duplicate removal, so they reflect the rows read
                // from the file.
                _crewAllotmentDetailListCount = _importAllotmentFile.CrewAllotmentDetailList.Count;
                _crewAllotmentPaymentCardDetailsListCount = _importAllotmentFile.CrewAllotmentPaymentCardDetailsList.Count;
                // One-based counter for the numbered lists below; it is reset before the second
                // list is built.
                int numberOfCrew = 1;
                string crewNotInExcel = null;
                _excludedCrewForImportMessage = null;

                // Applies only when at least one crew with importable detail rows is marked
                // excluded for this pay period.
                if (_importAllotmentFile.CrewAllotmentDetailList != null && includeExcludePayroll != null && crewsAvailableForImport != null && crewsAvailableForImport.Any() && includeExcludePayroll.Any(x => x.IsExcluded && crewsAvailableForImport.Contains(x.PpcId)))
                {
                    var excludedCrewList = string.Empty;
                    foreach (var excludedCrew in includeExcludePayroll.Where(x => x.IsExcluded && crewsAvailableForImport.Contains(x.PpcId)))
                    {
                        // Each entry is "n. Last, First Middle", or "n. Last, Middle" when the
                        // first name is blank. For example, last name L, first F and middle M
                        // gives "1. L, F M" followed by a newline.
                        excludedCrewList = excludedCrewList + numberOfCrew++ + ". " + Convert.ToString((!string.IsNullOrWhiteSpace(excludedCrew.CrewLastName) ? excludedCrew.CrewLastName + ", " : "") + (!string.IsNullOrWhiteSpace(excludedCrew.CrewFirstName) ? excludedCrew.CrewFirstName + " " + excludedCrew.CrewMiddleName : excludedCrew.CrewMiddleName)) + "\n";
                    }
                    // Only stored in the field here; building it does not stop the import.
                    _excludedCrewForImportMessage = $"Operation has not been performed for the following crew(s) as they have been excluded for the current pay period: \n\n{excludedCrewList}";
                }
                // Looks for crew who are included in the payroll but missing from the crew list
                // sheet. If that sheet is hidden or has no ids, crewsInExcel is empty and no
                // prompt is raised.
                if (_importAllotmentFile.CrewAllotmentDetailList != null && includeExcludePayroll != null && crewsInExcel != null && crewsInExcel.Any() && includeExcludePayroll.Any(x => !x.IsExcluded && !crewsInExcel.Contains(x.PpcId)))
                {
                    numberOfCrew = 1;
                    foreach (var crew in includeExcludePayroll.Where(x => !x.IsExcluded && !crewsInExcel.Contains(x.PpcId)))
                    {
                        // Unlike the exclusion list, each entry is prefixed with a newline rather
                        // than followed by one.
                        crewNotInExcel = crewNotInExcel + "\n" + numberOfCrew++ + ". " + Convert.ToString((!string.IsNullOrWhiteSpace(crew.CrewLastName) ? crew.CrewLastName + ", " : "") + (!string.IsNullOrWhiteSpace(crew.CrewFirstName) ? crew.CrewFirstName + " " + crew.CrewMiddleName : crew.CrewMiddleName));
                    }
                }

                // With missing crew the user must confirm. This method then returns right after
                // showing the dialog, and the import continues only from the dialog's Closed
                // callback.
                if (!string.IsNullOrWhiteSpace(crewNotInExcel))
                {
                    DialogParameters dialogParameters = new DialogParameters
                    {
                        OkButtonContent = "Yes",
                        CancelButtonContent = "No",
                        Content = $"Below listed crew(s) are active in payroll but not in excel:\n{crewNotInExcel + "\n\nAre you sure you want to continue?"}",
                        Closed = async (response) =>
                        {
                            // Only an explicit Yes continues; No or a dismissed dialog (null)
                            // clears the busy state and ends the import.
                            if (response.HasValue && response.Value)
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
                // Uses the null-conditional operator for the pay name, but dereferences _tempobj
                // directly.
                VMService.DialogService.AlertOnUI(MessageType.Error, $"Invalid file format for pay period '{PayPeriodListSelectedItem?.PayName}' of vessel '{_tempobj.VesselName}'.");
            }
        }
        /// <summary>
        /// True for any non-null, non-zero amount, so negative amounts are imported. For example,
        /// -50 passes and 0 fails.
        /// </summary>
        private static bool CheckAmount(decimal? amount)
        {
            return amount.HasValue && amount.Value != 0;
        }
        /// <summary>
        /// Does nothing when there is no pending request.
        /// </summary>
        private async Task ImportAllotmentsAfterDuplicateCheck()
        {
            if (_importAllotmentFile != null)
            {
                // Starts from an empty list, so if the duplicate lookup is cancelled the empty
                // list leads to the no-duplicates branch and the import continues.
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
                    // When duplicates exist but the client object or the selected pay period is
                    // missing, neither the popup nor the import runs.
                    if (_tempobj != null && PayPeriodListSelectedItem != null)
                    {
                        // Both callbacks are kept in fields and also passed to the popup under the
                        // OnClosed and OnCloseAction keys.
                        _onContinueDuplicateAllotmentPopup = CheckImportValidations;
                        _onCancelDuplicateAllotmentPopup = RemoveDuplicateAllotmentsAndPaymentCards;
                        Dictionary<string, object> inputParameter = new Dictionary<string, object>
                        {
                              { "ClientId", _tempobj.ClientIdentifier},
                              { "PayRollPeriodStartDate",  PayPeriodListSelectedItem.PayPeriodStartDate},
                              {"PayRollPeriodEndDate", PayPeriodListSelectedItem.PayPeriodEndDate},
                              {"PayId", PayPeriodListSelectedItem.PayId },
                              {"InvalidAllotmentDetails",_duplicateAllotmentDetails },
                              { "OnClosed", _onContinueDuplicateAllotmentPopup},
                              { "OnCloseAction", _onCancelDuplicateAllotmentPopup}
                           };

                        VMService.ModuleNavigationService.GrossPayroll.NavigateDuplicateImportAllotments(NavigationContext, inputParameter);
                    }
                }
                else
                {
                    // A null list tells later steps that there is nothing left to reconcile.
                    _duplicateAllotmentDetails = null;
                    await ImportAllotmentsAfterValidation();
                }
            }
        }

        /// <summary>
        /// For each duplicate reported by the server, removes at most one matching row from each
        /// list, namely the first match. When nothing matches, FirstOrDefault gives null and Remove
        /// removes nothing. It does nothing, and does not import, when the duplicate list is empty.
        /// </summary>
        private async void RemoveDuplicateAllotmentsAndPaymentCards()
        {
            if (_importAllotmentFile != null && _duplicateAllotmentDetails != null && _duplicateAllotmentDetails.Any())
            {
                // Because && binds tighter than ||, a detail row matches either on PPC_Id plus
                // CAL_Id, or on PPC_Id together with pay center, adjustment type name, beneficiary
                // account number, name, bank and amount.
                if (_importAllotmentFile.CrewAllotmentDetailList != null && _importAllotmentFile.CrewAllotmentDetailList.Any()) _duplicateAllotmentDetails.ForEach(invalidAllotment => _importAllotmentFile.CrewAllotmentDetailList.Remove(_importAllotmentFile.CrewAllotmentDetailList.Where(input => input.PPC_Id == invalidAllotment.PPC_Id && input.CAL_Id == invalidAllotment.CAL_Id || (string.Equals(input.PPC_Id, invalidAllotment.PPC_Id) && string.Equals(input.PayCenterId, invalidAllotment.Cen_Id) && string.Equals(input.AdjustmentTypeName, invalidAllotment.AdjustmentTypeName)
                && string.Equals(input.BeneficiaryAccountNumber, invalidAllotment.BeneficiaryAccountNumber)
                && string.Equals(input.BeneficiaryAccountName, invalidAllotment.BeneficiaryName)
                && string.Equals(input.BeneficiaryBank, invalidAllotment.BeneficiaryBankName)
                && input.AllotmentAmount == invalidAllotment.AllotmentAmount)).FirstOrDefault()));

                // A payment card matches on PpcId plus CpcId, or on PpcId together with the card
                // identifier compared against the beneficiary account number and the amount.
                if (_importAllotmentFile.CrewAllotmentPaymentCardDetailsList != null && _importAllotmentFile.CrewAllotmentPaymentCardDetailsList.Any()) _duplicateAllotmentDetails.ForEach(invalidAllotment => _importAllotmentFile.CrewAllotmentPaymentCardDetailsList.Remove(_importAllotmentFile.CrewAllotmentPaymentCardDetailsList.Where(input => input.PpcId == invalidAllotment.PPC_Id && input.CpcId == invalidAllotment.CPC_ID || (input.PpcId == invalidAllotment.PPC_Id && input.Identifier == invalidAllotment.BeneficiaryAccountNumber && input.AllotmentAmount == invalidAllotment.AllotmentAmount)).FirstOrDefault()));
                await ImportAllotmentsAfterValidation();
            }
        }

        /// <summary>
        /// Keeps every row, duplicates included, and proceeds to the import.
        /// </summary>
        private async void CheckImportValidations()
        {
            if (_duplicateAllotmentDetails != null)
            {
                // Clearing empties the same list instance that was passed to the popup as
                // InvalidAllotmentDetails, and the field is then nulled.
                _duplicateAllotmentDetails.Clear();
                _duplicateAllotmentDetails = null;
            }
            await ImportAllotmentsAfterValidation();
        }
    }
}
