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
        public string NotificationJwtToken { get; set; }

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

        /// <summary>
        /// Gets or sets the title the channel view shows.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the icon the channel view shows.
        /// </summary>
        public EvraTo.Framework.Common.Model.Icons.BaseIconViewModel Icon { get; set; }

        /// <summary>
        /// Gets or sets the kind of update announced when the channel view closes.
        /// </summary>
        public EvraTo.Framework.Common.ViewModel.Data.Enumerations.UpdatesType UpdatesType { get; set; }
    }
}
