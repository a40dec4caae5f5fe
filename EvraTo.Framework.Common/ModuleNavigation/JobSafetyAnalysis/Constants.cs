namespace EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis
{
    /// <summary>
    /// The view names and parameter keys of the JobSafetyAnalysis area; each view name is the name the view is
    /// registered under.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// The key AttachmentNavigationView.
        /// </summary>
        public const string AttachmentNavigationView = "AttachmentNavigationView";

        /// <summary>
        /// The key EditCrewView.
        /// </summary>
        public const string EditCrewView = "EditCrewView";

        /// <summary>
        /// The key HazardsIdentificationDialogView.
        /// </summary>
        public const string HazardsIdentificationDialogView = "HazardsIdentificationDialogView";

        /// <summary>
        /// The key JobSafetyAnalysisApproveJobDialogView.
        /// </summary>
        public const string JobSafetyAnalysisApproveJobDialogView = "JobSafetyAnalysisApproveJobDialogView";

        /// <summary>
        /// The key JobSafetyAnalysisSystemAreaTreeView.
        /// </summary>
        public const string JobSafetyAnalysisSystemAreaTreeView = "JobSafetyAnalysisSystemAreaTreeView";
    }
}
