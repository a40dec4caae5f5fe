using System;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.Common.Services.Default
{
    /// <summary>
    /// Delivers the answers of queued requests to the view models that wait for them: a screen
    /// announces its queued request with an <see cref="EntityChangedMessage{CustomQueueRequest}"/>,
    /// the service follows it to its report file and publishes the answer.
    /// </summary>
    public class NotificationService : INotificationService
    {
        /// <summary>
        /// The one receiver of the queued requests; a later service (of a new container) takes over.
        /// </summary>
        private static readonly object QueueRequests = new object();
        private readonly IDataService _dataService;

        /// <summary>
        /// Creates the service, which follows the queued requests from now on.
        /// </summary>
        public NotificationService(IDataService dataService)
        {
            _dataService = dataService;
            Messenger.Default.Unregister<EntityChangedMessage<CustomQueueRequest>>(QueueRequests);
            Messenger.Default.Register<EntityChangedMessage<CustomQueueRequest>>(QueueRequests, OnQueueRequest);
        }

        /// <inheritdoc />
        public event EventHandler<CustomQueueResponse> OnQueueResponseReceived;

        /// <inheritdoc />
        public void PublishQueueResponse(CustomQueueResponse response)
        {
            if (response == null)
            {
                throw new ArgumentNullException(nameof(response));
            }

            OnQueueResponseReceived?.Invoke(this, response);
        }

        /// <summary>
        /// Asks the report service for the file of the queued request (nothing more to render; saved
        /// where and as the request asks) and publishes the answer under the request's id, with its
        /// own additional information; no file is a failed request.
        /// </summary>
        private async void OnQueueRequest(EntityChangedMessage<CustomQueueRequest> message)
        {
            var request = message.Entity;
            var filePath = await _dataService.JSReportManagementAPI.GetReportFilePath(null, request);
            var isSuccess = !string.IsNullOrWhiteSpace(filePath);
            PublishQueueResponse(new CustomQueueResponse
            {
                ResponseId = request.RequestId,
                IsSuccess = isSuccess,
                FilePath = filePath,
                MessageContent = isSuccess ? request.SuccessMessage : request.FailureMessage,
                AdditionalInformation = request.AdditionalInformation
            });
        }
    }
}
