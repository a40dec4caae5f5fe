namespace EvraTo.Framework.Common.ModuleNavigation.Common
{
    /// <summary>
    /// The values a view of the Common area is opened with.
    /// </summary>
    public class CreateChannelParameters
    {
        /// <summary>
        /// Gets or sets HtmlUrl.
        /// </summary>
        public string HtmlUrl { get; set; }

        /// <summary>
        /// Gets or sets ApplicationId.
        /// </summary>
        public int ApplicationId { get; set; }

        /// <summary>
        /// Gets or sets CategoryId.
        /// </summary>
        public int CategoryId { get; set; }

        /// <summary>
        /// Gets or sets NotificationJwtToken.
        /// </summary>
        public object NotificationJwtToken { get; set; }

        /// <summary>
        /// Gets or sets OpenChannelChat.
        /// </summary>
        public bool OpenChannelChat { get; set; }

        /// <summary>
        /// Gets or sets UserEmailId.
        /// </summary>
        public object UserEmailId { get; set; }

        /// <summary>
        /// Gets or sets UserId.
        /// </summary>
        public string UserId { get; set; }
    }
}
