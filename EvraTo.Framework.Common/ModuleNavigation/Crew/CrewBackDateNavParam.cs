namespace EvraTo.Framework.Common.ModuleNavigation.Crew
{
    /// <summary>
    /// The values a view of the Crew area is opened with.
    /// </summary>
    public class CrewBackDateNavParam
    {
        /// <summary>
        /// Gets or sets BackDateDetails.
        /// </summary>
        public object BackDateDetails { get; set; }

        /// <summary>
        /// Gets or sets HideColumns.
        /// </summary>
        public bool HideColumns { get; set; }

        /// <summary>
        /// Gets or sets OncloseExecuted.
        /// </summary>
        public System.Action OncloseExecuted { get; set; }

        /// <summary>
        /// Gets or sets PayrollClosedTillDate.
        /// </summary>
        public object PayrollClosedTillDate { get; set; }

        /// <summary>
        /// Gets or sets SaveExecuted.
        /// </summary>
        public System.Delegate SaveExecuted { get; set; }

        /// <summary>
        /// Gets or sets ServiceDetails.
        /// </summary>
        public object ServiceDetails { get; set; }
    }
}
