namespace EvraTo.Framework.Common.ModuleNavigation.VoyageReporting
{
    /// <summary>
    /// The values a view of the VoyageReporting area is opened with.
    /// </summary>
    public class VoyageAttachmentParameter
    {
        /// <summary>
        /// Gets or sets IsFromCharterCruise.
        /// </summary>
        public bool IsFromCharterCruise { get; set; }

        /// <summary>
        /// Gets or sets ParentId.
        /// </summary>
        public object ParentId { get; set; }

        /// <summary>
        /// Gets or sets VesselId.
        /// </summary>
        public object VesselId { get; set; }

        /// <summary>
        /// Gets or sets CharterId.
        /// </summary>
        public object CharterId { get; set; }

        /// <summary>
        /// Gets or sets CharterName.
        /// </summary>
        public object CharterName { get; set; }

        /// <summary>
        /// Gets or sets CreatedDate.
        /// </summary>
        public System.DateTime? CreatedDate { get; set; }

        /// <summary>
        /// Gets or sets DeliveryDate.
        /// </summary>
        public System.DateTime? DeliveryDate { get; set; }

        /// <summary>
        /// Gets or sets ReDeliveryDate.
        /// </summary>
        public System.DateTime? ReDeliveryDate { get; set; }

        /// <summary>
        /// Gets or sets Type.
        /// </summary>
        public object Type { get; set; }

        /// <summary>
        /// Gets or sets VoyageNo.
        /// </summary>
        public object VoyageNo { get; set; }

        /// <summary>
        /// Gets or sets EventId.
        /// </summary>
        public object EventId { get; set; }

        /// <summary>
        /// Gets or sets EventName.
        /// </summary>
        public object EventName { get; set; }

        /// <summary>
        /// Gets or sets FromDate.
        /// </summary>
        public System.DateTime? FromDate { get; set; }

        /// <summary>
        /// Gets or sets IsShorePowerEvent.
        /// </summary>
        public bool IsShorePowerEvent { get; set; }

        /// <summary>
        /// Gets or sets ToDate.
        /// </summary>
        public System.DateTime? ToDate { get; set; }
    }
}
