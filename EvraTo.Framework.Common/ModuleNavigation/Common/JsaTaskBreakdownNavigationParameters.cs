namespace EvraTo.Framework.Common.ModuleNavigation.Common
{
    /// <summary>
    /// The values a view of the Common area is opened with.
    /// </summary>
    public class JsaTaskBreakdownNavigationParameters
    {
        /// <summary>
        /// Gets or sets JobId.
        /// </summary>
        public object JobId { get; set; }

        /// <summary>
        /// Gets or sets IsActive.
        /// </summary>
        public object IsActive { get; set; }

        /// <summary>
        /// Gets or sets JobName.
        /// </summary>
        public object JobName { get; set; }

        /// <summary>
        /// Gets or sets JobRefNo.
        /// </summary>
        public object JobRefNo { get; set; }

        /// <summary>
        /// Gets or sets PassengerSystemAreaDescription.
        /// </summary>
        public object PassengerSystemAreaDescription { get; set; }

        /// <summary>
        /// Gets or sets SystemAreaDescription.
        /// </summary>
        public object SystemAreaDescription { get; set; }
    }
}
