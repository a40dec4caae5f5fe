/*
 * Handles importing an offsigner's crew allotment file and several payroll actions on the selected
 * offsigners. An import first sends `_importAllotmentFile` to the payroll service for validation.
 * If any entry comes back with errors, those rows are removed from the file in place and a
 * validation review screen opens. If there are none, the file goes straight to
 * `ImportAllotmentInitialisation`, which submits a batch and reports the returned request id. The
 * duplicate-removal and check-validation commands both re-enter this validation path, and they
 * share `_duplicateAllotmentDetails` with the final import step. The remaining methods build
 * requests to rerun payroll, export payroll Excel per pay period, and open the payslip preview
 * dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using EvraTo.Framework.Resource.Common;
using EvraTo.Framework.Resource.Resources.GrossPayroll;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    public partial class CrewDetailsOffsignersDetailViewModel : BaseNavigationViewModel
    {

        #region Command Method

        /// <summary>
        /// Removes the duplicate allotments and payment cards.
        /// </summary>
        private async void RemoveDuplicateAllotmentsAndPaymentCards()
        {
            // Nothing happens here unless duplicates were recorded, not even revalidation, so the
            // command is inert when `_duplicateAllotmentDetails` is null or empty.
            if (_importAllotmentFile != null && _duplicateAllotmentDetails != null && _duplicateAllotmentDetails.Any())
            {
                if (_importAllotmentFile.CrewAllotmentDetailList != null && _importAllotmentFile.CrewAllotmentDetailList.Any())
                {
                    // For each duplicate, only the first matching allotment row is removed.
                    // Because && binds tighter than ||, a row matches on `PPC_Id` plus `CAL_Id`,
                    // or else on `PPC_Id` together with pay centre id, adjustment type,
                    // beneficiary account number, name, bank and amount. When nothing matches,
                    // `FirstOrDefault` yields null and that is what gets passed to `Remove`.
                    _duplicateAllotmentDetails.ForEach(invalidAllotment =>
                      _importAllotmentFile.CrewAllotmentDetailList.Remove
                      (_importAllotmentFile.CrewAllotmentDetailList.Where(input => input.PPC_Id == invalidAllotment.PPC_Id && input.CAL_Id == invalidAllotment.CAL_Id || (string.Equals(input.PPC_Id, invalidAllotment.PPC_Id) && string.Equals(input.PayCenterId, invalidAllotment.Cen_Id)
                      && string.Equals(input.AdjustmentTypeName, invalidAllotment.AdjustmentTypeName) && string.Equals(input.BeneficiaryAccountNumber, invalidAllotment.BeneficiaryAccountNumber)
                      && string.Equals(input.BeneficiaryAccountName, invalidAllotment.BeneficiaryName) && string.Equals(input.BeneficiaryBank, invalidAllotment.BeneficiaryBankName)
                       && (input.AllotmentAmount == invalidAllotment.AllotmentAmount))).FirstOrDefault()));
                }
                if (_importAllotmentFile.CrewAllotmentPaymentCardDetailsList != null && _importAllotmentFile.CrewAllotmentPaymentCardDetailsList.Any())
                {
                    // Payment cards match on `PpcId` plus `CpcId`, or else on `PpcId`,
                    // `Identifier` equal to the beneficiary account number, and amount.
                    _duplicateAllotmentDetails.ForEach(invalidAllotment =>
                      _importAllotmentFile.CrewAllotmentPaymentCardDetailsList.Remove
                      (_importAllotmentFile.CrewAllotmentPaymentCardDetailsList.Where(input => input.PpcId == invalidAllotment.PPC_Id && input.CpcId == invalidAllotment.CPC_ID || (input.PpcId == invalidAllotment.PPC_Id
                       && input.Identifier == invalidAllotment.BeneficiaryAccountNumber && input.AllotmentAmount == invalidAllotment.AllotmentAmount)).FirstOrDefault()));
                }
                // The trimmed file is validated again before anything is imported, and
                // `_duplicateAllotmentDetails` is kept so the all-duplicates check in
                // `ImportAllotmentInitialisation` can still run.
                await ImportAllotmentsAfterValidation();
            }
        }
        /// <summary>
        /// Checks the import validations.
        /// </summary>
        private async void CheckImportValidations()
        {
            // Dropping the duplicate list means the later all-duplicates check cannot fire, so the
            // file is validated and imported with its duplicate rows still in it.
            if (_duplicateAllotmentDetails != null)
            {
                _duplicateAllotmentDetails.Clear();
                _duplicateAllotmentDetails = null;
            }
            await ImportAllotmentsAfterValidation();
        }

        /// <summary>
        /// Check Amount.
        /// </summary>
        /// <param name="amount"></param>
        /// <returns></returns>
        private static bool CheckAmount(decimal? amount)
        {
            // Both a missing value and zero fail the check: null gives false, 0 gives false, 12.50
            // gives true.
            return amount.HasValue && amount.Value != decimal.Zero;
        }

        /// <summary>
        /// Imports the allotments after validation.
        /// </summary>
        private async Task ImportAllotmentsAfterValidation()
        {
            if (_importAllotmentFile != null)
            {
                List<AllotmentValidationResponse> allotmentDetails = new List<AllotmentValidationResponse>();
                try
                {
                    // A cancelled validation returns here, so nothing is imported unvalidated.
                    allotmentDetails = await VMService.DataService.GrossPayrollServiceCoreAPI.GetImportAllotmentValidationErrors(_importAllotmentFile, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                    return;
                }

                // Only entries with a non-empty `ValidationErrors` list count as invalid. A null
                // response, or one with no errors, falls through to the import.
                if (allotmentDetails != null && allotmentDetails.Any(item => item.ValidationErrors != null && item.ValidationErrors.Any()))
                {
                    var invalidAllotmentDetails = allotmentDetails.Where(item => item.ValidationErrors != null && item.ValidationErrors.Any()).ToList();
                    // If the client or either period date is missing, invalid rows are neither
                    // removed nor shown and nothing is imported.
                    if (_selectedClient != null && _startDate.HasValue && _endDate.HasValue)
                    {
                        // Invalid rows are stripped before navigating so that
                        // `_importAllotmentFile` holds only valid rows when the review screen
                        // later triggers `ImportValidAllotments`.
                        RemoveInvalidAllotment(invalidAllotmentDetails);
                        Dictionary<string, object> inputParameter = new Dictionary<string, object>(){
                                    { "ClientId", _selectedClient.ClientId },
                                    { "PayRollPeriodStartDate", _startDate.Value },
                                    { "PayRollPeriodEndDate", _endDate.Value },
                                    { "PayId", _selectedClient.PayId },
                                    { "InvalidAllotmentDetails", invalidAllotmentDetails }
                                };
                        // The review screen receives the invalid entries together with the client,
                        // period and pay id needed to show them.
                        VMService.ModuleNavigationService.GrossPayroll.NavigateImportAllotmentsValidation(NavigationContext, inputParameter);
                    }
                }
                else
                {
                    await ImportAllotmentInitialisation(_importAllotmentFile);
                }
            }
        }

        /// <summary>
        /// Imports the allotment initialisation.
        /// </summary>
        /// <param name="importFile">The import file.</param>
        private async Task ImportAllotmentInitialisation(ImportCrewAllotmentRequest importFile)
        {
            if (importFile != null)
            {
                // The sum of the two stored list counts is compared with the number of duplicates.
                // For example, 3 allotments plus 2 payment cards gives 5, and 5 recorded
                // duplicates means nothing remains to import.
                int crewallotmentcount = _crewAllotmentDetailListCount + _crewAllotmentPaymentCardDetailsListCount;

                // This check comes before the list-emptiness check so the user gets the more
                // specific duplication warning.
                if (_duplicateAllotmentDetails != null && _duplicateAllotmentDetails.Any() && crewallotmentcount == _duplicateAllotmentDetails.Count)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "All the imported payment details are excluded due to duplication, therefore there are no transactions to import.");
                }
                else if ((importFile.CrewAllotmentDetailList != null && importFile.CrewAllotmentDetailList.Any()) || (importFile.CrewAllotmentPaymentCardDetailsList != null && importFile.CrewAllotmentPaymentCardDetailsList.Any()))
                {
                    // `AddIsBusy` is paired with `RemoveIsBusy` in the finally block, so the busy
                    // state is released on success, cancellation or any other exception.
                    AddIsBusy();
                    try
                    {
                        _importAllotmentRequestId = await VMService.DataService.GrossPayrollServiceCoreAPI
                            .ImportCrewAllotmentDetailsBatch(importFile, GetCurrentCancellationToken());
                    }
                    catch (OperationCanceledException)
                    {
                        // A cancelled submission clears the request id, so it ends in the error
                        // alert below rather than the success message.
                        _importAllotmentRequestId = null;
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                    // A non-blank request id is the only sign the batch was accepted. The save
                    // itself completes later and is reported by a system notification.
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
                    // This branch is reached when both lists are null or empty, for example after
                    // validation has removed every row.
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Import crew allotment details failed as allotment and payment card details are missing.");
                }
            }
        }

        /// <summary>
        /// Imports the valid allotments.
        /// </summary>
        /// <param name="allotmentToken">The allotment token.</param>
        private async void ImportValidAllotments(string allotmentToken)
        {
            // Only the exact token string starts the import. No revalidation happens here; it
            // relies on `RemoveInvalidAllotment` having already pruned the file.
            if (allotmentToken == "ImportAllotmentToken" && _importAllotmentFile != null)
            {
                await ImportAllotmentInitialisation(_importAllotmentFile);
            }
        }

        /// <summary>
        /// Removes the invalid allotment.
        /// </summary>
        /// <param name="invalidAllotmentDetails">The invalid allotment details.</param>
        private void RemoveInvalidAllotment(List<AllotmentValidationResponse> invalidAllotmentDetails)
        {
            // The allotment list and the payment-card list are each checked for null separately.
            if (_importAllotmentFile != null
                && invalidAllotmentDetails != null && invalidAllotmentDetails.Any())
            {
                // Allotment rows match on `PPC_Id` plus `CAL_Id`, or else on `PPC_Id` with pay
                // centre name, adjustment type, beneficiary account number, name, bank and
                // currency. Unlike duplicate removal, amount is not compared, and pay centre is
                // matched by name rather than id. One row is removed per invalid entry.
                if (_importAllotmentFile.CrewAllotmentDetailList != null)
                invalidAllotmentDetails.ForEach(invalidAllotment =>
                  _importAllotmentFile.CrewAllotmentDetailList.Remove(_importAllotmentFile.CrewAllotmentDetailList.Where(input =>
                  input.PPC_Id == invalidAllotment.PPC_Id && input.CAL_Id == invalidAllotment.CAL_Id || input.PPC_Id == invalidAllotment.PPC_Id && input.PayCenterName == invalidAllotment.PayCenterName && input.AdjustmentTypeName == invalidAllotment.AdjustmentTypeName
                  && input.BeneficiaryAccountNumber == invalidAllotment.BeneficiaryAccountNumber && input.BeneficiaryAccountName == invalidAllotment.BeneficiaryName && input.BeneficiaryBank == invalidAllotment.BeneficiaryBankName
                  && input.BeneficiaryAccountCurrency == invalidAllotment.BeneficiaryAccountCurrency).FirstOrDefault()));
                // Payment cards are matched only on the `CpcId` and `PpcId` pair, and the first
                // match per invalid entry is removed.
                if (_importAllotmentFile.CrewAllotmentPaymentCardDetailsList != null)
                invalidAllotmentDetails.ForEach(invalidPaymentCards =>
                  _importAllotmentFile.CrewAllotmentPaymentCardDetailsList.Remove(_importAllotmentFile.CrewAllotmentPaymentCardDetailsList.Where(input => input.CpcId == invalidPaymentCards.CPC_ID && input.PpcId == invalidPaymentCards.PPC_Id)
                          .FirstOrDefault()));
            }
        }

        private bool CanImportAllotments()
        {
            // Import needs exactly one selected offsigner who is not on board. A null
            // `IsVesselOnboard` counts as not on board through `GetValueOrDefault`.
            return OffsignerCrewList != null && OffsignerCrewList.SelectedItemCount == 1 && OffsignerCrewList.Any() && OffsignerCrewList.SelectedItems != null && !OffsignerCrewList.SelectedItems.Any(x => x.IsVesselOnboard.GetValueOrDefault());
        }

        private void CreteMemo()
        {
        }

        private void ReRunPayroll()
        {
            // The rerun only proceeds when `CanMultipleVesselSelection` allows the current
            // selection.
            if (CanMultipleVesselSelection())
            {
                // This flag is true only when every selected crew member is extra crew. It is
                // passed on to `ProcessPayrollAsync`.
                bool iswithoutContract = OffsignerCrewList.SelectedItems.All(x => x.IsExtraCrew == true);
                // Selected crew who are neither extra crew nor have a `ContractId` are left out of
                // both lists. Pay ids are made distinct, but transaction header ids are not.
                _payrollProcessRequest = new PayrollProcessRequest
                {
                    PayperiodList = OffsignerCrewList.SelectedItems.Where(x => x.IsExtraCrew == true || !string.IsNullOrWhiteSpace(x.ContractId)).Select(x => x.PayId).Distinct().ToList(),   
                    CrewList = OffsignerCrewList.SelectedItems.Where(x => x.IsExtraCrew == true || !string.IsNullOrWhiteSpace(x.ContractId))
                                                              .Select(x => x.PeriodTransactionHeaderId).ToList(),
                    IsOffSigners = true
                };
                // The task is discarded, so this method returns before processing finishes, and
                // `ProcessPayrollAsync` owns any follow-up handling.
                _ = ProcessPayrollAsync(iswithoutContract);
            }
        }

        private void SendFileToMaster()
        {
           // Fire-and-forget: the busy state and success or error alerts are handled inside the
           // awaited method.
           _ = GeneratePayrollExcelAndSendToMaster();
        }


        private async Task GeneratePayrollExcelAndSendToMaster()
        {
            _exportRequestId = null;
            // One export entry is built per pay period. For example, three selected crew with pay
            // ids A, A and B give two entries: A with two header ids and B with one.
            PayrollExcelRequest payrollExcelRequest = new PayrollExcelRequest
            {
                TRExcelExportList = OffsignerCrewList.SelectedItems.GroupBy(x => x.PayId)
                        .Select(g => new TRExcelExportRequest
                        {
                            PayId = g.Key,
                            PpcIds = g.Select(x => x.PeriodTransactionHeaderId).ToList()
                        }).ToList()
            };
            _exportRequestId = null;
            // An empty grouping skips the service call, leaves `_exportRequestId` null, and shows
            // the failure alert.
            if (payrollExcelRequest.TRExcelExportList != null && payrollExcelRequest.TRExcelExportList.Any())
            {
                AddIsBusy();
                CancellationToken token = GetCurrentCancellationToken();
                try
                {
                    _exportRequestId = await VMService.DataService.GrossPayrollServiceCoreAPI.GeneratePayrollExcelTemplateBatch(payrollExcelRequest, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }

            // Success is judged only by receiving a non-blank request id. The Excel is produced
            // and sent asynchronously on the service side.
            if (!string.IsNullOrWhiteSpace(_exportRequestId))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Payroll excel sending process request initialized successfully.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Payroll excel sending process request initialization failed.");
            }
        }

        /// <summary>
        /// Generates the pay slip preview.
        /// </summary>
        private void GeneratePaySlipPreview(bool isRegenerate)
        {
            List<PayrollPeriodRequest> PayrollPeriodRequest = new List<PayrollPeriodRequest>();
            // The payslip action is chosen up front and handed to the preview dialog, which
            // decides when to invoke it.
            Action generatePaySlip;
            if (isRegenerate)
            {
                generatePaySlip = RegenerateCrewPayslip;
            }
            else
            {
                generatePaySlip = CreatePayslip;
            }
            if (OffsignerCrewList != null && OffsignerCrewList.SelectedItems != null && OffsignerCrewList.SelectedItems.Any())
            {
                // Grouping by `PayId` yields one period request per pay period. Each one's
                // `PPC_IdList` re-filters the selection by that key, which gives the same members
                // as the group.
                var request = OffsignerCrewList.SelectedItems.GroupBy(x => x.PayId);

                foreach (var item in request)
                {
                    PayrollPeriodRequest.Add(new PayrollPeriodRequest
                    {
                        PayId = item.Key,
                        PPC_IdList = OffsignerCrewList.SelectedItems.Where(x => x.PayId == item.Key).Select(y => y.PeriodTransactionHeaderId).ToList()
                    });
                }
            }
            // The dialog opens even with no selection, carrying an empty request list. Missing
            // start or end dates become `DateTime.MinValue` through `GetValueOrDefault`.
            GeneratePayslipPreviewNavigationParameter generatePayslipPreviewNavigationParameter = new GeneratePayslipPreviewNavigationParameter
            {
                FetchAdditionalDetails = true,
                IsForOffsigners = true,
                PayPeriodListSelectedItem = new PayrollPeriodHeaderViewModel(new PayrollPeriodHeader { PayPeriodStartDate = StartDate.GetValueOrDefault(), PayPeriodEndDate = EndDate.GetValueOrDefault() }, NavigationContext),
                GeneratePayslip = generatePaySlip,
                PayslipGenerationFlag = isRegenerate ? PayslipGenerationStage.RegenerateCrewPayslip : PayslipGenerationStage.UnGenerated,
                PayrollPeriodRequest = PayrollPeriodRequest
            };
            VMService.ModuleNavigationService.GrossPayroll.NavigateToGeneratePayslipPreviewDialog(NavigationContext, generatePayslipPreviewNavigationParameter);
        }

        /// <summary>
        /// Generates the payroll preview.
        /// </summary>
        private void GeneratePayrollPreview()
        {
            // Passing false selects `CreatePayslip` and the `UnGenerated` stage rather than the
            // regenerate path.
            GeneratePaySlipPreview(false);
        }

        #endregion

    }
}
