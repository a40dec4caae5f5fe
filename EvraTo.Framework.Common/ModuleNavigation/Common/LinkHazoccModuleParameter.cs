namespace EvraTo.Framework.Common.ModuleNavigation.Common
{
    /// <summary>
    /// The values a view of the Common area is opened with.
    /// </summary>
    public class LinkHazoccModuleParameter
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
        /// Gets or sets VesselId.
        /// </summary>
        public string VesselId { get; set; }

        /// <summary>
        /// Gets or sets ShowLinkTypeTag.
        /// </summary>
        public bool ShowLinkTypeTag { get; set; }

        /// <summary>
        /// Gets or sets ActionTitle.
        /// </summary>
        public string ActionTitle { get; set; }

        /// <summary>
        /// Gets or sets HazoccIds.
        /// </summary>
        public System.Collections.Generic.List<string> HazoccIds { get; set; }

        /// <summary>
        /// Gets or sets IsFinalDelete.
        /// </summary>
        public bool IsFinalDelete { get; set; }

        /// <summary>
        /// Gets or sets IsFinalSave.
        /// </summary>
        public bool IsFinalSave { get; set; }

        /// <summary>
        /// Gets or sets OnHazoccMappingSaved.
        /// </summary>
        public System.Action<bool> OnHazoccMappingSaved { get; set; }

        /// <summary>
        /// Gets or sets OnHazoccsSelected.
        /// </summary>
        public System.Action<object> OnHazoccsSelected { get; set; }

        /// <summary>
        /// Gets or sets ShowActionTitle.
        /// </summary>
        public bool ShowActionTitle { get; set; }

        /// <summary>
        /// Gets or sets TagText.
        /// </summary>
        public string TagText { get; set; }
    }
}
