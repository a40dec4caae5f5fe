namespace EvraTo.Framework.Common.ModuleNavigation.ManagementOfChange
{
    /// <summary>
    /// The values a view of the ManagementOfChange area is opened with.
    /// </summary>
    public class ManagementOfChangeParameter
    {
        /// <summary>
        /// Gets or sets SelectedVessel.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem SelectedVessel { get; set; }

        /// <summary>
        /// Gets or sets IsHideEscalatioSideDetail.
        /// </summary>
        public bool IsHideEscalatioSideDetail { get; set; }

        /// <summary>
        /// Gets or sets IsPostponeWorkOrderViaMoc.
        /// </summary>
        public bool IsPostponeWorkOrderViaMoc { get; set; }

        /// <summary>
        /// Gets or sets IsViewMode.
        /// </summary>
        public bool IsViewMode { get; set; }

        /// <summary>
        /// Gets or sets MedId.
        /// </summary>
        public object MedId { get; set; }

        /// <summary>
        /// Gets or sets ModId.
        /// </summary>
        public object ModId { get; set; }

        /// <summary>
        /// Gets or sets ParentId.
        /// </summary>
        public object ParentId { get; set; }

        /// <summary>
        /// Gets or sets RescheduleViaMocDetail.
        /// </summary>
        public object RescheduleViaMocDetail { get; set; }
    }
}
