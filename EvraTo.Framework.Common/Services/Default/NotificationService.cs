using System;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Services.Default
{
    /// <summary>
    /// Delivers the answers of queued requests to the view models that wait for them.
    /// </summary>
    public class NotificationService : INotificationService
    {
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
    }
}
