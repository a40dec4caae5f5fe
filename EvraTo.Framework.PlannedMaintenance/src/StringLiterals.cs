namespace EvraTo.Framework.PlannedMaintenance
{
    /// <summary>
    /// Names and labels the planned maintenance views give in their metadata attributes.
    /// </summary>
    public static class StringLiterals
    {
        /// <summary>
        /// The names the views are registered under.
        /// </summary>
        public static class View
        {
            public const string ApproveLubeOilMonthlyReportView = "ApproveLubeOilMonthlyReportView";
            public const string ConsumptionApprovalConfirmationDialogView = "ConsumptionApprovalConfirmationDialogView";
            public const string LubeOilConsumptionDashboardFilterView = "LubeOilConsumptionDashboardFilterView";
            public const string LubeOilConsumptionDashboardView = "LubeOilConsumptionDashboardView";
            public const string LubeOilConsumptionLogTabView = "LubeOilConsumptionLogTabView";
        }

        /// <summary>
        /// Header labels; the views name no help page, so the help path is empty.
        /// </summary>
        public static class Header
        {
            public const string Label = "Planned Maintenance";
            public const string Maintenance = "Maintenance";
            public const string HelpPath = "";
        }

        /// <summary>
        /// Names shared by several views.
        /// </summary>
        public static class Common
        {
            public const string General = "General";
        }
    }
}
