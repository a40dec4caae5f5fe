using EvraTo.Framework.Common.Model.Marine;
namespace EvraTo.Framework.Common.ModuleNavigation.Common
{
    /// <summary>
    /// The values a view of the Common area is opened with.
    /// </summary>
    public class LinkOffHireParameter
    {
        /// <summary>
        /// Gets or sets ExistingIds.
        /// </summary>
        public System.Collections.Generic.List<string> ExistingIds { get; set; }

        /// <summary>
        /// Gets or sets IsFinalSave.
        /// </summary>
        public bool IsFinalSave { get; set; }

        /// <summary>
        /// Gets or sets OccurranceDate.
        /// </summary>
        public System.DateTime? OccurranceDate { get; set; }

        /// <summary>
        /// Gets or sets OnOffHireSelected.
        /// </summary>
        public System.Action<object> OnOffHireSelected { get; set; }

        /// <summary>
        /// Gets or sets VesselId.
        /// </summary>
        public string VesselId { get; set; }

        /// <summary>
        /// Gets or sets SourceIdPortCall.
        /// </summary>
        public VesModuleAssociationDetail SourceIdPortCall { get; set; }

        /// <summary>
        /// Gets or sets SourceIdPortCallBreak.
        /// </summary>
        public VesModuleAssociationDetail SourceIdPortCallBreak { get; set; }

        /// <summary>
        /// Gets or sets SourceIdSeaBreak.
        /// </summary>
        public VesModuleAssociationDetail SourceIdSeaBreak { get; set; }
    }
}
