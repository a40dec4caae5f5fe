namespace EvraTo.Framework.Common.ModuleNavigation.GrossPayroll
{
    /// <summary>
    /// The values a view of the GrossPayroll area is opened with.
    /// </summary>
    public class GrossPayrollNavParameter
    {
        /// <summary>
        /// Gets or sets SharedObject.
        /// </summary>
        public object SharedObject { get; set; }

        /// <summary>
        /// Gets or sets VesselName.
        /// </summary>
        public string VesselName { get; set; }

        /// <summary>
        /// Gets or sets ClientSetupId.
        /// </summary>
        public string ClientSetupId { get; set; }

        /// <summary>
        /// Gets or sets PayDays.
        /// </summary>
        public int PayDays { get; set; }

        /// <summary>
        /// Gets or sets PpcId.
        /// </summary>
        public string PpcId { get; set; }

        /// <summary>
        /// Gets or sets VesselId.
        /// </summary>
        public string VesselId { get; set; }

        /// <summary>
        /// Gets or sets ClientName.
        /// </summary>
        public string ClientName { get; set; }

        /// <summary>
        /// Gets or sets HasCrewListAccess.
        /// </summary>
        public bool HasCrewListAccess { get; set; }

        /// <summary>
        /// Gets or sets PayPeriodId.
        /// </summary>
        public string PayPeriodId { get; set; }

        /// <summary>
        /// Gets or sets Currency.
        /// </summary>
        public string Currency { get; set; }

        /// <summary>
        /// Gets or sets PayPeriod.
        /// </summary>
        public string PayPeriod { get; set; }
    }
}
