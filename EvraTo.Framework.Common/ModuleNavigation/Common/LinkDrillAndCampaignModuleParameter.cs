namespace EvraTo.Framework.Common.ModuleNavigation.Common
{
    /// <summary>
    /// The values a view of the Common area is opened with.
    /// </summary>
    public class LinkDrillAndCampaignModuleParameter
    {
        /// <summary>
        /// Gets or sets ShowUnlinkButton.
        /// </summary>
        public bool ShowUnlinkButton { get; set; }

        /// <summary>
        /// Gets or sets LinkedModuleRequest.
        /// </summary>
        public EvraTo.Contracts.Custom.Common.LinkedModuleDetailRequest LinkedModuleRequest { get; set; }

        /// <summary>
        /// Gets or sets ShowLinkTypeTag.
        /// </summary>
        public bool ShowLinkTypeTag { get; set; }

        /// <summary>
        /// Gets or sets TagText.
        /// </summary>
        public string TagText { get; set; }

        /// <summary>
        /// Gets or sets VesselId.
        /// </summary>
        public string VesselId { get; set; }

        /// <summary>
        /// Gets or sets ShowActionTitle.
        /// </summary>
        public bool ShowActionTitle { get; set; }

        /// <summary>
        /// Gets or sets VesselName.
        /// </summary>
        public string VesselName { get; set; }

        /// <summary>
        /// Gets or sets ActionTitle.
        /// </summary>
        public string ActionTitle { get; set; }

        /// <summary>
        /// Gets or sets DrillAndCampaignIds.
        /// </summary>
        public System.Collections.Generic.List<string> DrillAndCampaignIds { get; set; }

        /// <summary>
        /// Gets or sets IsFinalDelete.
        /// </summary>
        public bool IsFinalDelete { get; set; }

        /// <summary>
        /// Gets or sets IsFinalSave.
        /// </summary>
        public bool IsFinalSave { get; set; }

        /// <summary>
        /// Gets or sets OnDrillAndCampaignsMappingSaved.
        /// </summary>
        public System.Action<bool> OnDrillAndCampaignsMappingSaved { get; set; }

        /// <summary>
        /// Gets or sets OnDrillAndCampaignsSelected.
        /// </summary>
        public System.Action<object> OnDrillAndCampaignsSelected { get; set; }

        /// <summary>
        /// Gets or sets IsMultiSelect.
        /// </summary>
        public bool IsMultiSelect { get; set; }
    }
}
