namespace EvraTo.Framework.Common.ModuleNavigation.Common
{
    /// <summary>
    /// The values a view of the Common area is opened with.
    /// </summary>
    public class ComponentLookupNavigationParameter
    {
        /// <summary>
        /// Gets or sets EnableSearchByTypeDropdown.
        /// </summary>
        public bool EnableSearchByTypeDropdown { get; set; }

        /// <summary>
        /// Gets or sets OnSelectedComponentChange.
        /// </summary>
        public System.Action<EvraTo.DataServices.Shared.Contracts.Purchasing.ComponentDetail> OnSelectedComponentChange { get; set; }

        /// <summary>
        /// Gets or sets SearchByComponentCode.
        /// </summary>
        public bool SearchByComponentCode { get; set; }

        /// <summary>
        /// Gets or sets VesselId.
        /// </summary>
        public string VesselId { get; set; }
    }
}
