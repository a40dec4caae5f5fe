namespace EvraTo.Framework.Common.ModuleNavigation.DocumentManager
{
    /// <summary>
    /// The values a view of the DocumentManager area is opened with.
    /// </summary>
    public class DocumentManagerParameter
    {
        /// <summary>
        /// Gets or sets ParentId.
        /// </summary>
        public string ParentId { get; set; }

        /// <summary>
        /// Gets or sets FileName.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets DMFId.
        /// </summary>
        public string DMFId { get; set; }

        /// <summary>
        /// Gets or sets DMId.
        /// </summary>
        public string DMId { get; set; }

        /// <summary>
        /// Gets or sets EttId.
        /// </summary>
        public string EttId { get; set; }

        /// <summary>
        /// Gets or sets FileType.
        /// </summary>
        public string FileType { get; set; }

        /// <summary>
        /// Gets or sets DmcId.
        /// </summary>
        public string DmcId { get; set; }

        /// <summary>
        /// Gets or sets ParentDmId.
        /// </summary>
        public string ParentDmId { get; set; }

        /// <summary>
        /// Gets or sets FileVersionNumber.
        /// </summary>
        public string FileVersionNumber { get; set; }

        /// <summary>
        /// Gets or sets OverviewParentId.
        /// </summary>
        public string OverviewParentId { get; set; }

        /// <summary>
        /// Gets or sets FileAttributeDetails.
        /// </summary>
        public object FileAttributeDetails { get; set; }

        /// <summary>
        /// Gets or sets IsViewMode.
        /// </summary>
        public bool IsViewMode { get; set; }

        /// <summary>
        /// Gets or sets Criticality.
        /// </summary>
        public string Criticality { get; set; }

        /// <summary>
        /// Gets or sets CriticalityColorCode.
        /// </summary>
        public object CriticalityColorCode { get; set; }

        /// <summary>
        /// Gets or sets DmIds.
        /// </summary>
        public System.Collections.Generic.List<string> DmIds { get; set; }

        /// <summary>
        /// Gets or sets IsBookmarkEditable.
        /// </summary>
        public bool IsBookmarkEditable { get; set; }

        /// <summary>
        /// Gets or sets IsControlledFolder.
        /// </summary>
        public bool IsControlledFolder { get; set; }

        /// <summary>
        /// Gets or sets IsPageNoEditable.
        /// </summary>
        public bool IsPageNoEditable { get; set; }

        /// <summary>
        /// Gets or sets OnFileViewedDownloaded.
        /// </summary>
        public object OnFileViewedDownloaded { get; set; }

        /// <summary>
        /// Gets or sets SearchText.
        /// </summary>
        public string SearchText { get; set; }

        /// <summary>
        /// Gets or sets DMCId.
        /// </summary>
        public string DMCId { get; set; }

        /// <summary>
        /// Gets or sets DmfIds.
        /// </summary>
        public System.Collections.Generic.List<string> DmfIds { get; set; }

        /// <summary>
        /// Gets or sets FileTypes.
        /// </summary>
        public System.Collections.Generic.List<string> FileTypes { get; set; }

        /// <summary>
        /// Gets or sets FileVersion.
        /// </summary>
        public object FileVersion { get; set; }

        /// <summary>
        /// Gets or sets FolderName.
        /// </summary>
        public string FolderName { get; set; }

        /// <summary>
        /// Gets or sets ShowTemplates.
        /// </summary>
        public bool ShowTemplates { get; set; }
    }
}
