/*
 * Previews a sales invoice document through a queued report. RefreshAsync takes the
 * DocumentRequest entry and passes it to GetPreviewDocument. GetPreviewDocument asks the accounts
 * service for a report request id and, if one comes back, sends a messenger message scoped to this
 * navigation context. The busy state stays on until the notification service raises
 * OnQueueResponseReceived. ReportCreated then sets FilePath when the response id matches the
 * stored request id and carries a path. The subscription is made in the constructor, so Cleanup
 * must run to remove it.
 */
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SubViewModels
{
    public class SalesInvoicePreviewDocumentViewModel : BaseNavigationViewModel
    {
        #region Member Variables

        /// <summary>
        /// Links the outgoing request to its later queue response in ReportCreated.
        /// </summary>
        private String _reportRequestId;
        private EntityInvoiceDocumentRequest _entityInvoiceDocumentRequest;

        private String _filePath;
        public String FilePath
        {
            get { return _filePath; }
            set { Set(() => FilePath, ref _filePath, value); }
        }
        #endregion

        #region Constructors
        public SalesInvoicePreviewDocumentViewModel()
            : base("Preview Document", "Preview Document", null)
        {
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += ReportCreated;
        }
        #endregion

        #region Methods
        public override async Task RefreshAsync(object parameter)
        {
            var inputParameter = parameter as Dictionary<string, object>;
            // The dictionary must contain DocumentRequest or the indexer throws; a value of
            // another type becomes null through the as cast.
            _entityInvoiceDocumentRequest = inputParameter["DocumentRequest"] as EntityInvoiceDocumentRequest;
            
            await GetPreviewDocument(_entityInvoiceDocumentRequest);
        }

        private async Task GetPreviewDocument(EntityInvoiceDocumentRequest entityInvoiceDocumentRequest)
        {
            // Clears the old preview before a new one is requested.
            FilePath = null;
            AddIsBusy();
            var token = CreateCurrentCancelationToken();
            try
            {
                _reportRequestId = await VMService.DataService.AccountsServiceCoreAPI.PrintEntitySalesInvoiceRequest(entityInvoiceDocumentRequest, token);
            }
            catch (OperationCanceledException) { }
            // A blank id means no queue response is expected, so busy ends here with a warning;
            // otherwise it stays on until ReportCreated.
            if (!string.IsNullOrWhiteSpace(_reportRequestId))
            {
                SendRequestMessenger(_reportRequestId);
            }
            else
            {
                RemoveIsBusy();
                VMService.DialogService.AlertOnUI(MessageType.Warning, "The request could not be completed. Please try again.");
            }
        }

        private void SendRequestMessenger(String reportRequestId)
        {
            // HideDownloadedDocumentOnUI and the success message are carried in the request
            // message sent below.
            CustomQueueRequest customQueueRequest = new CustomQueueRequest()
            {
                RequestId = reportRequestId,
                HideDownloadedDocumentOnUI = true,
                SuccessMessage = "Document previewed successfully."
            };
            Messenger.Default.Send(new EntityChangedMessage<CustomQueueRequest>(customQueueRequest, Common.Messaging.ChangeTypes.Add, NavigationContext.ID));
        }

        private void ReportCreated(object sender, CustomQueueResponse reportGenerationMessage)
        {
            // Responses for other request ids do not touch FilePath, and a matching response with
            // a blank path leaves it null.
            if (reportGenerationMessage != null && String.Equals(reportGenerationMessage.ResponseId, _reportRequestId))
            {
                if (!String.IsNullOrWhiteSpace(reportGenerationMessage.FilePath))
                {
                    SetSourceForViewer(reportGenerationMessage.FilePath);
                }
            }
            // Releases the busy state that GetPreviewDocument left open after obtaining a request
            // id.
            RemoveIsBusy();
        }

        private void SetSourceForViewer(String fileName)
        {
            FilePath = fileName;
            RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            // The notification service comes from ServiceLocator, so without this unsubscribe its
            // event would keep calling ReportCreated on this instance.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= ReportCreated;
            _entityInvoiceDocumentRequest = null;
            base.Cleanup();
        }

        #endregion



    }
}
