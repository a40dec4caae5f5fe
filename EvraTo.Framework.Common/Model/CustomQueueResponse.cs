namespace EvraTo.Framework.Common.Model
{
    /// <summary>
    /// The answer to a queued request, delivered by the notification service.
    /// </summary>
    public class CustomQueueResponse
    {
        /// <summary>
        /// Gets or sets the id of the request answered.
        /// </summary>
        public string ResponseId { get; set; }

        /// <summary>
        /// Gets or sets whether the request succeeded.
        /// </summary>
        public bool IsSuccess { get; set; }

        /// <summary>
        /// Gets or sets the file produced, if any.
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// Gets or sets the message text.
        /// </summary>
        public string MessageContent { get; set; }

        /// <summary>
        /// Gets or sets further information.
        /// </summary>
        public object AdditionalInformation { get; set; }
    }
}
