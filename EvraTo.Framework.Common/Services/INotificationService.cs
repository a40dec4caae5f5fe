using System;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Services
{
    /// <summary>
    /// Delivers the answers of queued requests.
    /// </summary>
    public interface INotificationService
    {
        /// <summary>
        /// Raised when the answer of a queued request arrives.
        /// </summary>
        event EventHandler<CustomQueueResponse> OnQueueResponseReceived;

        /// <summary>
        /// Delivers <paramref name="response"/> to the subscribers.
        /// </summary>
        void PublishQueueResponse(CustomQueueResponse response);
    }
}
