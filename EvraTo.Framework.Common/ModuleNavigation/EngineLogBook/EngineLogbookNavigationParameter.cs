namespace EvraTo.Framework.Common.ModuleNavigation.EngineLogBook
{
    /// <summary>
    /// The values a view of the EngineLogBook area is opened with.
    /// </summary>
    public class EngineLogbookNavigationParameter
    {
        /// <summary>
        /// Gets or sets SelectedDate.
        /// </summary>
        public System.DateTime? SelectedDate { get; set; }

        /// <summary>
        /// Gets or sets VesselId.
        /// </summary>
        public string VesselId { get; set; }
    }
}
