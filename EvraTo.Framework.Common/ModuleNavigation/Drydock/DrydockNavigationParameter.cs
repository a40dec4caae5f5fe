namespace EvraTo.Framework.Common.ModuleNavigation.Drydock
{
    /// <summary>
    /// The values a view of the Drydock area is opened with.
    /// </summary>
    public class DrydockNavigationParameter
    {
        /// <summary>
        /// Gets or sets SelectedUserMenuItem.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem SelectedUserMenuItem { get; set; }

        /// <summary>
        /// Gets or sets DrydockId.
        /// </summary>
        public string DrydockId { get; set; }

        /// <summary>
        /// Gets or sets StartDate.
        /// </summary>
        public System.DateTime? StartDate { get; set; }

        /// <summary>
        /// Gets or sets EndDate.
        /// </summary>
        public System.DateTime? EndDate { get; set; }
    }
}
