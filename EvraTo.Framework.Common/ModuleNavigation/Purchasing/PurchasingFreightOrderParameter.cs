namespace EvraTo.Framework.Common.ModuleNavigation.Purchasing
{
    /// <summary>
    /// The values a view of the Purchasing area is opened with.
    /// </summary>
    public class PurchasingFreightOrderParameter
    {
        /// <summary>
        /// Gets or sets AccountingCompanyId.
        /// </summary>
        public object AccountingCompanyId { get; set; }

        /// <summary>
        /// Gets or sets VesselId.
        /// </summary>
        public string VesselId { get; set; }

        /// <summary>
        /// Gets or sets VesselName.
        /// </summary>
        public string VesselName { get; set; }

        /// <summary>
        /// Gets or sets WarehouseId.
        /// </summary>
        public object WarehouseId { get; set; }
    }
}
