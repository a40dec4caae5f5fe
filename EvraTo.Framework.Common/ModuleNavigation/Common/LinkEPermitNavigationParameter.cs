namespace EvraTo.Framework.Common.ModuleNavigation.Common
{
    /// <summary>
    /// The values a view of the Common area is opened with.
    /// </summary>
    public class LinkEPermitNavigationParameter
    {
        /// <summary>
        /// Gets or sets VesselId.
        /// </summary>
        public string VesselId { get; set; }

        /// <summary>
        /// Gets or sets DefaultStatusIdsToBeSelected.
        /// </summary>
        public System.Collections.Generic.List<string> DefaultStatusIdsToBeSelected { get; set; }

        /// <summary>
        /// Gets or sets IsCheckModuleAssociationAlreadyExists.
        /// </summary>
        public bool IsCheckModuleAssociationAlreadyExists { get; set; }

        /// <summary>
        /// Gets or sets SourceId.
        /// </summary>
        public string SourceId { get; set; }

        /// <summary>
        /// Gets or sets SourceName.
        /// </summary>
        public string SourceName { get; set; }

        /// <summary>
        /// Gets or sets FromDate.
        /// </summary>
        public System.DateTime? FromDate { get; set; }

        /// <summary>
        /// Gets or sets IsMultiSelectPermits.
        /// </summary>
        public bool IsMultiSelectPermits { get; set; }

        /// <summary>
        /// Gets or sets ToDate.
        /// </summary>
        public System.DateTime? ToDate { get; set; }

        /// <summary>
        /// Gets or sets LinkedPermitIds.
        /// </summary>
        public System.Collections.Generic.List<string> LinkedPermitIds { get; set; }

        /// <summary>
        /// Gets or sets ParentId.
        /// </summary>
        public string ParentId { get; set; }

        /// <summary>
        /// Gets or sets VlkIdAssociationType.
        /// </summary>
        public string VlkIdAssociationType { get; set; }

        /// <summary>
        /// Gets or sets PopupOriginModule.
        /// </summary>
        public string PopupOriginModule { get; set; }

        /// <summary>
        /// Gets or sets EPermitParentId.
        /// </summary>
        public string EPermitParentId { get; set; }

        /// <summary>
        /// Gets or sets IsViewMode.
        /// </summary>
        public bool IsViewMode { get; set; }

        /// <summary>
        /// Gets or sets CheckCanLinkEpermit.
        /// </summary>
        public bool CheckCanLinkEpermit { get; set; }

        /// <summary>
        /// Gets or sets OnPermitLinked.
        /// </summary>
        public System.Action<bool> OnPermitLinked { get; set; }

        /// <summary>
        /// Gets or sets SaveModuleAssociation.
        /// </summary>
        public bool SaveModuleAssociation { get; set; }

        /// <summary>
        /// Gets or sets SourceTypeId.
        /// </summary>
        public string SourceTypeId { get; set; }

        /// <summary>
        /// Gets or sets SsmId.
        /// </summary>
        public string SsmId { get; set; }
    }
}
