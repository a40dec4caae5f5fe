/*
 * Requests a rendered consolidated invoice document and shows it once it has been generated.
 * RefreshAsync passes the invoice id to the finance service, which returns a report request id.
 * That id is published as a queue request over the MVVM Light messenger. The matching response
 * from the notification service's queue event then either sets FilePath for the viewer or flags
 * the document as not available.
 */
using System;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using System.Windows;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using System.Threading.Tasks;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicingConsolidated.SubViewModels
{
    public class InvoiceConsolidatedPreviewDocumentViewModel : BaseNavigationViewModel
    {
        string _invoiceId;
        /// <summary>
        /// Id of the latest report request; only queue responses carrying this id are handled.
        /// </summary>
        string _reportRequestId;
        string _filePath;
        /// <summary>
        /// Set when the matching response carries no file; cleared when a file is shown.
        /// </summary>
        bool _isDocumentNotAvailable;

        public string FilePath
        {
            get
            {
                return _filePath;
            }
            set
            {
                Set(() => FilePath, ref _filePath, value);
            }
        }

        public bool IsDocumentNotAvailable
        {
            get
            {
                return _isDocumentNotAvailable;
            }
            set
            {
                Set(() => IsDocumentNotAvailable, ref _isDocumentNotAvailable, value);
            }
        }
        public InvoiceConsolidatedPreviewDocumentViewModel()
            : base("Preview Document", "Preview Document", null)
        {
            // Subscribed for the lifetime of the view model; Cleanup removes this handler so the
            // service no longer holds a reference to this instance.
            var notificationService = ServiceLocator.Current.GetInstance<INotificationService>();
            notificationService.OnQueueResponseReceived += ReportCreated;
        }

        public override async Task RefreshAsync(object parameter)
        {
            var inputParameter = parameter as string;
            // A null or non-string parameter becomes an empty id, which GetPreviewDocument reports
            // as a missing print template without calling the service.
            _invoiceId = !string.IsNullOrEmpty(inputParameter) ? inputParameter : string.Empty;
            await GetPreviewDocument(_invoiceId);
        }

        private async Task GetPreviewDocument(string invoiceId)
        {
            // Cleared first so the viewer does not keep showing the previous document while the
            // new one is generated.
            FilePath = null;
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            var requestSent = false;
            try
            {
                // Once a request is sent, the busy count raised here is lowered in ReportCreated
                // when the matching queue response arrives; otherwise it is lowered in the finally block.
                AddIsBusy();
                if (!string.IsNullOrEmpty(invoiceId))
                {
                    // A blank request id means no message is sent: an error alert shows and the
                    // busy count is lowered in the finally block.
                    _reportRequestId = await VMService.DataService.SSFinanceAPI.DownloadVesselSalesInvoiceDocumentConsolidated(invoiceId, token);
                    if (!string.IsNullOrWhiteSpace(_reportRequestId))
                    {
                        SendRequestMessenger();
                        requestSent = true;
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "The request could not be completed. Please try again.");
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Print template does not exists for selected Invoice.");
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                if (!requestSent)
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Tags the request with the navigation context id and asks for the downloaded document to
        /// stay hidden on the UI, as this view model displays the file itself through FilePath.
        /// </summary>
        private void SendRequestMessenger()
        {
            var req = new CustomQueueRequest
            {
                RequestId = _reportRequestId,
                HideDownloadedDocumentOnUI = true,
                SuccessMessage = "Document previewed successfully."
            };
            Messenger.Default.Send(new Common.Messaging.EntityChangedMessage<CustomQueueRequest>(req, Common.Messaging.ChangeTypes.Added, NavigationContext.ID));
        }

        void ReportCreated(object sender, CustomQueueResponse reportGenerationMessage)
        {
            // Responses for other requests are ignored; a matching response without a file path
            // marks the document as not available.
            if (reportGenerationMessage == null || !string.Equals(reportGenerationMessage.ResponseId, _reportRequestId))
            {
                return;
            }
            if (!string.IsNullOrWhiteSpace(reportGenerationMessage.FilePath))
            {
                SetSourceForViewer(reportGenerationMessage.FilePath);
            }
            else
            {
                IsDocumentNotAvailable = true;
            }
            // Runs only for the response matching this request.
            RemoveIsBusy();
        }

        /// <summary>
        /// Setting FilePath feeds the viewer, and the commands are refreshed afterwards.
        /// </summary>
        private void SetSourceForViewer(string fileName)
        {
            FilePath = fileName;
            IsDocumentNotAvailable = false;
            RaiseCommandChanges();
        }

        /// <summary>
        /// Detaches ReportCreated; without this, queue responses would still reach this instance
        /// after cleanup.
        /// </summary>
        public override void Cleanup()
        {
            var notificationService = ServiceLocator.Current.GetInstance<INotificationService>();
            notificationService.OnQueueResponseReceived -= ReportCreated;
            
            base.Cleanup();
        }
    }
}
