/*
 * Provides the command handlers for the selected pay period and crew in the payroll item view.
 * Each action has a Can… predicate that mostly checks PayPeriodListSelectedItem and its PayId, and
 * an action that calls a service, navigates, or opens a file. The actions cover the bulk
 * adjustment import, sending the payroll to the master, summary navigation and re-running a
 * payroll. They also cover generating, sending and downloading the portage bill, downloading
 * payslips one by one or as a zip, and fetching APS payslips to re-encrypt and merge them. Service
 * calls raise the busy indicator with AddIsBusy and lower it with RemoveIsBusy, and use the view
 * model's current cancellation token. For APS payslips, GetPayslip must fill _filePaths before
 * MergePayslips reads, copies, merges and deletes those files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Spire.Pdf;
using Spire.Pdf.Security;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    public partial class PayrollItemViewModel : DetailViewModel<ClientSetUpResponseViewModel>
    {
        #region Public Methods

        /// <summary>
        ///     Removes the invalid adjustments from the importFile.
        /// </summary>
        /// <param name="invalidAdjustmentDetails">The invalid adjustment details.</param>
        private void RemoveInvalidAdjustments(List<BulkAdjustmentExcelDetails> invalidAdjustmentDetails)
        {
            // Does nothing unless there is an import file, its adjustment list is non-empty, and
            // at least one invalid adjustment was reported.
            if (_importFile != null && _importFile.CrewAdjustmentDetailList != null && _importFile.CrewAdjustmentDetailList.Any() && invalidAdjustmentDetails != null && invalidAdjustmentDetails.Any())
            {
                // For each invalid entry, only the first detail whose PeriodTransactionHeaderId
                // equals its PpcId is removed. If two details share that id, one stays. If nothing
                // matches, Remove receives null and the list is left as it was, unless it holds a
                // null entry.
                invalidAdjustmentDetails.ForEach(invalidAdjustment => _importFile.CrewAdjustmentDetailList.Remove(_importFile.CrewAdjustmentDetailList.Where(input => input.PeriodTransactionHeaderId == invalidAdjustment.PpcId).FirstOrDefault()));
            }
        }
        /// <summary>
        ///     Import the Bulk Adjustments into the database
        /// </summary>
        /// <param name="importFile">The import file.</param>
        private async Task ImportBulkAdjustments(ImportBulkAdjustmentRequest importFile)
        {
            // Raises the busy indicator, which is lowered again after the result message is shown.
            AddIsBusy();
            // Cleared first, so that a cancelled call leaves the id null and falls into the
            // failure branch.
            _bulkAdjustmentImportRequestId = null;
            try
            {
                // The service returns a request id. A non-null id means the batch was accepted for
                // background saving, and completion is announced later by a system notification.
                _bulkAdjustmentImportRequestId = await VMService.DataService.GrossPayrollServiceCoreAPI.ImportPayrollBulkAdjustmentBatch(importFile, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            // Both a cancelled call and a null id from the service lead to the "Import failed."
            // message.
            if (_bulkAdjustmentImportRequestId != null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "The adjustment excel file will be saved shortly. You will get a system notification once it is saved.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Import failed.");
            }
            RemoveIsBusy();
        }

        /// <summary>
        ///     Imports the valid adjustments once the import token is received.
        /// </summary>
        /// <param name="adjustmentToken">The adjustment token.</param>
        private void ImportValidAdjustments(string adjustmentToken)
        {
            // Acts only on this exact token string. Any other token is ignored.
            if (adjustmentToken == "ImportAdjustmentToken")
            {
                // Importing needs a loaded import file, so nothing happens without one.
                if (_importFile != null)
                {
                    ShowImportedTotalAndImport();
                }
            }
        }

        #endregion

        #region Payslip and Payroll Actions

        #region Send To Master

        bool CanSendToMaster()
        {
            // Enabled only when a pay period is selected and it has a non-blank PayId.
            return PayPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(PayPeriodListSelectedItem.PayId);
        }

        void SendToMaster()
        {
            // Performs the whole action, so the send runs only through this command's enablement
            // check.
            GeneratePayrollExcelAndSendToMaster();

        }

        #endregion

        #region Earning Deduction Summary

        bool CanEarningDeductionSummary()
        {
            // Requires every value the navigation call below passes: PayId, the period date range,
            // the vessel identifier and the vessel currency.
            return PayPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(PayPeriodListSelectedItem.PayId) &&
                !string.IsNullOrWhiteSpace(PayPeriodListSelectedItem.PayPeriodStartAndEndDate) && _tempobj != null &&
                !string.IsNullOrWhiteSpace(_tempobj.VesselIdentifier)
                && !string.IsNullOrWhiteSpace(VesselCurrency);
        }

        void EarningDeductionSummary()
        {
            // Checks for null again because the method can run without the predicate being
            // consulted.
            if (PayPeriodListSelectedItem != null && _tempobj != null)
            {
                VMService.ModuleNavigationService.GrossPayroll.NavigateVesselTransactionSummary(NavigationContext, PayPeriodListSelectedItem.PayId, PayPeriodListSelectedItem.PayPeriodStartAndEndDate, _tempobj.VesselIdentifier, VesselCurrency);
            }
        }

        #endregion

        #region Crew Allotment Summary

        void CrewAllotmentSummary()
        {
            // Null-conditional reads put null values into the parameters instead of throwing when
            // no period or vessel entity is set.
            Dictionary<string, object> parameter = new Dictionary<string, object>
            {
                { "PayRollPeriodDate", PayPeriodListSelectedItem?.PayPeriodStartAndEndDate },
                { "VesselName", _tempobj?.Entity?.VesselName },
                { "Currency", _tempobj?.Entity?.VesselCurrencyId }
            };
            // A selected crew-grid row takes precedence. The earning/deduction selection is used
            // only when the crew check fails, and with neither there is no CrewDetail key.
            if (CrewGridListSelectedItemExcludeCheck())
            {
                parameter.Add("CrewDetail", CrewViewModel.GetCrewGridListSelectedItem().Entity);
            }
            else
            {
                if (EarningDeductionListSelectedItemExcludeCheck())
                {
                    parameter.Add("CrewDetail", GetEarningDeductionListSelectedItem().Entity);
                }
            }
            VMService.ModuleNavigationService.GrossPayroll.NavigateCrewAllotmentDetailsView(NavigationContext, parameter);
        }

        #endregion

        #region ReRun      

        bool CanReRun()
        {
            // Only a selected period whose status is FAILED or REJECT can be re-run.
            return PayPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(PayPeriodListSelectedItem.PayId) && (_status == PayrollStatus.FAILED || _status == PayrollStatus.REJECT);
        }

        void ReRun()
        {
            // Builds a request containing just the selected period's PayId.
            PayrollProcessRequest request = new PayrollProcessRequest
            {
                PayperiodList = new List<string>
                {
                     PayPeriodListSelectedItem.PayId
                }
            };
            // Called without await, so ReRun returns before processing finishes.
            ProcessPayrollAsync(request);
        }

        #endregion

        #region Download Portage Bill

        bool CanDownloadPortageBill()
        {
            return PayPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(PayPeriodListSelectedItem.PayId);
        }

        async void DownloadPortageBill()
        {
            // Searches only completed uploads of the portage-bill category whose matched
            // identifier is the selected PayId.
            CloudDocumentSearchRequest cloudRequest = new CloudDocumentSearchRequest
            {
                DocumentCategories = new List<DocumentCategory> { DocumentCategory.PayrollPortageBill },
                MatchedIdentifiers = new List<string> { PayPeriodListSelectedItem.PayId },
                Status = CloudUploadStatus.Completed
            };
            // Creates a token for the search. DownloadDocumentFromCloud later releases it and
            // creates its own for the download.
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
            var cloudResult = await VMService.DataService.SolmeLixDocumentServiceAPI.CloudDocumentSearch(cloudRequest, cancelToken);

            // A null or empty search result shows the "file does not exist" error.
            if (cloudResult != null && cloudResult.Any())
            {

                // Takes the first result that matches both PayId and category. If none matches,
                // null is passed and the download method returns without any message.
                DownloadDocumentFromCloud(cloudResult.Where(y => y.MatchedId == PayPeriodListSelectedItem.PayId
            && y.DocumentCategory == DocumentCategory.PayrollPortageBill).Select(x => x.CloudDocumentIdentifier).FirstOrDefault());
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Cannot View Document - File Does Not Exist");
            }
            }
            catch (OperationCanceledException)
            {
            }
        }

        #endregion

        #region Portage bill Preview/Generate and Send

        bool CanPreviewPortageBill()
        {

            return (PayPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(PayPeriodListSelectedItem.PayId));
        }
        void PreviewPortageBill()
        {
            // Stores false before the call, meaning generate only, with no send to the master.
            _sendToMaster = false;
            PortageProcess(_sendToMaster);

        }

        public async void DownloadDocumentFromCloud(string ett_id)
        {
            // Releases the current token before creating the one used for this download.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            // A null identifier returns silently, without busy state or a message.
            if (ett_id != null)
            {
                // Requests the document by the given EttId together with a fixed EtxId.
                DownloadDocumentRequest request = new DownloadDocumentRequest
                {
                    EtxId = "GLAS00000123",
                    EttId = ett_id
                };
                AddIsBusy();
                try
                {
                    // The service returns a local file path. A blank path ends silently.
                    string documentPath = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(request, null, cancelToken);
                    if (!string.IsNullOrWhiteSpace(documentPath))
                    {
                        if (File.Exists(documentPath))
                        {
                            // Opens the downloaded file with the shell's default application for
                            // its type.
                            System.Diagnostics.Process.Start(documentPath);
                        }
                        else
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Cannot View Document - File Does Not Exist");
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any other failure is reported in a general alert. The finally block always
                    // lowers the busy indicator.
                    VMService.DialogService.Alert(string.Format("An error occurred opening the file", ex.Message));
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        bool CanPortageSendToMaster()
        {
            return PayPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(PayPeriodListSelectedItem.PayId);
        }
        void SendPortageToMaster()
        {
            // True asks the service to send the generated portage to the master as well as
            // generating it.
            _sendToMaster = true;
            PortageProcess(_sendToMaster);
        }
        async void PortageProcess(bool sendToMaster)
        {

            List<PayrollPeriodRequest> payrollExcelRequest = new List<PayrollPeriodRequest>();
            // The batch request holds a single entry for the selected PayId.
            payrollExcelRequest.Add(new PayrollPeriodRequest { PayId = PayPeriodListSelectedItem.PayId });
            AddIsBusy();
            var token = GetCurrentCancellationToken();
            try
            {
                // The response is kept in a field. A cancellation skips this assignment, and the
                // finally block still lowers the busy indicator.
                _portageSendResponse = await VMService.DataService.GrossPayrollServiceCoreAPI.GeneratePayrollPortageExcelBatch(payrollExcelRequest, sendToMaster, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // A non-empty response counts as success. Both the success and failure texts depend on
            // whether the request was a send or a generate.
            if (_portageSendResponse != null && _portageSendResponse.Any())
            {
                if (sendToMaster)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Portage sending process request initialized successfully.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Portage generate process request initialized successfully.");
                }
            }
            else
            {
                if (sendToMaster)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Portage sending process request initialized failed.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Portage generate process request initialized failed.");
                }
            }
        }
        #endregion

        #region Payslip Generation
        #region View Paysip
        bool CanViewPaySlip()
        {
            // The visible view decides which selection is checked. At least one row must be
            // selected, and every selected row must be non-excluded with a non-blank CrewEttId, so
            // a single excluded row disables the command.
            if (IsCrewOnBoardDetailsViewVisible)
            {
                return CrewViewModel != null && CrewViewModel.SelectedItems != null &&
               CrewViewModel.SelectedItems.Any() && CrewViewModel.SelectedItems.All(crew => !crew.IsExcluded && !string.IsNullOrWhiteSpace(crew.CrewEttId))
               && PayPeriodListSelectedItem != null;
            }
            else
            {
                return EarningDeductionList != null && EarningDeductionList.SelectedItems != null &&
               EarningDeductionList.SelectedItems.Any() && EarningDeductionList.SelectedItems.All(crew => !crew.IsExcluded && !string.IsNullOrWhiteSpace(crew.CrewEttId))
               && PayPeriodListSelectedItem != null;
            }
        }
        #endregion

        #region Download Payslip
        /// <summary>
        /// Has an empty body, so running it does nothing.
        /// </summary>
        void ViewPaySlip()
        {
        }
        #region Download Individual PDF Payslip
        void DownloadPayslipsIndividual()
        {
            if (IsCrewOnBoardDetailsViewVisible)
            {
                if (CanViewPaySlip())
                {
                    // The filter repeats the rule in CanViewPaySlip, so after that check passes it
                    // keeps every selected row's CrewEttId.
                    List<string> payEttIds = CrewViewModel.SelectedItems.Where(crew => crew.IsExcluded == false && !string.IsNullOrWhiteSpace(crew.CrewEttId))
                  .Select(crew => crew.CrewEttId)
                  .ToList();
                    // One fresh token is shared by every download started in the loop below.
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();
                    // True when more than one id is selected. For example, three selected crew
                    // give true and one gives false.
                    bool multiPayslipsInIndividualFormat = payEttIds.Any() && payEttIds.Count() > 1;
                    foreach (var id in payEttIds)
                    {
                        // Starts one call per id with the same flags and the shared token.
                        DownloadPayslipForPeirodByIdentifier(id, true, multiPayslipsInIndividualFormat, token);
                    }
                }
            }
            else
            {
                if (CanViewPaySlip())
                {
                    // Same id collection as the crew-grid branch, taken from the earning/deduction
                    // selection.
                    List<string> payEttIds = EarningDeductionList.SelectedItems.Where(crew => crew.IsExcluded == false && !string.IsNullOrWhiteSpace(crew.CrewEttId))
                      .Select(crew => crew.CrewEttId)
                      .ToList(); ;
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();
                    bool multiPayslipsInIndividualFormat = payEttIds.Any() && payEttIds.Count() > 1;
                    foreach (var id in payEttIds)
                    {
                        DownloadPayslipForPeirodByIdentifier(id, true, multiPayslipsInIndividualFormat, token);
                    }
                }
            }
        }
        #endregion

        #region Download Payslip PDF In Compressed(.zip) Format

        void DownloadPayslipsInZip()
        {
            if (IsCrewOnBoardDetailsViewVisible)
            {
                if (CanViewPaySlip())
                {
                    // Collects the selected rows' CrewEttIds in the same way as the individual
                    // download.
                    List<string> payEttIds = CrewViewModel.SelectedItems.Where(crew => crew.IsExcluded == false && !string.IsNullOrWhiteSpace(crew.CrewEttId))
                 .Select(crew => crew.CrewEttId)
                 .ToList();
                    ReleaseCurrentCancelationToken();
                    // The called method releases and re-creates the current token itself, so its
                    // service call uses a newer token than the one passed here.
                    DownloadMultiplePayslipsInZipAsync(payEttIds, CreateCurrentCancelationToken());
                }
            }
            else
            {
                if (CanViewPaySlip())
                {
                    List<string> payEttIds = EarningDeductionList.SelectedItems.Where(crew => crew.IsExcluded == false && !string.IsNullOrWhiteSpace(crew.CrewEttId))
                      .Select(crew => crew.CrewEttId)
                      .ToList();
                    ReleaseCurrentCancelationToken();
                    DownloadMultiplePayslipsInZipAsync(payEttIds, CreateCurrentCancelationToken());
                }
            }
        }
        private async Task DownloadMultiplePayslipsInZipAsync(List<string> payEttIds, CancellationToken token)
        {
            // A null or empty id list does nothing and shows no message.
            if (payEttIds != null && payEttIds.Any())
            {
                string responseId = null;
                ReleaseCurrentCancelationToken();
                AddIsBusy();
                try
                {
                    // The service returns a response id. The zip itself is delivered later, not
                    // returned here.
                    responseId = await VMService.DataService.GrossPayrollServiceCoreAPI.DownloadMultiplePayslipsInZip(payEttIds, CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }
                // A blank id, including one after cancellation, shows the error text.
                if (!string.IsNullOrWhiteSpace(responseId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Payslip(s) will get downloaded as zip soon.");
                }
                else
                    VMService.DialogService.AlertOnUI(MessageType.Information, "An error occurred while downloading the payslip(s).");
            }
        }
        #endregion
        #endregion

        #region Aps PaySip
        bool CanViewAPSPaySlip()
        {
            return CheckCrewSelected();
        }

        void ViewAPSPaySlip()
        {
            // Clears file paths left from an earlier fetch before starting a new one.
            if (_filePaths != null && _filePaths.Any())
            {
                _filePaths.Clear();
            }
            // Fetches only when the selected crew has at least one APS payslip EttId.
            if (CrewViewModel.GetCrewGridListSelectedItem().Entity.APSPayslipEttId != null && CrewViewModel.GetCrewGridListSelectedItem().Entity.APSPayslipEttId.Any())
            {
                // Not awaited. FetchAllApsPayslips runs the merge after GetPayslip completes.
                FetchAllApsPayslips(CrewViewModel.GetCrewGridListSelectedItem());
            }
        }
        private void MergePayslips()
        {
            if (_filePaths != null && _filePaths.Any())
            {
                // The output directory is taken from the first file's path, so copies and the
                // merged file are written there.
                string filePath = Path.GetDirectoryName(_filePaths.FirstOrDefault().Description);
                string crewId = "";
                string mergedPayslipPath = string.Empty;
                List<Lookup> mergePath = new List<Lookup>();
                foreach (var path in _filePaths)
                {
                    // Matches each file to a crew row by CrewId against the Lookup Identifier.
                    // Files with no matching row are skipped and never reach the merge list.
                    EvraTo.Framework.Common.Module.ViewModelBase.PayrollCrewSummaryResponseViewModel item =
                    CrewViewModel.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.CrewId) && x.CrewId.Equals(path.Identifier));
                    if (item != null)
                    {
                        {
                            if(item != null)
                            {
                                crewId = item.CrewId;
                                // A missing DOB becomes DateTime's default, which formats as
                                // "01010001". A DOB of 5 March 1990 formats as "05031990".
                                DateTime? dOB = item.DOB.GetValueOrDefault();
                                try
                                {
                                    // Opens the source PDF using the DOB, formatted as ddMMyyyy,
                                    // as its password.
                                    PdfDocument pdf = new PdfDocument(path.Description, string.Format("{0:ddMMyyyy}", dOB.GetValueOrDefault()));
                                    // Re-encrypts the file with an empty open password, the same
                                    // DOB string as owner password, 256-bit keys and the listed
                                    // permissions, so the copy opens without a password.
                                    pdf.Security.Encrypt(string.Empty, string.Empty, PdfPermissionsFlags.Print | PdfPermissionsFlags.EditContent | PdfPermissionsFlags.CopyContent | PdfPermissionsFlags.EditAnnotations | PdfPermissionsFlags.FillFields | PdfPermissionsFlags.AccessibilityCopyContent | PdfPermissionsFlags.FullQualityPrint, PdfEncryptionKeySize.Key256Bit, string.Format("{0:ddMMyyyy}", dOB.GetValueOrDefault()));

                                    //Save the copy
                                    var destinationFilePath = filePath + "\\" + Path.GetFileNameWithoutExtension(path.Description) + "_Copy.pdf";
                                    // Saves the copy as <name>_Copy.pdf next to the source. Any
                                    // failure is swallowed, and that file is left out of the
                                    // merge.
                                    pdf.SaveToFile(destinationFilePath);
                                    mergePath.Add(new Lookup() { Description = destinationFilePath, Identifier = path.Identifier });
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                    }
                }

                //clear the file list
                ClearFileList();

                // The first ClearFileList call deleted the original downloads. Switching the list
                // to the copies lets the second call delete them after merging.
                _filePaths = new List<Lookup>(mergePath);
                mergedPayslipPath = "";
                string mergedFileName = "";
                // crewId holds the last matched crew's id. If no file matched, the name is just
                // "_APS_Payslip.pdf".
                mergedFileName = crewId + "_APS_Payslip.pdf";
                mergedPayslipPath = Path.Combine(filePath, mergedFileName);
                try
                {
                    // Merges the copies in list order. Merge and save errors are swallowed, so a
                    // failed merge only shows up as a missing file below.
                    PdfDocumentBase doc = PdfDocument.MergeFiles(_filePaths.Select(x => x.Description).ToArray());
                    //Save the merged PDF document
                    doc.Save(mergedPayslipPath, FileFormat.PDF);
                    // Closes the merged document once it has been saved.
                    doc.Close();
                }
                catch (Exception)
                {
                }

                //clear the file list
                ClearFileList();

                // Always non-blank at this point, so whether the merged file exists decides
                // between opening it and showing the error.
                if (!string.IsNullOrWhiteSpace(mergedPayslipPath))
                {
                    if (File.Exists(mergedPayslipPath))
                    {
                        System.Diagnostics.Process.Start(mergedPayslipPath);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Cannot View Document - File Does Not Exist");
                    }
                }
            }
        }
        private async Task FetchAllApsPayslips(PayrollCrewSummaryResponseViewModel selectedItem)
        {
            // Awaited first, because MergePayslips reads the _filePaths that GetPayslip fills.
            await GetPayslip(selectedItem);
            MergePayslips();
        }


        private void ClearFileList()
        {
            // Deletes each listed file from disk but leaves the list's entries in place.
            if (_filePaths != null && _filePaths.Any())
            {
                foreach (var path in _filePaths)
                {
                    // Skips paths that are already gone. Deletion errors are ignored, so a locked
                    // file stays on disk.
                    if (File.Exists(path.Description))
                    {
                        try
                        {
                            File.Delete(path.Description);
                        }
                        catch (Exception) { }
                    }
                }
            }
        }
        #endregion

        #endregion
        #endregion
    }
}
