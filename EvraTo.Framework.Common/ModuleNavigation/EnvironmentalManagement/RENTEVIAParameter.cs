namespace EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement
{
    /// <summary>
    /// The values a view of the EnvironmentalManagement area is opened with.
    /// </summary>
    public class RENTEVIAParameter
    {
        /// <summary>
        /// Gets or sets ListOfStageIds.
        /// </summary>
        public System.Collections.Generic.List<string> ListOfStageIds { get; set; }

        /// <summary>
        /// Gets or sets VesselId.
        /// </summary>
        public string VesselId { get; set; }

        /// <summary>
        /// Gets or sets RENTEVIADetailId.
        /// </summary>
        public string RENTEVIADetailId { get; set; }

        /// <summary>
        /// Gets or sets DateToValidateOn.
        /// </summary>
        public System.DateTime? DateToValidateOn { get; set; }

        /// <summary>
        /// Gets or sets FromCapacityToValidate.
        /// </summary>
        public decimal? FromCapacityToValidate { get; set; }

        /// <summary>
        /// Gets or sets ToCapacityToValidate.
        /// </summary>
        public decimal? ToCapacityToValidate { get; set; }

        /// <summary>
        /// Gets or sets IsFromChangeOver.
        /// </summary>
        public bool? IsFromChangeOver { get; set; }

        /// <summary>
        /// Gets or sets maxHours.
        /// </summary>
        public decimal? maxHours { get; set; }

        /// <summary>
        /// Gets or sets sharedObject.
        /// </summary>
        public object sharedObject { get; set; }
    }
}
