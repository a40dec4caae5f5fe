namespace EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement
{
    /// <summary>
    /// The values a view of the EnvironmentalManagement area is opened with.
    /// </summary>
    public class EumrvNavParameter
    {
        /// <summary>
        /// Gets or sets VesselId.
        /// </summary>
        public string VesselId { get; set; }

        /// <summary>
        /// Gets or sets EvhId.
        /// </summary>
        public string EvhId { get; set; }

        /// <summary>
        /// Gets or sets Entity.
        /// </summary>
        public object Entity { get; set; }

        /// <summary>
        /// Gets or sets FromDate.
        /// </summary>
        public System.DateTime? FromDate { get; set; }

        /// <summary>
        /// Gets or sets ToDate.
        /// </summary>
        public System.DateTime? ToDate { get; set; }

        /// <summary>
        /// Gets or sets IsAnchorage.
        /// </summary>
        public bool IsAnchorage { get; set; }

        /// <summary>
        /// Gets or sets PerformancePoint.
        /// </summary>
        public string PerformancePoint { get; set; }

        /// <summary>
        /// Gets or sets SharedObj.
        /// </summary>
        public object SharedObj { get; set; }
    }
}
