/*
 * Requests an order details report, as PDF or Excel, for the accounting company and order number
 * passed in when the screen is refreshed. Refresh stores those two values from a dictionary
 * parameter. ExportCommand starts PrintDetailAsync, which loads the matching report definition,
 * fills its parameters and hands it to VesselReportServices together with a ProgressIndicator.
 * When a request id comes back, the screen shows a queued alert and sends a CustomQueueRequest
 * carrying that id on the MVVM Light messenger. The indicator is released either in the finally
 * block or when it reports completion, whichever comes first.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.ViewModel;
using MessageType = EvraTo.Framework.Common.Model.MessageType;

namespace EvraTo.Framework.Common.Module.ViewModel.Reports
{
    public partial class OrderDetailsReportViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Set only by Refresh; it is null if the dictionary held a non-string value under the key.
        /// </summary>
        private string _accountingCompanyId;

        private string _orderNumber;

        /// <summary>
        /// Id returned by the latest export; it is reset to null at the start of each
        /// PrintDetailAsync, so the finally block judges only the current run.
        /// </summary>
        private string _reportRequestId;

        private bool _isExcelChecked;

        private ProgressIndicator _progress;

        #endregion Fields

        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether the report is exported to Excel.
        /// </summary>
        /// <value><c>true</c> if the report is exported to Excel; otherwise, <c>false</c>.</value>
        public bool IsExcelChecked
        {
            get { return _isExcelChecked; }
            set { Set(() => IsExcelChecked, ref _isExcelChecked, value); }
        }

        /// <summary>
        /// Gets or sets the progress.
        /// </summary>
        /// <value>The progress.</value>
        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        #endregion Public Properties

        #region Commands

        private RelayCommand _exportCommand;
        /// <summary>
        /// Gets the export report command.
        /// </summary>
        public RelayCommand ExportCommand
        {
            get { return _exportCommand ?? (_exportCommand = new RelayCommand(ExportReport)); }
        }

        #endregion Commands

        #region Public Methods

        protected override void Refresh(object parameter)
        {
            var inputParameter = parameter as Dictionary<string, object>;

            if (inputParameter != null)
            {
                // The dictionary indexer throws KeyNotFoundException if either key is missing; a
                // parameter of any other type leaves both fields unchanged.
                _accountingCompanyId = inputParameter["AccountingCompanyId"] as string;
                _orderNumber = inputParameter["OrderNumber"] as string;
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Requests the order details report for the order the screen was opened with.
        /// </summary>
        private void ExportReport()
        {
            // No validation runs first, so if the screen was never refreshed with a dictionary,
            // the parameters are filled with null values.
            var task = PrintDetailAsync();
        }

        /// <summary>
        /// Print Details.
        /// </summary>
        private async Task PrintDetailAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            _reportRequestId = null;

            try
            {
                // fetch Order Details
                var reportRequest = await this.VMService.DataService.ReportMaintainerService.GetReportLightByFilename(this.GetFileName(), token);
                // GetFileName chooses the definition from IsExcelChecked, and the same flag sets
                // the output format below, so the definition and the format match.
                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = this.IsExcelChecked
                        ? ReportExportTypes.EXCELOPENXML
                        : ReportExportTypes.PDF;

                    // Only PDF output gets a fixed friendly file name; Excel output keeps whatever
                    // name the definition holds.
                    if (!this.IsExcelChecked)
                    {
                        reportRequest.FriendlyFileName = "Order Detail Report";
                    }

                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        // Both Contains checks run on every parameter, and each matching parameter
                        // receives its value as a one-element list.
                        if (reportParameter.ParameterName.Contains("@accountingCompanyId"))
                        {
                            reportParameter.ValueToSet = new List<object>
                            {
                                this._accountingCompanyId
                            };
                        }

                        if (reportParameter.ParameterName.Contains("@orderNumber")) 
                        {
                            reportParameter.ValueToSet = new List<object>
                            {
                                this._orderNumber
                            };
                        }

                    }

                    // Reuses an indicator that is still present; otherwise it creates one and
                    // subscribes to its completion.
                    this.CreateProgess();
                    this._reportRequestId = await new VesselReportServices().ExportVesselReport(reportRequest, this.Progress, token);
                }
                else
                {
                    this.VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "Report details not found");
                    // The finally block still runs after this return; because _reportRequestId is
                    // null, it shows no success alert and only releases the indicator.
                    return;
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
                // A null or blank id, for example after cancellation, skips both the success alert
                // and the messenger message.
                if (!string.IsNullOrWhiteSpace(this._reportRequestId))
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Success, "Report print request has been queued for processing.");
                    this.SendRequestMessenger(this._reportRequestId);
                }

                // CleanupProgess does nothing when Progress is already null, so both this call and
                // the completion handler can run it.
                this.CleanupProgess();
            }
        }

        private string GetFileName()
        {
            return IsExcelChecked
                ? EnumsHelper.GetKeyValue(ReportMaster.PurchasingOrderDetailExcelReport)
                : EnumsHelper.GetKeyValue(ReportMaster.PurchasingOrderDetailReport);
        }

        private void CreateProgess()
        {
            if (this.Progress == null)
            {
                this.Progress = new ProgressIndicator();
                this.Progress.ProgressComplete += this.ProgressIndicatorOnProgressComplete;
            }
        }

        private void SendRequestMessenger(string reportRequestId)
        {
            var messageToSend = new CustomQueueRequest
            {
                RequestId = reportRequestId,
                OpenDownloadedFile = true,
                SuccessMessage = "Order detail report generated successfully.",
                ShowFileDownloadedMessage = true
            };
            // The message carries the request id with flags to open the downloaded file and show a
            // download message, and it is tagged with ChangeTypes.Requested and this screen's
            // NavigationContext id.
            Messenger.Default.Send(new Messaging.EntityChangedMessage<CustomQueueRequest>(messageToSend, Messaging.ChangeTypes.Requested, this.NavigationContext.ID));
        }

        private void CleanupProgess()
        {
            if (this.Progress != null)
            {
                // Unsubscribing before the reference is dropped stops the indicator from calling
                // back into this view model.
                this.Progress.ProgressComplete -= this.ProgressIndicatorOnProgressComplete;
                this.Progress = null;
            }
        }

        #endregion Private Methods

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            // Completion releases the indicator in the same way the finally block does.
            CleanupProgess();
        }
    }
}
