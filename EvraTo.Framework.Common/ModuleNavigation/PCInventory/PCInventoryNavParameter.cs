namespace EvraTo.Framework.Common.ModuleNavigation.PCInventory
{
    /// <summary>
    /// The values a view of the PCInventory area is opened with.
    /// </summary>
    public class PCInventoryNavParameter
    {
        /// <summary>
        /// Gets or sets VesselId.
        /// </summary>
        public string VesselId { get; set; }

        /// <summary>
        /// Gets or sets PciId.
        /// </summary>
        public string PciId { get; set; }

        /// <summary>
        /// Gets or sets AutoScan.
        /// </summary>
        public bool AutoScan { get; set; }

        /// <summary>
        /// Gets or sets Location.
        /// </summary>
        public string Location { get; set; }
    }
}
