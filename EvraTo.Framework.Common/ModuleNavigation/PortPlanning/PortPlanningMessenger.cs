namespace EvraTo.Framework.Common.ModuleNavigation.PortPlanning
{
    /// <summary>
    /// The values a view of the PortPlanning area is opened with.
    /// </summary>
    public class PortPlanningMessenger
    {
        /// <summary>
        /// Gets or sets IsPortPlanningActivity.
        /// </summary>
        public bool IsPortPlanningActivity { get; set; }

        /// <summary>
        /// Gets or sets PosId.
        /// </summary>
        public string PosId { get; set; }

        /// <summary>
        /// Gets or sets VlkIdModule.
        /// </summary>
        public string VlkIdModule { get; set; }

        /// <summary>
        /// Gets or sets ParentId.
        /// </summary>
        public string ParentId { get; set; }
    }
}
