namespace EvraTo.Framework.Common.ModuleNavigation.Common
{
    /// <summary>
    /// The values a view of the Common area is opened with.
    /// </summary>
    public class RiskAssessmentParameters
    {
        /// <summary>
        /// Gets or sets ParentId.
        /// </summary>
        public string ParentId { get; set; }

        /// <summary>
        /// Gets or sets VesselId.
        /// </summary>
        public string VesselId { get; set; }

        /// <summary>
        /// Gets or sets SharedObject.
        /// </summary>
        public object SharedObject { get; set; }

        /// <summary>
        /// Gets or sets SourceId.
        /// </summary>
        public string SourceId { get; set; }

        /// <summary>
        /// Gets or sets MaxHazardNumber.
        /// </summary>
        public int MaxHazardNumber { get; set; }

        /// <summary>
        /// Gets or sets TypeId.
        /// </summary>
        public string TypeId { get; set; }

        /// <summary>
        /// Gets or sets PopupOrigin.
        /// </summary>
        public string PopupOrigin { get; set; }
    }
}
