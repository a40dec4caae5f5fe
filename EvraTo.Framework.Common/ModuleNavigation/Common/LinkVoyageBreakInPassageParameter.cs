namespace EvraTo.Framework.Common.ModuleNavigation.Common
{
    /// <summary>
    /// The values a link dialog for voyage break-in-passage records is opened with.
    /// </summary>
    public class LinkVoyageBreakInPassageParameter
    {
        /// <summary>
        /// Gets or sets whether removing a link deletes it at once.
        /// </summary>
        public bool IsFinalDelete { get; set; }

        /// <summary>
        /// Gets or sets whether adding a link saves it at once.
        /// </summary>
        public bool IsFinalSave { get; set; }

        /// <summary>
        /// Gets or sets whether the link-type tag is shown.
        /// </summary>
        public bool ShowLinkTypeTag { get; set; }

        /// <summary>
        /// Gets or sets whether the unlink button is shown.
        /// </summary>
        public bool ShowUnlinkButton { get; set; }

        /// <summary>
        /// Gets or sets the text of the tag.
        /// </summary>
        public string TagText { get; set; }

        /// <summary>
        /// Gets or sets the request for the linked break-in-passage records.
        /// </summary>
        public EvraTo.Contracts.Custom.Common.LinkedModuleDetailRequest LinkedModuleRequest { get; set; }

        /// <summary>
        /// Gets or sets the request for the linked port records.
        /// </summary>
        public EvraTo.Contracts.Custom.Common.LinkedModuleDetailRequest LinkedModulePortRequest { get; set; }

        /// <summary>
        /// Gets or sets the request for the linked port-break records.
        /// </summary>
        public EvraTo.Contracts.Custom.Common.LinkedModuleDetailRequest LinkedModulePortBreakRequest { get; set; }
    }
}
