/*
 * Handles payslip and portage-bill actions for the rows selected in EarningDeductionList. Payslip
 * and portage downloads go through the document service, and the local path it returns is opened
 * with the shell. Generation, zip and portage requests go to the gross payroll service, and the
 * outcome is reported in a dialog alert. Most handlers wrap the service call in
 * AddIsBusy/RemoveIsBusy and catch OperationCanceledException, so a cancelled call falls through
 * to the same checks as an empty result. The Can* predicates are the guards for the matching
 * actions.
 */
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll;
using EvraTo.Framework.GrossPayroll.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using Application = System.Windows.Application;
namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    public partial class AwaitingReviewInOfficeViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// To DownloadPaySlips
        /// </summary>
        private void DownloadPayslipsIndividual()
        {
            // Only a null or empty list gets the alert below; a non-null but empty selection
            // passes this check, and the ForEach then does nothing and shows no message.
            if (this.EarningDeductionList != null && this.EarningDeductionList.Any() && this.EarningDeductionList.SelectedItems != null)
            {
                // One token is created here and shared by every per-item download started in the
                // loop.
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();

                // Example: with 3 rows selected this is true, so each file is downloaded but none
                // is opened and no success alert is shown; with 1 row it is false and that file is
                // opened.
                bool isMultipleFiles = this.EarningDeductionList.SelectedItems.Any() && this.EarningDeductionList.SelectedItems.Count() > 1;

                this.EarningDeductionList.SelectedItems.ToList().ForEach(x =>
                {
                    if (!string.IsNullOrEmpty(x.PayEttId))
                    {
                        // The returned task is not awaited, so the loop starts each item's
                        // download without waiting for the previous one to finish.
                        var AwaitingReviewInOfficeData = this.DownloadPayslipForPeirod(x.PayEttId, isMultipleFiles, cancelToken);
                    }
                    else
                    {
                        // The alert is raised once per selected row without a PayEttId, so two
                        // such rows give two alerts.
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "File not found.");
                    }

                });


            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "File not found.");
            }
        }

        /// <summary>
        /// Downloads one document by its identifier and opens it only in single-file mode; the
        /// download still happens when isMultipleFiles is true.
        /// </summary>
        private async Task DownloadPayslipForPeirod(string identifier, bool isMultipleFiles, CancellationToken cancelToken)
        {
            string resultResponse = null;
            var parameter = new DownloadDocumentRequest();


            parameter.EttId = identifier;
            parameter.EtxId = "GLAS00000118";
            this.AddIsBusy();
            var progress = new ProgressIndicator();
            try
            {
                // On cancellation resultResponse stays null, so the checks below neither open
                // anything nor alert.
                resultResponse = await this.VMService.DataService.SolmeLixDocumentServiceAPI.
                   DownloadDocument(parameter, null, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }




            if (isMultipleFiles == false)
            {
                if (!string.IsNullOrWhiteSpace(resultResponse))
                {
                    // The returned string is used as a local file path and opened with its
                    // associated application.
                    System.Diagnostics.Process.Start(resultResponse);
                    this.VMService.DialogService.AlertOnUI(MessageType.Info, "Payslip downloaded successfully.");
                }
            }
        }


        /// <summary>
        /// To GeneratePaySlipPreview
        /// if Regenerate false - CreatePayslip
        /// Regenerate true - RegeneratePayPeriodPayslip()
        /// </summary>
        private void GeneratePaySlipPreview(bool isRegenerate)
        {
            // If nothing is selected this list stays empty, and the preview dialog is still opened
            // with an empty request list.
            List<PayrollPeriodRequest> payrollRequest = new List<PayrollPeriodRequest>();
            // The chosen method is not invoked here; it is handed to the preview dialog as its
            // GeneratePayslip callback.
            Action action = isRegenerate == true ? RegeneratePayPeriodPayslip : CreatePayslip;

            if (this.EarningDeductionList != null && this.EarningDeductionList.SelectedItems != null && this.EarningDeductionList.SelectedItems.Any())
            { 
                payrollRequest = this.EarningDeductionList.SelectedItems.Select(x => new PayrollPeriodRequest { PayId = x.PayId }).ToList();


            }

            // The header is built from StartDate/EndDate; GetValueOrDefault gives
            // DateTime.MinValue when either date is unset.
            GeneratePayslipPreviewNavigationParameter parameter = new GeneratePayslipPreviewNavigationParameter()
            {
                FetchAdditionalDetails = true,
                IsForOffsigners = false,
                PayPeriodListSelectedItem = new PayrollPeriodHeaderViewModel(new PayrollPeriodHeader
                {
                    PayPeriodStartDate = this.StartDate.GetValueOrDefault(),
                    PayPeriodEndDate = this.EndDate.GetValueOrDefault()
                }, this.NavigationContext),
                GeneratePayslip = action,
                PayslipGenerationFlag = isRegenerate == true ? PayslipGenerationStage.Regenerate : PayslipGenerationStage.Generate,
                PayrollPeriodRequest = payrollRequest

            };
            this.VMService.ModuleNavigationService.GrossPayroll.NavigateToGeneratePayslipPreviewDialog(this.NavigationContext, parameter);
        }
        private void GeneratePayrollPreview()
        {
            // The plain preview always takes the Generate path, so CreatePayslip becomes the
            // dialog's callback.
            GeneratePaySlipPreview(false);
        }
        /// <summary>
        /// Sends one PayrollPayslipRequest per selected row, flagged Generate and with no crew
        /// details, in a single GeneratePaySlip call.
        /// </summary>
        private async void CreatePayslip()
        {
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            List<PayrollPayslipRequest> request = new List<PayrollPayslipRequest>();
            foreach (PayrollSummaryResponseViewModel payroll in this.EarningDeductionList.SelectedItems)
            {
                request.Add(new PayrollPayslipRequest
                {
                    PayId = payroll.PayId,
                    CrewDetails = null,
                    PayslipGenerationFlag = PayslipGenerationStage.Generate
                });

            };
            this.AddIsBusy();
            try
            {
                // The result is kept in the _payslipResultResponse field; on cancellation the
                // assignment is skipped and the check below sees whatever the field already held.
                _payslipResultResponse = await this.VMService.DataService.GrossPayrollServiceCoreAPI.GeneratePaySlip(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
            // A non-empty response means generation was started; a null or empty one is reported
            // as failed.
            if (_payslipResultResponse != null && _payslipResultResponse.Any())
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Info, "Payslip generation started.");
            }
            else
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Error, "Payslip generation failed.");
            }
        }
        /// <summary>
        /// True only when the list has rows and at least one of them is selected.
        /// </summary>
        private bool CanDownloadForMultipleVessels()
        {
            return ((this.EarningDeductionList != null) && (this.EarningDeductionList.Any() == true) && (this.EarningDeductionList.SelectedItems != null) && (this.EarningDeductionList.SelectedItemCount >= 1));
        }
        private bool CanDownloadPayslipsInZip()
        {
            return ((this.EarningDeductionList != null) && (this.EarningDeductionList.Any() == true) && (this.EarningDeductionList.SelectedItems != null) && (this.EarningDeductionList.SelectedItemCount >= 1));
        }
        private void ViewPaySlip()
        {

        }
        /// <summary>
        /// Requests all selected payslips as one zip; the response is an id, not a file, and the
        /// alert only says the zip will arrive later.
        /// </summary>
        private async void DownloadPayslipsInZip()
        {
            if (this.EarningDeductionList != null && this.EarningDeductionList.Any() && this.EarningDeductionList.SelectedItems != null)
            {
                // Every selected row's PayEttId is taken as is, including null or empty ones.
                List<string> payEttIds = (from deduction in this.EarningDeductionList.SelectedItems
                                          select deduction.PayEttId).ToList();

                string responseId = null;
                ReleaseCurrentCancelationToken();
                this.AddIsBusy();
                try
                {
                    responseId = await this.VMService.DataService.GrossPayrollServiceCoreAPI.DownloadMultiplePayslipsInZip(payEttIds, CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }
                // A cancelled call leaves responseId null, so it gets the error message.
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
        /// Looks up stored portage-bill spreadsheets for the selected PayIds and opens each one
        /// found; a PortageProcess generate run covers any row that has none.
        /// </summary>
        private async void DownloadPortageBill()
        {
            CloudDocumentSearchRequest cloudRequest = new CloudDocumentSearchRequest
            {
                DocumentCategories = new List<DocumentCategory> { DocumentCategory.PortageBillExcelTemplate },
                MatchedIdentifiers = this.EarningDeductionList.SelectedItems.Select(x => (x.PayId)).ToList(),
                Status = CloudUploadStatus.Available
            };
            CancellationToken cancelToken = this.CreateCurrentCancelationToken();
            List<CloudDocumentSearchResponse> cloudResult;
            try
            {
                cloudResult = await this.VMService.DataService.SolmeLixDocumentServiceAPI.CloudDocumentSearch(cloudRequest, cancelToken);
            }
            catch (OperationCanceledException)
            {
                // Cancellation ends the action without any alert.
                return;
            }
            if (cloudResult != null && cloudResult.Any())
            {
                bool anyMissing = false;
                foreach (var selectedItem in this.EarningDeductionList.SelectedItems)
                {
                    // Only the first matching document per PayId is used; further matches for the
                    // same PayId are ignored.
                    var ett_id = cloudResult.Where(y => y.MatchedId == selectedItem.PayId && y.DocumentCategory ==
                     DocumentCategory.PortageBillExcelTemplate).Select(x => (x.CloudDocumentIdentifier)).FirstOrDefault();
                    if (!string.IsNullOrWhiteSpace(ett_id))
                    {
                        // Downloads are awaited one after another, and each call releases and
                        // recreates the shared cancellation token.
                        await DownloadDocumentFromCloud(ett_id);
                    }
                    else
                    {
                        // When a selected item has no stored spreadsheet, a single portage generate
                        // run is started after the loop instead; it never sends to master.
                        anyMissing = true;
                    }
                }
                // Example: with 3 rows selected and 2 spreadsheets found, 2 files are opened, then
                // one generate request is sent for all 3 PayIds, because PortageProcess builds its
                // request from the whole selection.
                if (anyMissing)
                {
                    PortageProcess(false);
                }
            }
            else
            {
                // An empty search result shows this error and starts no generation.
                this.VMService.DialogService.AlertOnUI(MessageType.Error, "Cannot View Document - File Does Not Exist");
            }
        }
        private bool CanPreviewPortageBill()
        {
            // Same guard as the download predicates: the list has rows and at least one is
            // selected.
            return ((this.EarningDeductionList != null) && (this.EarningDeductionList.Any() == true) && (this.EarningDeductionList.SelectedItems != null) && (this.EarningDeductionList.SelectedItemCount >= 1));
        }
        private void PreviewPortageBill()
        {
            // The mode is kept in a field.
            _sendToMaster = false;
            // Preview generates the portage bill without sending it to the master.
            PortageProcess(_sendToMaster);
        }
        /// <summary>
        /// Downloads a cloud document by identifier and opens it only if the returned path exists
        /// on disk.
        /// </summary>
        public async Task DownloadDocumentFromCloud(string ett_id)
        {
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            // The token is created before this check, so a null id still replaces the current
            // token but downloads nothing.
            if (ett_id != null)
            {
                var parameter = new DownloadDocumentRequest();
                parameter.EtxId = "GLAS00000123";
                parameter.EttId = ett_id;

                this.AddIsBusy();
                try
                { 

                    var documentPath = await this.VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(parameter, null, cancelToken);

                    // An empty path shows nothing; a non-empty path missing from disk gets the
                    // error alert.
                    if (!string.IsNullOrWhiteSpace(documentPath))
                    {
                        if (System.IO.File.Exists(documentPath))
                        {
                            System.Diagnostics.Process.Start(documentPath); 
                        }
                        else
                        {
                            this.VMService.DialogService.AlertOnUI(MessageType.Error, "Cannot View Document - File Does Not Exist");
                        }

                    }

                } 
                catch (Exception ex)
                {
                    // This catches every exception, including OperationCanceledException, and
                    // shows it as a plain alert.
                    this.VMService.DialogService.Alert(string.Format("An error occurred opening the file", ex.Message)); 
                }
                finally
                {
                    this.RemoveIsBusy();
                }
            }
        } 

        private bool CanPortageSendToMaster()
        {
            // Same selection guard as the other portage actions.
            return ((this.EarningDeductionList != null) && (this.EarningDeductionList.Any() == true) && (this.EarningDeductionList.SelectedItems != null) && (this.EarningDeductionList.SelectedItemCount >= 1));
        }
        private void SendPortageToMaster()
        {
            // Setting this records the last chosen mode.
            _sendToMaster = true;
            // Send mode asks the batch call to deliver the portage bill to the master as well as
            // generate it.
            PortageProcess(_sendToMaster);
        }
        /// <summary>
        /// Sends one batch request with every selected PayId plus the sendToMaster flag, then shows
        /// a success or failure message worded for that mode.
        /// </summary>
        private async void PortageProcess(bool sendToMaster)
        {
            List<EvraTo.Contracts.Custom.GrossPayroll.PayrollPeriodRequest> payrollExcelRequest = new List<EvraTo.Contracts.Custom.GrossPayroll.PayrollPeriodRequest>();
            // With no selection the request list stays empty and is still sent.
            if (this.EarningDeductionList != null && this.EarningDeductionList.SelectedItems != null && this.EarningDeductionList.SelectedItems.Any())
                payrollExcelRequest = this.EarningDeductionList.SelectedItems.Select(x => new EvraTo.Contracts.Custom.GrossPayroll.PayrollPeriodRequest
                {
                    PayId = x.PayId
                }).ToList();
            this.AddIsBusy();
            var token = GetCurrentCancellationToken();
            try
            {
                // Stored in the _portageSendResponse field; as in CreatePayslip, a cancelled call
                // leaves the field's previous value for the check below.
                _portageSendResponse = await this.VMService.DataService.GrossPayrollServiceCoreAPI.GeneratePayrollPortageExcelBatch(payrollExcelRequest, sendToMaster, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
            // A non-empty response counts as success; a null or empty one is reported as failed.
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
                    this.VMService.DialogService.AlertOnUI(MessageType.Error, "Portage sending process request initialized failed.");
                }
                else
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Error, "Portage generate process request initialized failed.");
                }
            }
        }

        private bool CanSendAllotments()
        {
            // Allotments are allowed only when at least one row is selected and none of the
            // selected rows has IsVesselOnboard equal to true; rows where it is not true do not
            // block.
            return this.EarningDeductionList != null && this.EarningDeductionList.SelectedItemCount > 0 && this.EarningDeductionList.SelectedItems != null
             && !this.EarningDeductionList.SelectedItems.Any(x => x.IsVesselOnboard == true);
           

        } 
    }
}
