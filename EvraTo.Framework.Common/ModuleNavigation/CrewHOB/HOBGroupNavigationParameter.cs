namespace EvraTo.Framework.Common.ModuleNavigation.CrewHOB
{
    /// <summary>
    /// The values a view of the CrewHOB area is opened with.
    /// </summary>
    public class HOBGroupNavigationParameter
    {
        /// <summary>
        /// Gets or sets SharedObjectSelectedVessels.
        /// </summary>
        public object SharedObjectSelectedVessels { get; set; }

        /// <summary>
        /// Gets or sets SharedObjectMasterRulesRules.
        /// </summary>
        public object SharedObjectMasterRulesRules { get; set; }

        /// <summary>
        /// Gets or sets HobGroupId.
        /// </summary>
        public string HobGroupId { get; set; }

        /// <summary>
        /// Gets or sets IsForMultipleVessel.
        /// </summary>
        public bool IsForMultipleVessel { get; set; }

        /// <summary>
        /// Gets or sets OnSavePerformed.
        /// </summary>
        public System.Action<object, bool> OnSavePerformed { get; set; }
    }
}
