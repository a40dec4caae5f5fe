namespace EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance
{
    /// <summary>
    /// The values a view of the PlannedMaintenance area is opened with.
    /// </summary>
    public class LubeOilNavigationParameter
    {
        /// <summary>
        /// Gets or sets VesselId.
        /// </summary>
        public string VesselId { get; set; }

        /// <summary>
        /// Gets or sets OnSave.
        /// </summary>
        public System.Action<bool> OnSave { get; set; }

        /// <summary>
        /// Gets or sets LosId.
        /// </summary>
        public string LosId { get; set; }

        /// <summary>
        /// Gets or sets MonthlySummaryData.
        /// </summary>
        public object MonthlySummaryData { get; set; }

        /// <summary>
        /// Gets or sets LorId.
        /// </summary>
        public string LorId { get; set; }

        /// <summary>
        /// Gets or sets OnSupplySave.
        /// </summary>
        public System.Action<bool> OnSupplySave { get; set; }

        /// <summary>
        /// Gets or sets SupplyEntity.
        /// </summary>
        public object SupplyEntity { get; set; }

        /// <summary>
        /// Gets or sets IsApprovalBeforeMonthEnd.
        /// </summary>
        public bool? IsApprovalBeforeMonthEnd { get; set; }

        /// <summary>
        /// Gets or sets UpdateValueOnSave.
        /// </summary>
        public System.Action<int?> UpdateValueOnSave { get; set; }

        /// <summary>
        /// Gets or sets GrdId.
        /// </summary>
        public string GrdId { get; set; }

        /// <summary>
        /// Gets or sets NavigatedFromDashboard.
        /// </summary>
        public bool NavigatedFromDashboard { get; set; }

        /// <summary>
        /// Gets or sets OpenOpeningStock.
        /// </summary>
        public System.Action<System.DateTime> OpenOpeningStock { get; set; }

        /// <summary>
        /// Gets or sets ReadingDate.
        /// </summary>
        public System.DateTime ReadingDate { get; set; }

        /// <summary>
        /// Gets or sets SelectedUserMenuItem.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem SelectedUserMenuItem { get; set; }

        /// <summary>
        /// Gets or sets UnlinkOrderLines.
        /// </summary>
        public bool UnlinkOrderLines { get; set; }

        /// <summary>
        /// Gets or sets UpdateLordIdOnSave.
        /// </summary>
        public System.Action<string> UpdateLordIdOnSave { get; set; }

        /// <summary>
        /// Gets or sets ViewOrderLines.
        /// </summary>
        public bool ViewOrderLines { get; set; }

        /// <summary>
        /// Gets or sets IsOpeningStock.
        /// </summary>
        public bool IsOpeningStock { get; set; }
    }
}
