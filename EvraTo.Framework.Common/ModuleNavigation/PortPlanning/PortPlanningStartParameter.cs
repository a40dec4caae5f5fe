namespace EvraTo.Framework.Common.ModuleNavigation.PortPlanning
{
    /// <summary>
    /// The values a view of the PortPlanning area is opened with.
    /// </summary>
    public class PortPlanningStartParameter
    {
        /// <summary>
        /// Gets or sets MenuItem.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem MenuItem { get; set; }

        /// <summary>
        /// Gets or sets StartDate.
        /// </summary>
        public object StartDate { get; set; }

        /// <summary>
        /// Gets or sets EndDate.
        /// </summary>
        public object EndDate { get; set; }

        /// <summary>
        /// Gets or sets LnpId.
        /// </summary>
        public string LnpId { get; set; }

        /// <summary>
        /// Gets or sets ParentId.
        /// </summary>
        public string ParentId { get; set; }

        /// <summary>
        /// Gets or sets PortHeaderDetails.
        /// </summary>
        public object PortHeaderDetails { get; set; }

        /// <summary>
        /// Gets or sets VesselId.
        /// </summary>
        public string VesselId { get; set; }

        /// <summary>
        /// Gets or sets FilterChanged.
        /// </summary>
        public object FilterChanged { get; set; }
    }
}
