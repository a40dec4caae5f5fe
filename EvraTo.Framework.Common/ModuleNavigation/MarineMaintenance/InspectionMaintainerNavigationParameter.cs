namespace EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance
{
    /// <summary>
    /// The values a view of the MarineMaintenance area is opened with.
    /// </summary>
    public class InspectionMaintainerNavigationParameter
    {
        /// <summary>
        /// Gets or sets ParentId.
        /// </summary>
        public string ParentId { get; set; }

        /// <summary>
        /// Gets or sets VlkIdSource.
        /// </summary>
        public string VlkIdSource { get; set; }

        /// <summary>
        /// Gets or sets QuestionId.
        /// </summary>
        public string QuestionId { get; set; }

        /// <summary>
        /// Gets or sets IsViewMode.
        /// </summary>
        public bool IsViewMode { get; set; }

        /// <summary>
        /// Gets or sets UserDefinedListId.
        /// </summary>
        public string UserDefinedListId { get; set; }

        /// <summary>
        /// Gets or sets MappedQuestionIds.
        /// </summary>
        public System.Collections.Generic.List<string> MappedQuestionIds { get; set; }

        /// <summary>
        /// Gets or sets MappedSystemAreaIds.
        /// </summary>
        public object MappedSystemAreaIds { get; set; }

        /// <summary>
        /// Gets or sets PopupOrigin.
        /// </summary>
        public string PopupOrigin { get; set; }
    }
}
