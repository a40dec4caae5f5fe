using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.Common.Services.Default
{
    /// <summary>
    /// Delivers the answers of queued requests to the view models that wait for them: a screen
    /// announces its queued request with an <see cref="EntityChangedMessage{CustomQueueRequest}"/>
    /// (the data-service clients announce the ids their report requests answer, see
    /// <see cref="Follow(Task{string})"/>), the service follows it to its report file and publishes the answer.
    /// </summary>
    public class NotificationService : INotificationService
    {
        /// <summary>
        /// The one receiver of the queued requests; a later service (of a new container) takes over.
        /// </summary>
        private static readonly object QueueRequests = new object();
        private readonly IDataService _dataService;

        /// <summary>
        /// The requests being followed, by id, each with the last announcement of it.
        /// </summary>
        private readonly Dictionary<string, CustomQueueRequest> _following = new Dictionary<string, CustomQueueRequest>();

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
        /// Announces the id that a queued report request answers, so that it is followed to its file as a
        /// screen's announced request is; the caller gets the id as before.
        /// </summary>
        internal static async Task<string> Follow(Task<string> requestId)
        {
            var id = await requestId;
            if (!string.IsNullOrWhiteSpace(id))
            {
                Messenger.Default.Send(new EntityChangedMessage<CustomQueueRequest>(new CustomQueueRequest { RequestId = id }, ChangeTypes.Add));
            }

            return id;
        }

        /// <summary>
        /// Announces each id that a queued request of several files answers (see <see cref="Follow(Task{string})"/>).
        /// </summary>
        internal static async Task<List<string>> Follow(Task<List<string>> requestIds)
        {
            var ids = await requestIds;
            ids?.ForEach(id => Follow(Task.FromResult(id)));
            return ids;
        }

        /// <summary>
        /// Asks the report service for the file of the queued request (nothing more to render; saved
        /// where and as the request asks) and publishes the answer under the request's id, with its
        /// own additional information; no file is a failed request. An id announced again while it is
        /// followed (by its screen after its client) is asked for once and answered once, with the last
        /// announcement's messages and information.
        /// </summary>
        private async void OnQueueRequest(EntityChangedMessage<CustomQueueRequest> message)
        {
            var request = message.Entity;
            var id = request.RequestId ?? string.Empty;
            lock (_following)
            {
                var followed = _following.ContainsKey(id);
                _following[id] = request;
                if (followed)
                {
                    return;
                }
            }

            var filePath = await _dataService.JSReportManagementAPI.GetReportFilePath(null, request);
            lock (_following)
            {
                request = _following[id];
                _following.Remove(id);
            }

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
