namespace EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance
{
    /// <summary>
    /// The values a view of the PlannedMaintenance area is opened with.
    /// </summary>
    public class ConfirmRequisitionLocationParameter
    {
        /// <summary>
        /// Gets or sets DeliveryDate.
        /// </summary>
        public System.DateTime DeliveryDate { get; set; }

        /// <summary>
        /// Gets or sets OnLocationSelected.
        /// </summary>
        public object OnLocationSelected { get; set; }

        /// <summary>
        /// Gets or sets OnProceedWithoutLocation.
        /// </summary>
        public System.Action<bool> OnProceedWithoutLocation { get; set; }

        /// <summary>
        /// Gets or sets VesselId.
        /// </summary>
        public string VesselId { get; set; }
    }
}
