namespace EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment
{
    /// <summary>
    /// The values a view of the CrewRiskAssessment area is opened with.
    /// </summary>
    public class TORVALIXAttachmentParameter
    {
        /// <summary>
        /// Gets or sets TorvalixExtensionId.
        /// </summary>
        public string TorvalixExtensionId { get; set; }

        /// <summary>
        /// Gets or sets ForeignKeyMatchedId.
        /// </summary>
        public string ForeignKeyMatchedId { get; set; }

        /// <summary>
        /// Gets or sets DefaultFileName.
        /// </summary>
        public string DefaultFileName { get; set; }

        /// <summary>
        /// Gets or sets DocumentCategoryType.
        /// </summary>
        public object DocumentCategoryType { get; set; }

        /// <summary>
        /// Releases the objects and callbacks the parameter holds, so that it keeps no view model alive.
        /// </summary>
        public void Cleanup()
        {
            DocumentCategoryType = null;
        }
    }
}
