namespace EvraTo.Framework.PlannedMaintenance
{
    /// <summary>
    /// Paths of the views' markup within the module, as the views' metadata attributes give them.
    /// </summary>
    public static class ViewLiterals
    {
        public const string ApproveLubeOilMonthlyReportView = "View/Start/LubeOilConsumption/ApproveLubeOilMonthlyReportView.xaml";
        public const string ConsumptionApprovalConfirmationDialogView = "View/Start/LubeOilConsumption/ConsumptionApprovalConfirmationDialogView.xaml";
        public const string LubeOilConsumptionDashboardFilterView = "View/Start/LubeOilConsumption/LubeOilConsumptionDashboardFilterView.xaml";
        public const string LubeOilConsumptionDashboardView = "View/Start/LubeOilConsumption/LubeOilConsumptionDashboardView.xaml";
        public const string LubeOilConsumptionLogTabView = "View/Start/LubeOilConsumption/LubeOilConsumptionLogTabView.xaml";
    }
}
