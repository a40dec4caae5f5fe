namespace EvraTo.Framework.Common.ModuleNavigation.Purchasing
{
    /// <summary>
    /// The values a view of the Purchasing area is opened with.
    /// </summary>
    public class PurchasingStartParameter
    {
        /// <summary>
        /// Gets or sets Filter.
        /// </summary>
        public object Filter { get; set; }

        /// <summary>
        /// Gets or sets SelectedVesselInLookup.
        /// </summary>
        public bool SelectedVesselInLookup { get; set; }
    }
}
