/*
 * Runs the portage-bill and payslip actions for the selected pay period and crew selection, and
 * closes the period after a confirmation. Portage bills are found by a cloud document search and
 * opened locally, or a generate/send request is sent for the period's PayId. Payslips are
 * requested per crew or as one zip. APS payslips are downloaded one by one into the shared
 * _filePaths list, then re-saved, merged into one PDF and opened, so the downloads must finish
 * before the merge. Each network call is wrapped in AddIsBusy/RemoveIsBusy, and most calls take a
 * cancellation token from the view model's current-token helpers.
 */
using Microsoft.Win32;
using Spire.Pdf;
using Spire.Pdf.Security;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Start;
using EvraTo.Contracts.Custom.GrossPayroll;
using System.Windows;
using EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Data;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared;
using EvraTo.Contracts;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    /// <summary>
    /// Provides payroll information.
    /// </summary>
    public partial class PayrollItemViewModel_MV : DetailViewModel<ClientSetUpResponseViewModel>
    {
        /// <summary>
        /// Download Portage Bill
        /// </summary>
        private async void DownloadPortageBill()
        {

            // The search is narrowed to uploaded portage documents whose matched identifier is the
            // selected period's PayId.
            var cloudRequest = new CloudDocumentSearchRequest
            {
                DocumentCategories = new List<DocumentCategory> { DocumentCategory.PortagePayroll },
                MatchedIdentifiers = new List<string> { PayPeriodListSelectedItem.PayId },
                Status = CloudUploadStatus.Uploaded
            };

            // If the search is cancelled, the method returns quietly without showing any alert.
            var cancelToken = CreateCurrentCancelationToken();

            List<CloudDocumentSearchResponse> cloudResult;
            try
            {
                cloudResult = await this.VMService.DataService.SolmeLixDocumentServiceAPI.CloudDocumentSearch(cloudRequest, cancelToken);
            }
            catch (OperationCanceledException)
            {
                return;
            }

            // A null or empty search result is reported the same way as a missing file.
            if (cloudResult != null && cloudResult.Any())
            {
                // The results are filtered again by PayId and category, and the first identifier
                // is taken; if nothing matches, null is passed and DownloadDocumentFromCloud then
                // does nothing.
                DownloadDocumentFromCloud(cloudResult.Where(y => y.MatchedId == this.PayPeriodListSelectedItem.PayId && y.DocumentCategory == DocumentCategory.PortagePayroll).Select(x => x.CloudDocumentIdentifier).FirstOrDefault());
            }
            else
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Warning, "Cannot View Document - File Does Not Exist");
            }
        }

        /// <summary>
        /// Function to validate whether current period can be pushed to previewing portage bill
        /// </summary>
        private bool CanPreviewPortageBill()
        {

            // Preview and send share this rule, because PortageProcess reads PayId from the
            // selected period without checking it again.
            return this.PayPeriodListSelectedItem != null &&
                   !string.IsNullOrWhiteSpace(this.PayPeriodListSelectedItem.PayId);

        }

        /// <summary>
        /// Function to preview a portage bill
        /// </summary>
        private void PreviewPortageBill()
        {
            // false selects generate mode: PortageProcess uses the flag both in the service
            // request and to choose between the generate and send messages.
            _sendToMaster = false;
            this.PortageProcess(_sendToMaster);
        }

        /// <summary>
        /// Download Document
        /// </summary>
        /// <param name="ett_id">Document ettid</param>

        public async void DownloadDocumentFromCloud(string ett_id)
        {
            // The previous token is released before a new one is created, the same pair of calls
            // that comes before the other downloads in this file.
            this.ReleaseCurrentCancelationToken();

            var cancelToken = this.CreateCurrentCancelationToken();

            // A null id, for example when no search result matched, skips the download entirely,
            // with no busy indicator and no alert.
            if (ett_id != null)
            {
                // EtxId is a fixed value here; the APS download below uses a different fixed
                // value.
                var request = new DownloadDocumentRequest { EtxId = "GLAS00000123", EttId = ett_id };

                // RemoveIsBusy in the finally block drops the busy indicator whether the download
                // succeeds, throws or is cancelled.
                this.AddIsBusy();
                try
                {
                    var documentPath = await this.VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(request, cancellationToken: cancelToken);
                    // A blank path ends the method without a message, while a path that does not
                    // exist on disk raises a warning.
                    if (!string.IsNullOrWhiteSpace(documentPath))
                    {
                        if (File.Exists(documentPath))
                        {
                            // Process.Start with a file path asks the system to open the file in
                            // its associated application.
                            Process.Start(documentPath);
                        }
                        else
                        {
                            this.VMService.DialogService.AlertOnUI(MessageType.Warning, "Cannot View Document - File Does Not Exist");
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Every exception reaches this one generic alert, including
                    // OperationCanceledException, which DownloadPortageBill instead ignores.
                    this.VMService.DialogService.Alert($"An error occurred opening the file");
                }
                finally
                {
                    this.RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Function to validate whether current period can be pushed to SendPortageToMaster through lcs
        /// </summary>
        private bool CanPortageSendToMaster()
        {

            // Same condition as CanPreviewPortageBill; both modes need a period with a non-blank
            // PayId.
            return this.PayPeriodListSelectedItem != null &&
                   !string.IsNullOrWhiteSpace(this.PayPeriodListSelectedItem.PayId);

        }

        /// <summary>
        /// Function to trigger a send portage to master 
        /// </summary>
        private void SendPortageToMaster()
        {
            // true selects send mode for the shared PortageProcess path.
            _sendToMaster = true;
            this.PortageProcess(_sendToMaster);
        }


        /// <summary>
        /// Perform generate & send portage functionality on each vessel
        /// </summary>
        ///<param name="sendToMaster">bool value</param>
        private async void PortageProcess(bool sendToMaster)
        {
            // The batch API takes a list, so the selected period is wrapped as a list with one
            // element.
            var payrollExcelRequest = new List<PayrollPeriodRequest>();

            payrollExcelRequest.Add(new PayrollPeriodRequest()
            {
                PayId = this.PayPeriodListSelectedItem.PayId
            });

            this.AddIsBusy();

            // This takes the existing current token rather than releasing it and creating a new
            // one, as the download methods do.
            var token = GetCurrentCancellationToken();

            try
            {
                // The response is kept in _portageSendResponse, and only that field decides below
                // which message is shown.
                _portageSendResponse = await this.VMService.DataService.GrossPayrollServiceCoreAPI.GeneratePayrollPortageExcelBatch(payrollExcelRequest, sendToMaster, cancellationToken: token);
            }
            catch (OperationCanceledException)
            {
                //Ignore Any cancellation
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // A non-empty response counts as accepted. The flag picks one of four messages:
            // generate or send, each as success or failure.
            if (_portageSendResponse != null && _portageSendResponse.Any())
            {
                if (sendToMaster)
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Info, "Portage sending process request initialized successfully.");
                }
                else
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Info, "Portage generate process request initialized successfully.");
                }

            }
            else
            {
                if (sendToMaster)
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Warning, "Portage sending process request initialized failed.");
                }
                else
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Warning, "Portage generate process request initialized failed.");
                }
            }
        }

        /// <summary>
        /// Function to validate View Payslip
        /// </summary>
        private bool CanViewPaySlip()
        {

            // The crew-on-board grid and the earning/deduction list are checked with the same
            // rule: at least one row must be selected, and every selected row must be non-excluded
            // and have a CrewEttId. A single excluded row disables the command.
            if (IsCrewOnBoardDetailsViewVisible)
            {
                return this.CrewViewModel != null &&
                       this.CrewViewModel.CrewGridList != null &&
                       this.CrewViewModel.CrewGridList.SelectedItems != null &&
                       this.CrewViewModel.CrewGridList.SelectedItems.Any() &&
                       this.CrewViewModel.CrewGridList.SelectedItems.All(crew => !crew.IsExcluded && !string.IsNullOrWhiteSpace(crew.CrewEttId)) &&
                       this.PayPeriodListSelectedItem != null;
            }
            else
            {
                // Same rule applied to the earning/deduction list when the crew-on-board view is
                // hidden.
                return this.EarningDeductionList != null &&
                       this.EarningDeductionList.SelectedItems != null &&
                       this.EarningDeductionList.SelectedItems.Any() &&
                       this.EarningDeductionList.SelectedItems.All(crew => !crew.IsExcluded && !string.IsNullOrWhiteSpace(crew.CrewEttId)) &&
                       this.PayPeriodListSelectedItem != null;

            }

        }

        /// <summary>
        /// Function to view Payslip
        /// </summary>
        private void ViewPaySlip()
        {
        }

        /// <summary>
        /// Method used to download Multiple payslip with selected crewslist in individual pdf.
        /// </summary>
        private void DownloadPayslipsIndividual()
        {
            // Picks the same source list that CanViewPaySlip checks, so the re-check below looks
            // at the rows that will be used.
            if (IsCrewOnBoardDetailsViewVisible)
            {

                if (CanViewPaySlip())
                {

                    // CanViewPaySlip has already required every selected row to pass this filter,
                    // so the list holds the CrewEttId of each selected row.
                    var crewIds = this.CrewViewModel.CrewGridList.SelectedItems
                                .Where(crew => !crew.IsExcluded && !string.IsNullOrWhiteSpace(crew.CrewEttId)).Select(crew => crew.CrewEttId).ToList();
                    // A single fresh token is shared by every per-crew call in the loop below.
                    this.ReleaseCurrentCancelationToken();
                    CancellationToken cancelToken = this.CreateCurrentCancelationToken();

                    // True only for two or more ids; for example, 3 selected rows give true and 1
                    // gives false.
                    var isMultiplePayslips = crewIds != null && crewIds.Any() && crewIds.Count() > 1;
                    foreach (var crewId in crewIds)
                    {
                        // One call is made per id, in selection order, each with the same multiple
                        // flag and token.
                        DownloadPayslipForPeirodByIdentifier(crewId, true, isMultiplePayslips, cancelToken);

                    }
                }
            }
            else
            {
                if (CanViewPaySlip())
                {
                    var crewIds = this.EarningDeductionList.SelectedItems
                               .Where(crew => !crew.IsExcluded && !string.IsNullOrWhiteSpace(crew.CrewEttId)).Select(crew => crew.CrewEttId).ToList();
                    this.ReleaseCurrentCancelationToken();
                    CancellationToken cancelToken = this.CreateCurrentCancelationToken();

                    var isMultiplePayslips = crewIds != null && crewIds.Any() && crewIds.Count() > 1;
                    foreach (var crewId in crewIds)
                    {
                        // Same per-crew loop as above, driven by the earning/deduction selection.
                        DownloadPayslipForPeirodByIdentifier(crewId, true, isMultiplePayslips, cancelToken);
                    }
                }
            }
        }

        /// <summary>
        /// Method used to download Multiple payslip with sleected crewslist in a single Zip file.
        /// </summary>
        private void DownloadPayslipsInZip()
        {
            if (IsCrewOnBoardDetailsViewVisible)
            {

                if (CanViewPaySlip())
                {

                    // Ids are collected exactly as for individual downloads.
                    var crewIds = this.CrewViewModel.CrewGridList.SelectedItems
                                .Where(crew => !crew.IsExcluded && !string.IsNullOrWhiteSpace(crew.CrewEttId)).Select(crew => crew.CrewEttId).ToList();
                    this.ReleaseCurrentCancelationToken();

                    // The zip request is started without awaiting it; the async method reports its
                    // own result through alerts.
                    _ = DownloadMultiplePayslipsInZipAsync(crewIds, this.CreateCurrentCancelationToken());
                }
            }
            else
            {
                if (CanViewPaySlip())
                {
                    var crewIds = this.EarningDeductionList.SelectedItems
                               .Where(crew => !crew.IsExcluded && !string.IsNullOrWhiteSpace(crew.CrewEttId)).Select(crew => crew.CrewEttId).ToList();
                    this.ReleaseCurrentCancelationToken();

                    _ = DownloadMultiplePayslipsInZipAsync(crewIds, this.CreateCurrentCancelationToken());
                }
            }
        }

        /// <summary>
        /// Generate and initialize a download process for multiple payslips as Zip. 
        /// </summary>
        /// <param name="payEttIds"></param>
        /// <param name="token"></param>
        private async Task DownloadMultiplePayslipsInZipAsync(List<string> payEttIds, CancellationToken token)
        {
            // A null or empty id list returns without a busy indicator or any message.
            if (payEttIds != null && payEttIds.Any())
            {
                string responseId = default;

                //Ensure to cancel the previous token and generate a new token.
                this.ReleaseCurrentCancelationToken();

                this.AddIsBusy();

                try
                {
                    // The service returns a response id; a non-blank id means the zip request was
                    // accepted and the file arrives later.
                    responseId = await this.VMService.DataService.GrossPayrollServiceCoreAPI.DownloadMultiplePayslipsInZip(payEttIds, this.CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException)
                {
                    //Ignore Any cancellation
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                // responseId stays null after a cancellation, so cancelling also leads to the
                // error message.
                if (!string.IsNullOrWhiteSpace(responseId))
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Info, "Payslip(s) will get downloaded as zip soon.");
                }
                else
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Info, "An error occurred while downloading the payslip(s).");
                }
            }
        }

        /// <summary>
        /// APS PaySlip Validations.
        /// </summary>
        private bool CanViewAPSPaySlip()
        {
            return CheckCrewSelected();
        }

        /// <summary>
        /// View APS 
        /// </summary>
        private void ViewAPSPaySlip()
        {
            // Clear only removes the list entries so the merge sees just this request's files; any
            // files on disk are left in place.
            if (_filePaths != null && _filePaths.Any())
            {
                _filePaths.Clear();
            }

            // Nothing happens unless the selected crew has a non-null, non-empty APSPayslipEttId
            // collection.
            if (this.CrewViewModel.GetCrewGridListSelectedItem().Entity.APSPayslipEttId is not null && this.CrewViewModel.GetCrewGridListSelectedItem().Entity.APSPayslipEttId.Any())
            {
                // Started without awaiting; FetchAllApsPayslips handles its own order of steps.
                _ = FetchAllApsPayslips(this.CrewViewModel.GetCrewGridListSelectedItem());
            }

        }

        /// <summary>
        /// Fetching All Aps Payslip And Merging Into Single
        /// </summary>
        /// <param name="selectedItem"></param>
        private async Task FetchAllApsPayslips(PayrollCrewSummaryResponseViewModel selectedItem)
        {
            // Awaiting every download first is required, because MergePayslips reads only the
            // paths that DownloadAPSDocument has added to _filePaths.
            await GetPayslip(selectedItem);
            MergePayslips();
        }

        /// <summary>
        /// Merging All the downloaded APS Payslips
        /// </summary>
        private void MergePayslips()
        {
            // If every download failed, the list is empty and nothing is opened or reported.
            if (_filePaths != null && _filePaths.Any())
            {
                // Every copy and the merged file are written to the directory of the first
                // downloaded file.
                string directoryPath = Path.GetDirectoryName(_filePaths.FirstOrDefault().Description);

                string crewid = "";
                List<Lookup> pdfPaths = new List<Lookup>();
                foreach (var path in _filePaths)
                {
                    // Entries are matched to grid rows by CrewId, which DownloadAPSDocument stored
                    // as Identifier; an entry with no matching row is skipped.
                    var crew = this.CrewViewModel.CrewGridList.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.CrewId) && x.CrewId.Equals(path.Identifier));
                    if (crew is not null)
                    {
                        // crewid holds the last matched crew id, which names the merged file.
                        crewid = crew.CrewId;
                        // A null DOB becomes DateTime.MinValue, which formats as "01010001".
                        DateTime? dob = crew.DOB.GetValueOrDefault();
                        try
                        {
                            // Each file is opened with the date of birth as ddMMyyyy; for example,
                            // 5 March 1990 gives "05031990".
                            PdfDocument pdf = new PdfDocument(path.Description, $"{dob:ddMMyyyy}");

                            // The document is encrypted again with a 256-bit key, the listed
                            // print, edit, copy, annotation and form permissions, empty strings
                            // for the first two arguments and the same date string.
                            pdf.Security.Encrypt(string.Empty, string.Empty,
                            PdfPermissionsFlags.Print | PdfPermissionsFlags.EditContent | PdfPermissionsFlags.CopyContent | PdfPermissionsFlags.EditAnnotations | PdfPermissionsFlags.FillFields | PdfPermissionsFlags.AccessibilityCopyContent | PdfPermissionsFlags.FullQualityPrint,
                            PdfEncryptionKeySize.Key256Bit, $"{dob:ddMMyyyy}");

                            // The copy is written next to the other files with a _Copy suffix, so
                            // "slip.pdf" becomes "slip_Copy.pdf".
                            var filePath = directoryPath + "\\" + Path.GetFileNameWithoutExtension(path.Description) + "_Copy.pdf";
                            pdf.SaveToFile(filePath);
                            // Only copies saved without an exception are added; a file that fails
                            // to open or save is left out of the merge without a message.
                            pdfPaths.Add(new Lookup() { Identifier = path.Identifier, Description = filePath });
                        }
                        catch (Exception)
                        {
                        }

                    }
                }
                // Deletes the original downloads from disk, then replaces the list with the
                // copies.
                ClearFileList();
                this._filePaths = new List<Lookup>(pdfPaths);

                string finalPath = "";
                // For crew id "C100" the merged file is "C100_APS_Payslip.pdf"; if no crew
                // matched, the name is "_APS_Payslip.pdf".
                var ffResultName = "" + crewid + "_APS_Payslip.pdf";
                finalPath = Path.Combine(directoryPath, ffResultName);

                try
                {
                    // The copies are merged in list order, which follows the order of the ettIds
                    // downloaded in GetPayslip.
                    PdfDocumentBase doc = PdfDocument.MergeFiles(this._filePaths.Select(x=>x.Description).ToArray());
                    doc.Save(finalPath, FileFormat.PDF);
                    doc.Close();
                }
                catch (Exception)
                {
                }
                // Deletes the intermediate copies, so only the merged file stays on disk.
                ClearFileList();
                // finalPath is always set by Path.Combine, so the existence check is what detects
                // a merge that failed and shows the warning.
                if (!string.IsNullOrWhiteSpace(finalPath))
                {
                    if (File.Exists(finalPath))
                    {
                        Process.Start(finalPath);
                    }
                    else
                    {
                        this.VMService.DialogService.AlertOnUI(MessageType.Warning, "Cannot View Document - File Does Not Exist");
                    }
                }
            }
        }

        /// <summary>
        /// Clear all the existing downloaded payslips
        /// </summary>
        private void ClearFileList()
        {
            // Deletes every listed file that still exists and ignores files that cannot be
            // deleted; the list entries themselves stay, and callers replace or clear them.
            if (this._filePaths != null && this._filePaths.Any())
            {
                foreach (var item in this._filePaths)
                {
                    if (File.Exists(item.Description))
                    {
                        try
                        {
                            File.Delete(item.Description);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get payslip of selected period
        /// </summary>
        /// <param name="crew"></param>
        /// <returns></returns>
        private async Task GetPayslip(PayrollCrewSummaryResponseViewModel crew)
        {
            // Downloads run one after another in collection order, each awaited, and blank ids are
            // skipped.
            foreach (var ettId in crew.Entity.APSPayslipEttId)
            {
                if (!string.IsNullOrWhiteSpace(ettId))
                    await DownloadAPSDocument(ettId, crew.CrewId);
            }
        }

        /// <summary>
        /// Method to return the downloaded payslips crew wise
        /// </summary>
        /// <param name="eTTId"></param>
        /// <param name="crewId"></param>
        /// <returns></returns>
        private async Task DownloadAPSDocument(string eTTId, string crewId)
        {
            string path = default;

            // Same download call as for portage documents, but with a different fixed EtxId and
            // the downloaded document hidden through the queue request.
            var request = new DownloadDocumentRequest { EttId = eTTId ,EtxId="GLAS00000127" };

            // Reuses the current token, so every APS download for one crew shares it.
            var cancelToken = this.GetCurrentCancellationToken();

            // The list is created on first use so that downloads can append to it.
            if (_filePaths == null)
            {
                this._filePaths = new List<Lookup>();
            }

            this.AddIsBusy();
            try
            {
                path = await this.VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(request, new CustomQueueRequest() { HideDownloadedDocumentOnUI = true }, cancelToken);
            }
            catch (Exception ex)
            {
                // On any failure path stays null, so nothing is added and each failed id produces
                // its own alert.
                this.VMService.DialogService.Alert($"An error occurred opening the file");
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (!string.IsNullOrWhiteSpace(path))
            {
                // The path is recorded before the existence check, so a missing file stays in the
                // list; the merge then fails to open it and skips it.
                _filePaths.Add(new Lookup() { Identifier = crewId, Description = path });
                if (!File.Exists(path))
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Warning, "Cannot View Document - File Does Not Exist");
                }
            }
        }

        /// <summary>
        /// Function to validate the current payroll period for close
        /// </summary>
        private bool CanCloseCurrentPeriod()
        {
            // The period can close once staging is complete, or once it is processed when portage
            // does not apply; for example, PROCESSED with portage applicable gives false.
            return (  _status == PayrollStatus.STAGING_COMPLETE ||
                      (!_isPortageApplicableForPayroll && _status == PayrollStatus.PROCESSED));
        
        }

        /// <summary>
        /// Function to trigger a request to close the current session
        /// </summary>
        private void CloseCurrentPeriod()
        {
            // When crew are missing from the payroll, the user is first offered a sync: Yes
            // navigates to the sync view, and No still closes the period.
            if (CanNavigateToSyncMismatchCrew())
            {
                DialogParameters parameters = new DialogParameters
                {
                    OkButtonContent = "Yes",
                    CancelButtonContent = "No",
                    Content = $"There are few crew missing in this payroll.\nDo you want to sync them? ",
                    Closed = new Action<bool?>(async response =>
                    {
                        // A dialog result with no value fails HasValue, so it takes the else
                        // branch and closes the payroll as No does.
                        if (response.HasValue && response.Value)
                        {
                            NavigateToSyncMismatchCrew();
                        }
                        else
                        {
                            await ClosePayroll();
                        }
                    })
                };

                this.VMService.DialogService.Confirm(parameters);
            }
            else
            {
                DialogParameters parameters = new DialogParameters
                {
                    OkButtonContent = "Yes",
                    CancelButtonContent = "No",
                    Content = $"Are you sure you want to close the payroll period?",
                    Closed = new Action<bool?>(async response =>
                    {
                        // Only an explicit Yes closes the period here; No or a dismissed dialog
                        // does nothing.
                        if (response.HasValue && response.Value)
                        {
                            await ClosePayroll();
                        }
                    })
                };

                this.VMService.DialogService.Confirm(parameters);
            }
        }
    }
}
