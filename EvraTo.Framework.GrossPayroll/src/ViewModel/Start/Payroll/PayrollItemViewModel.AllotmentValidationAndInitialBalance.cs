/*
 * Runs the payroll period commands of the payroll item view: crew allotment import, initial
 * balance spreadsheet export and import, payslip download, and the dialogs that sync onboard
 * transactions and TA overtime hours. Allotment import has two stages.
 * ImportAllotmentsAfterValidation gets validation results for the pending _importAllotmentFile and
 * either imports at once or strips rows with hard errors and opens a validation view.
 * ImportValidAllotments then resumes the import from that trimmed file when it receives its token.
 * The methods share the selected pay period, _tempobj and several response fields, and most
 * service calls treat a cancelled call as an empty result.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using Spire.Xls;
using Spire.Xls.Core;
using Spire.Xls.Core.Spreadsheet;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Contracts.Custom.Document;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    public partial class PayrollItemViewModel : DetailViewModel<ClientSetUpResponseViewModel>
    {
        #region Command

        #region ImportAllotments Region
        /// <summary>
        /// Decides whether the pending allotment file can be imported directly or must first go
        /// through the validation view.
        /// </summary>
        private async Task ImportAllotmentsAfterValidation()
        {
            if (_importAllotmentFile != null)
            {
                // Starts as an empty list, so a cancelled validation call leaves no errors to find
                // and the check below sends the file straight to the import.
                List<AllotmentValidationResponse> allotmentDetails = new List<AllotmentValidationResponse>();
                try
                {
                    allotmentDetails = await VMService.DataService.GrossPayrollServiceCoreAPI.GetImportAllotmentValidationErrors(_importAllotmentFile, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                    // Ignore exception here 
                }

                // Any entry with errors, even warnings only, routes the user to the validation
                // view instead of importing.
                if (allotmentDetails != null && allotmentDetails.Any(item => item.ValidationErrors != null && item.ValidationErrors.Any()))
                {
                    // Only entries with at least one non-warning error count as invalid. Entries
                    // that have only warnings keep their rows in the file.
                    List<AllotmentValidationResponse> invalidAllotmentDetails = allotmentDetails.Where(item => item.ValidationErrors != null && item.ValidationErrors.Any() && item.ValidationErrors.Any(x => !x.IsWarning)).ToList();

                    // Without a client object or a selected pay period, nothing happens here: no
                    // rows are removed, there is no navigation and there is no import.
                    if (_tempobj != null && this.PayPeriodListSelectedItem != null)
                    {
                        // Pruning runs before navigation, so when the user later confirms,
                        // _importAllotmentFile holds only rows that can be imported.
                        RemoveInvalidAllotment(invalidAllotmentDetails);
                        // The view gets every entry that has errors, warnings included, so it can
                        // show them all, although only the hard errors were removed from the file.
                        var inputParameter = new Dictionary<string, object>
                        {
                            { "ClientId", _tempobj.ClientIdentifier },
                            { "PayRollPeriodStartDate", PayPeriodListSelectedItem.PayPeriodStartDate },
                            { "PayRollPeriodEndDate", PayPeriodListSelectedItem.PayPeriodEndDate },
                            { "PayId", PayPeriodListSelectedItem.PayId },
                            { "InvalidAllotmentDetails",allotmentDetails.Where(item => item.ValidationErrors != null && item.ValidationErrors.Any()).ToList() }
                        };
                        VMService.ModuleNavigationService.GrossPayroll.NavigateImportAllotmentsValidation(NavigationContext, inputParameter);
                    }
                }
                else
                {
                    // Reached when no entry has any error, so the whole file is imported without
                    // showing the validation view.
                    await ImportAllotmentInitialisation(_importAllotmentFile);
                }
            }
        }

        /// <summary>
        /// Submits the allotment file as a background batch after checking that something is left
        /// to import.
        /// </summary>
        private async Task ImportAllotmentInitialisation(ImportCrewAllotmentRequest importFile)
        {
            if (importFile != null)
            {
                // The two counts are summed, so with 3 detail rows and 2 payment card rows, 5
                // duplicates mean that every row was excluded and the service is not called.
                var crewallotmentcount = _crewAllotmentDetailListCount + _crewAllotmentPaymentCardDetailsListCount;
                if (_duplicateAllotmentDetails != null && _duplicateAllotmentDetails.Any() && crewallotmentcount == _duplicateAllotmentDetails.Count)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "All the imported payment details are excluded due to duplication, therefore there are no transactions to import.");
                }
                else
                {
                    // At least one of the two lists must hold items. Otherwise the import is
                    // refused with the error below.
                    if ((importFile.CrewAllotmentDetailList != null && importFile.CrewAllotmentDetailList.Any()) ||
                    (importFile.CrewAllotmentPaymentCardDetailsList != null && importFile.CrewAllotmentPaymentCardDetailsList.Any()))
                    {
                        AddIsBusy();
                        _importAllotmentRequestId = null;
                        try
                        {
                            _importAllotmentRequestId = await VMService.DataService.GrossPayrollServiceCoreAPI.ImportCrewAllotmentDetailsBatch(importFile, GetCurrentCancellationToken());
                        }
                        catch (OperationCanceledException)
                        {
                            // Ignore exception here 
                        }
                        finally
                        {
                            // Runs in finally so the busy indicator is cleared however the call
                            // ends.
                            RemoveIsBusy();
                        }

                        // The batch is saved in the background. A non-empty request id only means
                        // the request was accepted, and the completion notice arrives as a system
                        // notification. The id is cleared before the call, so a cancelled call
                        // leaves it unset here.
                        if (!string.IsNullOrWhiteSpace(_importAllotmentRequestId))
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Success, "The imported allotment file will be saved shortly. You will get a system notification once it is saved.");
                        }
                        else
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Import failed.");
                        }
                    }
                    else
                    {
                        // Reached when both the allotment list and the payment card list are null
                        // or empty.
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Import crew allotment details failed as allotment and payment card details are missing.");
                    }
                }
            }
        }
        /// <summary>
        /// Resumes the import only for the exact token string. It uses the file that
        /// RemoveInvalidAllotment already trimmed. It is async void, so callers cannot await it.
        /// </summary>
        private async void ImportValidAllotments(string allotmentToken)
        {
            if (allotmentToken == "ImportAllotmentToken")
            {
                if (_importAllotmentFile != null)
                {
                    await ImportAllotmentInitialisation(_importAllotmentFile);
                }
            }
        }
        /// <summary>
        /// Removes the rows that match invalid validation entries from the pending file, changing
        /// _importAllotmentFile in place. Both removal passes sit behind the same check, so nothing
        /// is removed when the detail list is null or empty or when there are no invalid entries.
        /// </summary>
        private void RemoveInvalidAllotment(List<AllotmentValidationResponse> invalidAllotmentDetails)
        {
            if (_importAllotmentFile != null &&
                _importAllotmentFile.CrewAllotmentDetailList != null &&
                _importAllotmentFile.CrewAllotmentDetailList.Any() &&
                invalidAllotmentDetails != null &&
                invalidAllotmentDetails.Any())
            {
                // Each invalid entry removes at most the first matching detail row. A row matches
                // either on the PPC_Id and CAL_Id pair, or on the PPC_Id together with pay center,
                // adjustment type and all four beneficiary account fields and currency. With no
                // match, FirstOrDefault yields null and List.Remove returns false, leaving the
                // list unchanged.
                invalidAllotmentDetails.ForEach(invalidAllotment =>
                _importAllotmentFile.CrewAllotmentDetailList.Remove(_importAllotmentFile.CrewAllotmentDetailList.Where(input =>
                (input.PPC_Id == invalidAllotment.PPC_Id && input.CAL_Id == invalidAllotment.CAL_Id) ||
                (input.PPC_Id == invalidAllotment.PPC_Id && input.PayCenterName == invalidAllotment.PayCenterName && input.AdjustmentTypeName == invalidAllotment.AdjustmentTypeName && input.BeneficiaryAccountNumber == invalidAllotment.BeneficiaryAccountNumber && input.BeneficiaryAccountName == invalidAllotment.BeneficiaryName && input.BeneficiaryBank == invalidAllotment.BeneficiaryBankName && input.BeneficiaryAccountCurrency == invalidAllotment.BeneficiaryAccountCurrency)).FirstOrDefault()));
                // The payment card pass removes, for each invalid entry, the first card row whose
                // CpcId and PpcId both match. Entries that match no card remove nothing.
                invalidAllotmentDetails.ForEach(invalidPaymentCards =>
                _importAllotmentFile.CrewAllotmentPaymentCardDetailsList.Remove(_importAllotmentFile.CrewAllotmentPaymentCardDetailsList.Where(input =>
                (input.CpcId == invalidPaymentCards.CPC_ID && input.PpcId == invalidPaymentCards.PPC_Id)).FirstOrDefault()));
            }

        }
        #endregion

        #region Initial Balance Excel RegionRegion
        /// <summary>
        /// Asks the service to build and send the initial balance spreadsheet for the selected pay
        /// period, wrapped in a one-element list of pay ids.
        /// </summary>
        private async void SendInitialBalanceExcel()
        {
            // Reads PayId from the selected period directly, so a selected period must exist
            // before this runs.
            var requestedPayids = new List<string>() { PayPeriodListSelectedItem.PayId };

            if (requestedPayids != null && requestedPayids.Any())
            {
                AddIsBusy();

                var token = GetCurrentCancellationToken();

                try
                {
                    // The response is stored in a field, and a non-null value is taken as the
                    // request having been accepted.
                    _initialExcelSendResponse = await VMService.DataService.GrossPayrollServiceCoreAPI.ExportInitialPayrollBalanceBatch(requestedPayids, token);
                }
                catch (OperationCanceledException)
                {
                    // Ignore exception here 
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (_initialExcelSendResponse != null)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Initial balance details excel sending process request initialized successfully.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Initial balance details excel sending process request initialized failed.");
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Please select at least one pay period.");
            }
        }

        /// <summary>
        /// Reads an initial balance workbook and queues its crew balances for saving. Spire.Xls
        /// cells are addressed as [row, column], counting from 1. On the first sheet, column 1
        /// holds the period id in row 2, the client id in row 3 and the vessel id in row 4, and
        /// cell [4, 9] holds the currency. Crew rows start at row 8.
        /// </summary>
        private async void ImportInitialBalanceExcel()
        {
            AddIsBusy();

            var importedWorkbook = new Workbook();
            var importBalanceFile = new InitialPayrollBalanceDetails();

            // A non-empty error text from the file import is shown and stops the method. Nothing
            // is parsed then.
            importedWorkbook = ImportExcelFile(out string importErrors, false);

            if (!string.IsNullOrWhiteSpace(importErrors))
            {
                VMService.DialogService.Alert(importErrors);
            }
            else
            {
                if (importedWorkbook != null && importedWorkbook.Worksheets.Any())
                {
                    importBalanceFile.PayrollPeriodId = importedWorkbook.Worksheets[0][2, 1].Value;
                    // The period id in the file must equal the selected period's PayId. Otherwise
                    // the file is rejected with the invalid format message below.
                    if (PayPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(importBalanceFile.PayrollPeriodId) && importBalanceFile.PayrollPeriodId == PayPeriodListSelectedItem.PayId)
                    {
                        // Remembers the pay period this import belongs to.
                        _importPayPeriodId = PayPeriodListSelectedItem.PayId;
                        importBalanceFile.ClientId = importedWorkbook.Worksheets[0][3, 1].Value;
                        importBalanceFile.VesselId = importedWorkbook.Worksheets[0][4, 1].Value;
                        importBalanceFile.Currency = importedWorkbook.Worksheets[0][4, 9].Value;
                        importBalanceFile.CrewBalanceDetails = new List<CrewInitialPayrollBalanceDetails>();
                        List<Lookup> accumulatorDetails = null;

                        // The second sheet is optional. From row 3 down, each row gives an
                        // accumulator identifier in column 1 and, in column 3, the column number
                        // on the first sheet where that accumulator's amounts sit.
                        if (importedWorkbook.Worksheets.Count() > 1 && importedWorkbook.Worksheets[1] != null)
                        {
                            accumulatorDetails = new List<Lookup>();

                            // Reading stops at the first row with a blank identifier, so rows
                            // after a gap are ignored.
                            for (int i = 3; i <= importedWorkbook.Worksheets[1].Rows.Count(); i++)
                            {
                                Lookup crewAccumulatorDetail = new Lookup();
                                crewAccumulatorDetail.Identifier = importedWorkbook.Worksheets[1][i, 1].Value;

                                if (string.IsNullOrWhiteSpace(crewAccumulatorDetail.Identifier))
                                {
                                    break;
                                }

                                crewAccumulatorDetail.Description = importedWorkbook.Worksheets[1][i, 3].Value;
                                accumulatorDetails.Add(crewAccumulatorDetail);
                            }
                        }

                        // Decides whether the crew rows below are also scanned for accumulator
                        // amounts.
                        bool isCrewHavingAccumulators = accumulatorDetails != null && accumulatorDetails.Any();

                        // Crew rows are read only when the first sheet is visible. A hidden sheet
                        // adds no crew rows and so ends in the missing balances error below.
                        if (importedWorkbook.Worksheets[0].Visibility == WorksheetVisibility.Visible)
                        {
                            // Reads crew rows until the first blank PPC id in column 1.
                            for (int i = 8; i <= importedWorkbook.Worksheets[0].Rows.Count(); i++)
                            {
                                CrewInitialPayrollBalanceDetails crewDetail = new CrewInitialPayrollBalanceDetails();

                                crewDetail.PPCId = importedWorkbook.Worksheets[0][i, 1].Value;

                                if (string.IsNullOrWhiteSpace(crewDetail.PPCId))
                                {
                                    break;
                                }


                                bool canAddForSave = true;

                                decimal rolloverAmount;
                                // TryParse leaves 0 when the cell is not a number, so a cell
                                // holding text gives a rollover of 0 and still counts as filled.
                                decimal.TryParse(importedWorkbook.Worksheets[0][i, 9].Value, out rolloverAmount);
                                crewDetail.RolloverBalance = rolloverAmount;

                                // A blank rollover cell marks the row as not to be saved, unless
                                // an accumulator cell below sets it back.
                                if (string.IsNullOrWhiteSpace(importedWorkbook.Worksheets[0][i, 9].Value))
                                {
                                    canAddForSave = false;
                                }

                                if (isCrewHavingAccumulators)
                                {
                                    crewDetail.Acummulators = new List<KeyValuePair<string, decimal?>>();

                                    foreach (Lookup crewAccumulatorDetail in accumulatorDetails)
                                    {
                                        // The accumulator column comes from the second sheet.
                                        // It is skipped if that cell is not a whole number.
                                        int accumulatorColumnIndex;
                                        // For example, a description of 12 reads amounts from
                                        // column 12 of the crew row, while a description of abc
                                        // skips that accumulator.
                                        if (!int.TryParse(crewAccumulatorDetail.Description, out accumulatorColumnIndex))
                                        {
                                            continue;
                                        }

                                        // A filled accumulator cell makes the row savable even
                                        // when the rollover cell is blank.
                                        if (!string.IsNullOrWhiteSpace(importedWorkbook.Worksheets[0][i, accumulatorColumnIndex].Value))
                                        {
                                            canAddForSave = true;
                                        }

                                        decimal accumulatorAmount;
                                        if (decimal.TryParse(importedWorkbook.Worksheets[0][i, accumulatorColumnIndex].Value, out accumulatorAmount))
                                        {
                                            // Zero amounts are not stored, so a row whose
                                            // accumulator cells all hold 0 is still saved, but
                                            // with an empty accumulator list.
                                            if (accumulatorAmount != decimal.Zero)
                                                crewDetail.Acummulators.Add(new KeyValuePair<string, decimal?>(crewAccumulatorDetail.Identifier, accumulatorAmount));
                                        }
                                    }
                                }


                                if (canAddForSave)
                                {
                                    importBalanceFile.CrewBalanceDetails.Add(crewDetail);
                                }
                            }
                        }

                        // The batch is sent only if at least one crew row has a rollover amount
                        // accepted by CheckAmount or has a non-empty accumulator list.
                        if (!(importBalanceFile != null && importBalanceFile.CrewBalanceDetails != null && importBalanceFile.CrewBalanceDetails.Any(item => CheckAmount(item.RolloverBalance) || (item.Acummulators != null && item.Acummulators.Any()))))
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Import failed as initial rollover as well as accumulator balances are missing for all crews.");
                        }
                        else
                        {
                            try
                            {
                                // The service returns a request id string. A non-empty id means
                                // the batch was accepted for background saving.
                                _initialExcelImportResponse = await VMService.DataService.GrossPayrollServiceCoreAPI.ImportInitialPayrollBalanceBatch(importBalanceFile, GetCurrentCancellationToken());
                            }
                            catch (OperationCanceledException)
                            {
                                // Ignore exception here 
                            }

                            if (!string.IsNullOrWhiteSpace(_initialExcelImportResponse))
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Success, "The imported initial balance file will be saved shortly. You will get a system notification once it is saved.");
                            }
                            else
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Error, "Request initialization failed for import of initial balance details.");
                            }
                        }
                    }
                    else
                    {
                        // Reached when the file's period id is blank or differs from the selected
                        // period.
                        VMService.DialogService.AlertOnUI(MessageType.Error, $"Invalid file format for pay period '{PayPeriodListSelectedItem?.PayName}' of vessel '{_tempobj.VesselName}'.");
                    }
                }
            }

            // Pairs with the AddIsBusy at the start. No branch returns early, so every path that
            // ends normally clears the busy state here.
            RemoveIsBusy();
        }
        #endregion

        #region DownlodedPayslip Region
        /// <summary>
        /// Finds the APS payslip uploaded to the cloud for the selected pay period and starts its
        /// download. A cancelled search returns silently, without a message.
        /// </summary>
        private async void DownloadPayslipForPeirod()
        {
            if (PayPeriodListSelectedItem != null && !String.IsNullOrWhiteSpace(PayPeriodListSelectedItem.PayId))
            {
                List<CloudDocumentSearchResponse> cloudResult = null;
                try
                {
                    cloudResult = await GetPayPeriodPayslipFromCloudByPayId(cloudResult);
                }
                catch (OperationCanceledException)
                {
                    return;
                }

                if (cloudResult != null && cloudResult.Any())
                {
                    // The search token is released and a fresh one is created for the download
                    // call.
                    ReleaseCurrentCancelationToken();
                    // Filters again on the matched pay id and payslip category, and FirstOrDefault
                    // passes null when no result meets both.
                    DownloadPayslipForPeirodByIdentifier(cloudResult.Where(y => y.MatchedId == PayPeriodListSelectedItem.PayId && y.DocumentCategory == DocumentCategory.APSPaySlip).Select(x => x.CloudDocumentIdentifier)?.FirstOrDefault(), false, false, CreateCurrentCancelationToken());
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "File not found.");
                }
            }
        }

        /// <summary>
        /// Searches only for APS payslip documents that have uploaded successfully and are matched
        /// to the selected PayId. The argument is overwritten by the service result, which is
        /// returned.
        /// </summary>
        private async Task<List<CloudDocumentSearchResponse>> GetPayPeriodPayslipFromCloudByPayId(List<CloudDocumentSearchResponse> cloudResult)
        {
            var cloudRequest = new CloudDocumentSearchRequest()
            {
                DocumentCategories = new List<DocumentCategory>()
                {
                    DocumentCategory.APSPaySlip
                },
                MatchedIdentifiers = new List<string>()
                {
                    PayPeriodListSelectedItem.PayId
                },
                Status = CloudUploadStatus.UploadSuccessful
            };

            // Any current token is released before a new one is created, so this search runs under
            // its own token.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            cloudResult = await VMService.DataService.SolmeLixDocumentServiceAPI.CloudDocumentSearch(cloudRequest, cancelToken);
            return cloudResult;
        }
        #endregion

        #region Download APS Payslip Region
        /// <summary>
        /// Starts the APS payslip download only when the selected period has an APSPeriodEttId. The
        /// task is discarded, so callers do not wait for it.
        /// </summary>
        private void DownloadAPSPayslipForPeriod()
        {
            if (PayPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(PayPeriodListSelectedItem.APSPeriodEttId))
            {
                _ = DownloadAPSPayslipForPeriodAsync();
            }
        }

        /// <summary>
        /// Downloads the period's document to a local path and opens it. A cancelled download
        /// leaves the path null, so nothing is opened.
        /// </summary>
        private async Task DownloadAPSPayslipForPeriodAsync()
        {
            string path = null;
            var request = new DownloadDocumentRequest();
            request.EttId = PayPeriodListSelectedItem.APSPeriodEttId;
            request.EtxId = "GLAS00000127";

            AddIsBusy();

            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(request, null, cancelToken);
            }
            catch (OperationCanceledException)
            {
                // ignore it
            }
            finally
            {
                // Clears the busy state before the file is opened, whatever the outcome of the
                // download.
                RemoveIsBusy();
            }
            if (!string.IsNullOrWhiteSpace(path))
            {
                // Hands the downloaded file path to the operating system to open.
                System.Diagnostics.Process.Start(path);
            }
        }

        #endregion

        #region SyncOnBoardData Region
        /// <summary>
        /// Requires a selected period with a PayId and a client object with an AccountingCompanyId.
        /// </summary>
        private bool CanSyncOnBoardData()
        {
            return this.PayPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(this.PayPeriodListSelectedItem.PayId) && _tempobj != null && !string.IsNullOrWhiteSpace(_tempobj.AccountingCompanyId);
        }
        /// <summary>
        /// Opens the crew onboard transaction view for the selected period.
        /// </summary>
        private void SyncOnBoardData()
        {
            this.NavigateCrewOnboardTransactionDetails(false);
        }
        #endregion

        #region SyncTAOtHoursData Region
        /// <summary>
        /// Allowed only in the Accrual, CalculationInProgress, CalculationCompleted,
        /// PublishToVessel and Acknowledgment states. It also needs IsImportOTHoursTA and a
        /// selected period with a PayId. A null status always gives false.
        /// </summary>
        private bool CanSyncTAOtHoursData()
        {
            bool syncTACommandBoolean = false;
            if (_status.HasValue)
            {
                switch (_status)
                {
                    case PayrollStatus.Accrual:
                    case PayrollStatus.CalculationInProgress:
                    case PayrollStatus.CalculationCompleted:
                    case PayrollStatus.PublishToVessel:
                    case PayrollStatus.Acknowledgment:
                        syncTACommandBoolean = true;
                        break;
                    default:
                        syncTACommandBoolean = false;
                        break;
                }
            }

            syncTACommandBoolean = syncTACommandBoolean && IsImportOTHoursTA && this.PayPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(this.PayPeriodListSelectedItem.PayId);
            return syncTACommandBoolean;
        }

        private void SyncTAOtHoursData()
        {
            // Repeats the command check so that a direct call cannot open the dialog in a
            // disallowed state.
            if (CanSyncTAOtHoursData() && this.PayPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(this.PayPeriodListSelectedItem.PayId))
            {
                if (_tempobj != null)
                {
                    // Records which pay period the overtime import targets before the dialog
                    // opens.
                    _importPayPeriodId = this.PayPeriodListSelectedItem.PayId;
                    // The dialog gets this callback through the Action parameter, so the list can
                    // be refreshed after a successful sync.
                    var result = new Action(OnSyncOTHoursSuccess);
                    var inputParameter = new Dictionary<string, object>
                        {
                            { "ClientName", this.ClientName },
                            { "PayPeriod", PayPeriodListSelectedItem },
                            { "VesselId", _tempobj.VesselIdentifier },
                            { "VesselName", _tempobj.VesselName },
                            { "Action", result }
                        };
                    VMService.ModuleNavigationService.GrossPayroll.NavigateImportOTHoursFromTADialogView(NavigationContext, inputParameter);
                }
            }
        }

        private void OnSyncOTHoursSuccess()
        {
            // Reloads the data so that the synced overtime hours are shown.
            SearchData();
        }
        #endregion
        #endregion
    }
}
