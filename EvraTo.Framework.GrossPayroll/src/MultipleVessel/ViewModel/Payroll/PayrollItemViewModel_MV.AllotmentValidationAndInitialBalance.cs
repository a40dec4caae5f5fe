/*
 * Runs the import of a crew allotment file in stages, builds and uploads an initial payroll
 * balance workbook, requests the initial balance export, downloads period payslips and gates the
 * sync of onboard data. The allotment import first asks the service for duplicates, and the popup
 * it opens can resume the flow through the stored continue or cancel callback. It then asks for
 * validation errors and strips rows that have real errors before showing them, and it submits the
 * batch when nothing is flagged. These steps share _importAllotmentFile,
 * _duplicateAllotmentDetails, _tempobj and PayPeriodListSelectedItem, so the file object is
 * changed in place between stages. Each AddIsBusy has a matching RemoveIsBusy on the normal exit
 * paths.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.GrossPayroll;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public partial class PayrollItemViewModel_MV : DetailViewModel<ClientSetUpResponseViewModel>
    {
        /// <summary>
        /// First stage of the allotment import. A null result or a cancelled call leaves no
        /// duplicates, so the flow goes straight on to validation. When duplicates exist, control
        /// only continues when the popup invokes one of the stored callbacks.
        /// </summary>
        private async Task ImportAllotmentsAfterDuplicateCheck()
        {
            if (_importAllotmentFile != null)
            {
                // Starts as an empty list so that a cancelled call is treated the same as finding
                // no duplicates.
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
                    // If duplicates were found but there is no client object or selected period,
                    // no popup opens and the import stops here.
                    if (_tempobj != null && PayPeriodListSelectedItem != null)
                    {
                        // The continue callback goes on to validation with the file unchanged. The
                        // cancel callback first strips the duplicate rows.
                        _onContinueDuplicateAllotmentPopup = CheckImportValidations;
                        _onCancelDuplicateAllotmentPopup = RemoveDuplicateAllotment;
                        Dictionary<string, object> inputParameter = new Dictionary<string, object>
                        {
                            ["ClientId"] = _tempobj.ClientIdentifier,
                            ["PayRollPeriodStartDate"] = PayPeriodListSelectedItem.PayPeriodStartDate,
                            ["PayRollPeriodEndDate"] = PayPeriodListSelectedItem.PayPeriodEndDate,
                            ["PayId"] = PayPeriodListSelectedItem.PayId,
                            ["InvalidAllotmentDetails"] = _duplicateAllotmentDetails,
                            ["OnClosed"] = _onContinueDuplicateAllotmentPopup,
                            ["OnCloseAction"] = _onCancelDuplicateAllotmentPopup,
                        };

                        VMService.ModuleNavigationService.GrossPayroll.NavigateDuplicateImportAllotments_MV(NavigationContext, inputParameter);
                    }
                }

                else
                {
                    // Reset so that a later stage never sees leftover duplicates from this check.
                    _duplicateAllotmentDetails = null;
                    await ImportAllotmentsAfterValidation();
                }
            }
        }
        /// <summary>
        /// For each duplicate entry, removes at most one row: the first row whose PPC_Id and CAL_Id
        /// both match, or else the first row with the same PPC_Id, account number, account name and
        /// amount (&amp;&amp; binds tighter than ||). Validation runs only when both lists are
        /// non-empty. Otherwise this callback ends the flow.
        /// </summary>
        private void RemoveDuplicateAllotment()
        {
            if (_importAllotmentFile != null && _importAllotmentFile.CrewAllotmentDetailList != null && _importAllotmentFile.CrewAllotmentDetailList.Any() && _duplicateAllotmentDetails != null && _duplicateAllotmentDetails.Any())
            {
                _duplicateAllotmentDetails.ForEach(
                    invalidAllotment => _importAllotmentFile.CrewAllotmentDetailList.Remove(
                        _importAllotmentFile.CrewAllotmentDetailList.Where(
                            input => input.PPC_Id == invalidAllotment.PPC_Id && input.CAL_Id == invalidAllotment.CAL_Id
                            || (input.PPC_Id == invalidAllotment.PPC_Id && input.BeneficiaryAccountNumber == invalidAllotment.BeneficiaryAccountNumber && input.BeneficiaryAccountName == invalidAllotment.BeneficiaryName && input.AllotmentAmount == invalidAllotment.AllotmentAmount)).FirstOrDefault()));

                CheckImportValidations();
            }
        }
        /// <summary>
        /// The async void signature lets it serve as a parameterless popup callback. Any exception
        /// after the await is not returned to a caller.
        /// </summary>
        private async void CheckImportValidations()
        {
            if (_duplicateAllotmentDetails != null)
            {
                // Clearing before dropping the reference also empties the list held in the popup's
                // parameter dictionary.
                _duplicateAllotmentDetails.Clear();
                _duplicateAllotmentDetails = null;
            }
            await ImportAllotmentsAfterValidation();
        }
        /// <summary>
        /// Second stage. Entries with any validation message, warnings included, route to the
        /// validation view. A null or empty result, including a cancelled call, counts as clean and
        /// submits the batch.
        /// </summary>
        private async Task ImportAllotmentsAfterValidation()
        {
            if (_importAllotmentFile != null)
            {
                List<AllotmentValidationResponse> allotmentDetails = new List<AllotmentValidationResponse>();
                try
                {
                    allotmentDetails = await VMService.DataService.GrossPayrollServiceCoreAPI.GetImportAllotmentValidationErrors(_importAllotmentFile, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {

                }
                if (allotmentDetails != null && allotmentDetails.Any(item => item.ValidationErrors != null && item.ValidationErrors.Any()))
                {
                    // Only entries with at least one non-warning error are removed from the file.
                    // For example, with A having one warning, B having one error and one warning,
                    // and C having none: A and B are shown, and only B's row is removed.
                    List<AllotmentValidationResponse> invalidAllotmentDetails = allotmentDetails.Where(item => item.ValidationErrors != null && item.ValidationErrors.Any() && item.ValidationErrors.Any(x=>x.IsWarning == false)).ToList();
                    if (_tempobj != null && PayPeriodListSelectedItem != null)
                    {
                        // This changes _importAllotmentFile before navigation, so a later
                        // ImportValidAllotments submits the pruned list.
                        RemoveInvalidAllotment(invalidAllotmentDetails);
                        Dictionary<string, object> inputParameter = new Dictionary<string, object>
                        {
                            ["ClientId"] = _tempobj.ClientIdentifier,
                            ["PayRollPeriodStartDate"] = PayPeriodListSelectedItem.PayPeriodStartDate,
                            ["PayRollPeriodEndDate"] = PayPeriodListSelectedItem.PayPeriodEndDate,
                            ["PayId"] = PayPeriodListSelectedItem.PayId,
                            ["InvalidAllotmentDetails"] = allotmentDetails.Where(item => item.ValidationErrors != null && item.ValidationErrors.Any()).ToList(),
                        };
                        VMService.ModuleNavigationService.GrossPayroll.NavigateImportAllotmentsValidation_MV(NavigationContext, inputParameter);
                    }
                }
                else
                {
                    await ImportAllotmentInitialisation(_importAllotmentFile);
                }
            }
        }
        /// <summary>
        /// Submits the batch and reports the outcome from the returned request id. The id is reset
        /// first, so a cancelled or empty response shows the failure alert and not the success of
        /// an earlier import.
        /// </summary>
        private async Task ImportAllotmentInitialisation(ImportCrewAllotmentRequest importFile)
        {
            AddIsBusy();
            _importAllotmentRequestId = null;
            try
            {
                _importAllotmentRequestId = await VMService.DataService.GrossPayrollServiceCoreAPI.ImportCrewAllotmentDetailsBatch(importFile, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                // Runs in finally so the busy state is released even when the call throws.
                RemoveIsBusy();
            }
            if (!string.IsNullOrWhiteSpace(_importAllotmentRequestId))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "The imported allotment file will be saved shortly. You will get a system notification once it is saved.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Import failed.");
            }
        }
        /// <summary>
        /// Resumes the import with the already-pruned file, but only for the exact token
        /// "ImportAllotmentToken". Any other token does nothing.
        /// </summary>
        private async void ImportValidAllotments(string allotmentToken)
        {
            if (allotmentToken == "ImportAllotmentToken" && _importAllotmentFile != null)
            {
                await ImportAllotmentInitialisation(_importAllotmentFile);
            }
        }
        /// <summary>
        /// Matches like RemoveDuplicateAllotment except that the fallback match compares bank name
        /// and account currency in place of amount. At most one row is removed per invalid entry,
        /// and unlike the duplicate path it does not trigger any further stage.
        /// </summary>
        private void RemoveInvalidAllotment(List<AllotmentValidationResponse> invalidAllotmentDetails)
        {
            if (_importAllotmentFile != null && _importAllotmentFile.CrewAllotmentDetailList != null && _importAllotmentFile.CrewAllotmentDetailList.Any() && invalidAllotmentDetails != null && invalidAllotmentDetails.Any())
            {
                invalidAllotmentDetails.ForEach(
                    invalidAllotment => _importAllotmentFile.CrewAllotmentDetailList.Remove(
                        _importAllotmentFile.CrewAllotmentDetailList.Where(
                            input => input.PPC_Id == invalidAllotment.PPC_Id && input.CAL_Id == invalidAllotment.CAL_Id
                            || (input.PPC_Id == invalidAllotment.PPC_Id && input.BeneficiaryAccountNumber == invalidAllotment.BeneficiaryAccountNumber && input.BeneficiaryAccountName == invalidAllotment.BeneficiaryName && input.BeneficiaryBank == invalidAllotment.BeneficiaryBankName && input.BeneficiaryAccountCurrency == invalidAllotment.BeneficiaryAccountCurrency)).FirstOrDefault()));
            }
        }

        private async void SendInitialBalanceExcel()
        {
            // PayPeriodListSelectedItem must be non-null here because it is read directly.
            List<string> requestedPayids = new List<string> { PayPeriodListSelectedItem.PayId };
            if (requestedPayids != null && requestedPayids.Any())
            {
                AddIsBusy();
                CancellationToken token = GetCurrentCancellationToken();
                try
                {
                    _initialExcelSendResponse = await VMService.DataService.GrossPayrollServiceCoreAPI.ExportInitialPayrollBalanceBatch(requestedPayids, token);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }
                // Success is judged only by a non-null response stored in the field.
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
        /// Reads an initial balance workbook into an InitialPayrollBalanceDetails and submits it.
        /// Sheet 0 holds the pay id at (2,1), client at (3,1), vessel at (4,1) and currency at
        /// (4,9), with crew rows from row 8 that have the PPC id in column 1 and the rollover in
        /// column 9. Sheet 1, when present, lists accumulators from row 3, with the identifier in
        /// column 1 and the target column number in column 3.
        /// </summary>
        private async void ImportInitialBalanceExcel()
        {
            AddIsBusy();
            Spire.Xls.Workbook importedWorkbook = new Spire.Xls.Workbook();
            InitialPayrollBalanceDetails importBalanceFile = new InitialPayrollBalanceDetails();
            var importErrors = "";
            // A non-empty error text from ImportExcelFile stops processing and shows that text.
            importedWorkbook = ImportExcelFile(out importErrors, false);
            if (!string.IsNullOrEmpty(importErrors))
            {
                VMService.DialogService.Alert(importErrors);
            }
            else
            {
                if (importedWorkbook != null && importedWorkbook.Worksheets.Any())
                {
                    // The pay id cell must equal the selected period's PayId exactly. Otherwise
                    // the file is rejected as the wrong format.
                    importBalanceFile.PayrollPeriodId = importedWorkbook.Worksheets[0][2, 1].Value;
                    if (PayPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(importBalanceFile.PayrollPeriodId) && importBalanceFile.PayrollPeriodId == PayPeriodListSelectedItem.PayId)
                    {
                        _importPayPeriodId = PayPeriodListSelectedItem.PayId;
                        importBalanceFile.ClientId = importedWorkbook.Worksheets[0][3, 1].Value;
                        importBalanceFile.VesselId = importedWorkbook.Worksheets[0][4, 1].Value;
                        importBalanceFile.Currency = importedWorkbook.Worksheets[0][4, 9].Value;
                        importBalanceFile.CrewBalanceDetails = new List<CrewInitialPayrollBalanceDetails>();
                        List<Lookup> accumulatorDetails = null;
                        // A workbook with only one sheet has no accumulators.
                        if (importedWorkbook.Worksheets.Count() > 1 && importedWorkbook.Worksheets[1] != null)
                        {
                            accumulatorDetails = new List<Lookup>();
                            // Rows.Count is only an upper bound. Reading stops at the first blank
                            // identifier.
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
                        bool isCrewHavingAccumulators = accumulatorDetails != null && accumulatorDetails.Any();
                        // Crew rows are read only when sheet 0 is visible. A hidden sheet yields
                        // no rows, which leads to the missing-balances error below.
                        if (importedWorkbook.Worksheets[0].Visibility == Spire.Xls.WorksheetVisibility.Visible)
                        {
                            for (int i = 8; i <= importedWorkbook.Worksheets[0].Rows.Count(); i++)
                            {
                                CrewInitialPayrollBalanceDetails crewDetail = new CrewInitialPayrollBalanceDetails();
                                crewDetail.PPCId = importedWorkbook.Worksheets[0][i, 1].Value;
                                if (string.IsNullOrWhiteSpace(crewDetail.PPCId))
                                {
                                    break;
                                }
                                // A row is kept if its rollover cell is non-blank or any of its
                                // accumulator cells is non-blank. For example, a blank rollover
                                // with an accumulator cell of "0" is still kept, with rollover 0
                                // and no accumulator entries.
                                bool canAddForSave = true;
                                decimal rolloverAmount;
                                // A cell that does not parse leaves the rollover at 0, but a
                                // non-blank unparsable cell still marks the row as kept.
                                decimal.TryParse(importedWorkbook.Worksheets[0][i, 9].Value, out rolloverAmount);
                                crewDetail.RolloverBalance = rolloverAmount;
                                if (string.IsNullOrWhiteSpace(importedWorkbook.Worksheets[0][i, 9].Value))
                                {
                                    canAddForSave = false;
                                }
                                if (isCrewHavingAccumulators)
                                {
                                    crewDetail.Acummulators = new List<KeyValuePair<string, decimal?>>();
                                    foreach (Lookup crewAccumulatorDetail in accumulatorDetails)
                                    {
                                        // Column F of the second sheet gives the first sheet's
                                        // column for this accumulator. It is skipped if that
                                        // cell is not a whole number.
                                        int accumulatorColumnIndex;
                                        if (!int.TryParse(crewAccumulatorDetail.Description, out accumulatorColumnIndex))
                                        {
                                            continue;
                                        }
                                        if (!string.IsNullOrWhiteSpace(importedWorkbook.Worksheets[0][i, accumulatorColumnIndex].Value))
                                        {
                                            canAddForSave = true;
                                        }
                                        decimal accumulatorAmount;
                                        if (decimal.TryParse(importedWorkbook.Worksheets[0][i, accumulatorColumnIndex].Value, out accumulatorAmount))
                                        {
                                            // Zero amounts are dropped, so only non-zero
                                            // accumulators are sent, keyed by the accumulator
                                            // identifier.
                                            if (accumulatorAmount != 0)
                                            {
                                                crewDetail.Acummulators.Add(new KeyValuePair<string, decimal?>(crewAccumulatorDetail.Identifier, accumulatorAmount));
                                            }
                                        }
                                    }
                                }
                                if (canAddForSave)
                                {
                                    importBalanceFile.CrewBalanceDetails.Add(crewDetail);
                                }
                            }
                        }
                        // Rejects the file unless at least one kept crew row passes CheckAmount on
                        // its rollover or has a non-zero accumulator.
                        if (!(importBalanceFile != null && importBalanceFile.CrewBalanceDetails != null && importBalanceFile.CrewBalanceDetails.Any(item => CheckAmount(item.RolloverBalance) || (item.Acummulators != null && item.Acummulators.Any()))))
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Import failed as initial rollover as well as accumulator balances are missing for all crews.");
                            // The early return skips the RemoveIsBusy at the end of the method, so
                            // the busy state is released here.
                            RemoveIsBusy();
                            return;
                        }
                        try
                        {
                            _initialExcelImportResponse = await VMService.DataService.GrossPayrollServiceCoreAPI.ImportInitialPayrollBalanceBatch(importBalanceFile, GetCurrentCancellationToken());
                        }
                        catch (OperationCanceledException)
                        {

                        }
                        // A blank or missing request id, as after cancellation, is reported as
                        // failure.
                        if (!string.IsNullOrWhiteSpace(_initialExcelImportResponse))
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Success, "The imported initial balance file will be saved shortly. You will get a system notification once it is saved.");
                        }
                        else
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Request initialization failed for import of initial balance details.");
                        }
                    }
                    else
                    {
                        // This is reached when the pay id cell does not match or no period is
                        // selected. With no period selected, the pay period name is left empty.
                        VMService.DialogService.AlertOnUI(MessageType.Error, $"Invalid file format for pay period '{PayPeriodListSelectedItem?.PayName}' of vessel '{_tempobj.VesselName}'.");
                    }
                }
            }
            // This single call balances the AddIsBusy at the start of the method on every path
            // except the early return above.
            RemoveIsBusy();
        }
        /// <summary>
        /// Searches the document cloud for the selected period's payslip and downloads the first
        /// match. A cancelled search returns silently, and an empty result shows "File not found."
        /// </summary>
        private async void DownloadPayslipForPeirod()
        {
            if (PayPeriodListSelectedItem != null && !String.IsNullOrEmpty(PayPeriodListSelectedItem.PayId))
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
                    // The search token is released and a new one is created, so the download runs
                    // under its own token.
                    ReleaseCurrentCancelationToken();
                    // Takes the first result whose MatchedId equals the PayId and whose category
                    // is Payslip. If none matches, FirstOrDefault yields null and that value is
                    // passed on.
                    DownloadPayslipForPeirodByIdentifier(cloudResult.Where(y => y.MatchedId == PayPeriodListSelectedItem.PayId && y.DocumentCategory == DataServices.Shared.Enumerations.Document.DocumentCategory.Payslip)
                                                                    .Select(x => x.CloudDocumentIdentifier)
                                                            .FirstOrDefault(), false, false, CreateCurrentCancelationToken());
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "File not found.");
                }
            }
        }

        /// <summary>
        /// Searches for successfully sent payslip documents matched to the selected period's PayId.
        /// The value passed in is overwritten by the search result.
        /// </summary>
        private async Task<List<CloudDocumentSearchResponse>> GetPayPeriodPayslipFromCloudByPayId(List<CloudDocumentSearchResponse> cloudResult)
        {
            CloudDocumentSearchRequest cloudRequest = new CloudDocumentSearchRequest
            {
                DocumentCategories = new List<DataServices.Shared.Enumerations.Document.DocumentCategory> { DataServices.Shared.Enumerations.Document.DocumentCategory.Payslip },
                MatchedIdentifiers = new List<string> { PayPeriodListSelectedItem.PayId },
                Status = DataServices.Shared.Enumerations.Document.CloudUploadStatus.SentSuccess
            };
            // Any current token is released before a new one is created, so an earlier pending
            // request under the old token is not reused.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            cloudResult = await VMService.DataService.SolmeLixDocumentServiceAPI.CloudDocumentSearch(cloudRequest, cancelToken);
            return cloudResult;
        }

        /// <summary>
        /// Starts the download without awaiting it, and only when the period has an APSPeriodEttId.
        /// </summary>
        private void DownloadAPSPayslipForPeriod()
        {
            if (PayPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(PayPeriodListSelectedItem.APSPeriodEttId))
            {
                _ = DownloadAPSPayslipForPeriodAsync();
            }
        }

        /// <summary>
        /// Downloads the document for the period's APSPeriodEttId and passes the returned path to
        /// Process.Start. A cancelled or empty result opens nothing.
        /// </summary>
        private async Task DownloadAPSPayslipForPeriodAsync()
        {
            string path = null;
            DownloadDocumentRequest request = new DownloadDocumentRequest();
            request.EttId = PayPeriodListSelectedItem.APSPeriodEttId;
            request.EtxId = "GLAS00000127";
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            ProgressIndicator progress = new ProgressIndicator();
            try
            {
                path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(request, null, cancelToken);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                // Released in finally so a failed download does not leave the view busy.
                RemoveIsBusy();
            }
            if (!string.IsNullOrWhiteSpace(path))
            {
                Process.Start(path);
            }
        }

        /// <summary>
        /// Sync is allowed only with a selected period that has a PayId and a client object that
        /// has an AccountingCompanyId.
        /// </summary>
        private bool CanSyncOnBoardData()
        {
            return PayPeriodListSelectedItem!= null && !string.IsNullOrWhiteSpace(PayPeriodListSelectedItem.PayId) && _tempobj != null && !string.IsNullOrWhiteSpace(_tempobj.AccountingCompanyId);
        }
        /// <summary>
        /// Runs the check and sync without awaiting them. A null period passes a null payId.
        /// </summary>
        private void SyncDataFromOnboard()
        {
            _ = CheckInitialBalanceSubmissionAndSyncTaskFromOnboard(PayPeriodListSelectedItem?.PayId);
        }
        /// <summary>
        /// When initial rollover balances are not yet marked as imported, asks the service whether
        /// the master has not submitted them. If so, it confirms with the user, and Yes syncs with
        /// true while No just releases busy. In every other case it syncs with false.
        /// </summary>
        private async Task CheckInitialBalanceSubmissionAndSyncTaskFromOnboard(string payId)
        {
            if (!_isInitialRolloverAlreadyImported)
            {
                AddIsBusy();
                try
                {
                    var initialFileNotImported = await VMService.DataService.GrossPayrollServiceCoreAPI.CheckInitialBalancesNotSubmittedByMaster(PayPeriodListSelectedItem.PayId, GetCurrentCancellationToken());
                    if (initialFileNotImported)
                    {
                        DialogParameters dialogParameters = new DialogParameters
                        {
                            OkButtonContent = "Yes",
                            CancelButtonContent = "No",
                            Content = "The initial balances excel yet not uploaded for the current period. Are you sure there is no initial balances to import against action 'Initial Balance File Import'?"
                        };
                        dialogParameters.Closed = async (response) =>
                        {
                            // A null or false dialog result is treated as No.
                            if (response.HasValue && response.Value)
                            {
                                await SyncFromOnboard(payId, true);
                            }
                            else
                            {
                                // The No branch releases busy on its own. The finally block below
                                // also releases busy once when the try exits.
                                RemoveIsBusy();
                                return;
                            }
                        };

                        // The confirmation sets the sync flag to true only after the user answers
                        // Yes.
                        VMService.DialogService.Confirm(dialogParameters);
                    }
                    else
                    {
                        await SyncFromOnboard(payId, false);
                    }
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }
            }
            else
            {
                // Already imported, so no server check or confirmation is needed.
                await SyncFromOnboard(payId, false);
            }
        }
    }
}
