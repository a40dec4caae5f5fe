namespace EvraTo.Framework.Common.ModuleNavigation.Common
{
    /// <summary>
    /// The values a view of the Common area is opened with.
    /// </summary>
    public class LinkDefectWorkOrderParameter
    {
        /// <summary>
        /// Gets or sets LinkedModuleRequest.
        /// </summary>
        public EvraTo.Contracts.Custom.Common.LinkedModuleDetailRequest LinkedModuleRequest { get; set; }

        /// <summary>
        /// Gets or sets ShowUnlinkButton.
        /// </summary>
        public bool ShowUnlinkButton { get; set; }

        /// <summary>
        /// Gets or sets VesselName.
        /// </summary>
        public string VesselName { get; set; }

        /// <summary>
        /// Gets or sets ShowLinkTypeTag.
        /// </summary>
        public bool ShowLinkTypeTag { get; set; }

        /// <summary>
        /// Gets or sets IsFinalSave.
        /// </summary>
        public bool IsFinalSave { get; set; }

        /// <summary>
        /// Gets or sets TagText.
        /// </summary>
        public string TagText { get; set; }

        /// <summary>
        /// Gets or sets CanUnlinkCocDefect.
        /// </summary>
        public bool CanUnlinkCocDefect { get; set; }

        /// <summary>
        /// Gets or sets IsFinalDelete.
        /// </summary>
        public bool IsFinalDelete { get; set; }

        /// <summary>
        /// Gets or sets ShowActionTitle.
        /// </summary>
        public bool ShowActionTitle { get; set; }

        /// <summary>
        /// Gets or sets ActionTitle.
        /// </summary>
        public string ActionTitle { get; set; }

        /// <summary>
        /// Gets or sets Association.
        /// </summary>
        public object Association { get; set; }

        /// <summary>
        /// Gets or sets DefectIds.
        /// </summary>
        public System.Collections.Generic.List<string> DefectIds { get; set; }

        /// <summary>
        /// Gets or sets OnDefectMappingSaved.
        /// </summary>
        public System.Action<bool> OnDefectMappingSaved { get; set; }

        /// <summary>
        /// Gets or sets OnDefectSelected.
        /// </summary>
        public System.Action<object> OnDefectSelected { get; set; }

        /// <summary>
        /// Gets or sets IsSingleSelect.
        /// </summary>
        public bool IsSingleSelect { get; set; }
    }
}
