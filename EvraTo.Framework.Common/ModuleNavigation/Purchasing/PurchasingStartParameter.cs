namespace EvraTo.Framework.Common.ModuleNavigation.Purchasing
{
    /// <summary>
    /// The values a view of the Purchasing area is opened with.
    /// </summary>
    public class PurchasingStartParameter
    {
        /// <summary>
        /// Gets or sets the filter the list opens with; created with the parameter, so callers set its members.
        /// </summary>
        public PurchasingStartFilter Filter { get; set; } = new PurchasingStartFilter();

        /// <summary>
        /// Gets or sets SelectedVesselInLookup.
        /// </summary>
        public bool SelectedVesselInLookup { get; set; }

        /// <summary>
        /// Gets the order status shown.
        /// </summary>
        public object Status { get; private set; }

        /// <summary>
        /// Gets the vessel shown.
        /// </summary>
        public string VesselId { get; private set; }

        /// <summary>
        /// Gets the urgency shown.
        /// </summary>
        public object Urgency { get; private set; }

        /// <summary>
        /// Sets the order status shown.
        /// </summary>
        public void SetStatus(object status)
        {
            Status = status;
        }

        /// <summary>
        /// Sets the vessel shown.
        /// </summary>
        public void SetVesselId(string vesselId)
        {
            VesselId = vesselId;
        }

        /// <summary>
        /// Sets the urgency shown.
        /// </summary>
        public void SetUrgency(object urgency)
        {
            Urgency = urgency;
        }
    }
}
