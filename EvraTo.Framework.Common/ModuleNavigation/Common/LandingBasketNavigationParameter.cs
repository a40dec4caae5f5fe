namespace EvraTo.Framework.Common.ModuleNavigation.Common
{
    /// <summary>
    /// The values a view of the Common area is opened with.
    /// </summary>
    public class LandingBasketNavigationParameter
    {
        /// <summary>
        /// Gets or sets ParentId.
        /// </summary>
        public string ParentId { get; set; }

        /// <summary>
        /// Gets or sets VesselId.
        /// </summary>
        public string VesselId { get; set; }

        /// <summary>
        /// Gets or sets CreateLandingFormFlag.
        /// </summary>
        public bool CreateLandingFormFlag { get; set; }

        /// <summary>
        /// Gets or sets LandingFormTypeId.
        /// </summary>
        public string LandingFormTypeId { get; set; }

        /// <summary>
        /// Gets or sets AddedComponents.
        /// </summary>
        public System.Collections.Generic.List<string> AddedComponents { get; set; }

        /// <summary>
        /// Gets or sets AddedDamagedGoodsOrderLines.
        /// </summary>
        public System.Collections.Generic.List<string> AddedDamagedGoodsOrderLines { get; set; }

        /// <summary>
        /// Gets or sets AddedIncorrectItemOrderLines.
        /// </summary>
        public System.Collections.Generic.List<string> AddedIncorrectItemOrderLines { get; set; }

        /// <summary>
        /// Gets or sets AddedSerialNumbers.
        /// </summary>
        public System.Collections.Generic.List<string> AddedSerialNumbers { get; set; }

        /// <summary>
        /// Gets or sets AddedVivIds.
        /// </summary>
        public System.Collections.Generic.List<string> AddedVivIds { get; set; }

        /// <summary>
        /// Gets or sets MlaIdUISource.
        /// </summary>
        public string MlaIdUISource { get; set; }

        /// <summary>
        /// Gets or sets VivIds.
        /// </summary>
        public System.Collections.Generic.List<string> VivIds { get; set; }

        /// <summary>
        /// Gets or sets RejectLandingItems.
        /// </summary>
        public object RejectLandingItems { get; set; }

        /// <summary>
        /// Gets or sets MlaIdSource.
        /// </summary>
        public string MlaIdSource { get; set; }

        /// <summary>
        /// Gets or sets SerialNumberIds.
        /// </summary>
        public System.Collections.Generic.List<string> SerialNumberIds { get; set; }
    }
}
