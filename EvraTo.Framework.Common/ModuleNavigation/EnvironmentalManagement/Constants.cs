namespace EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement
{
    /// <summary>
    /// The view names and parameter keys of the EnvironmentalManagement area; each view name is the name the view is
    /// registered under.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// The key AddCagoWasteDischargeView.
        /// </summary>
        public const string AddCagoWasteDischargeView = "AddCagoWasteDischargeView";

        /// <summary>
        /// The key AddEditAdvNotificationView.
        /// </summary>
        public const string AddEditAdvNotificationView = "AddEditAdvNotificationView";

        /// <summary>
        /// The key AddEditOilyWasteDischargeView.
        /// </summary>
        public const string AddEditOilyWasteDischargeView = "AddEditOilyWasteDischargeView";

        /// <summary>
        /// The key AddEditOzoneDepletingSubstances.
        /// </summary>
        public const string AddEditOzoneDepletingSubstances = "AddEditOzoneDepletingSubstances";

        /// <summary>
        /// The key AddEditSludgeWasteDischargeView.
        /// </summary>
        public const string AddEditSludgeWasteDischargeView = "AddEditSludgeWasteDischargeView";

        /// <summary>
        /// The key AddODSGasSupplyLogView.
        /// </summary>
        public const string AddODSGasSupplyLogView = "AddODSGasSupplyLogView";

        /// <summary>
        /// The key AddSupplyDetailsOdsView.
        /// </summary>
        public const string AddSupplyDetailsOdsView = "AddSupplyDetailsOdsView";

        /// <summary>
        /// The key AdvNotificationView.
        /// </summary>
        public const string AdvNotificationView = "AdvNotificationView";

        /// <summary>
        /// The key BrowsePageStartView.
        /// </summary>
        public const string BrowsePageStartView = "BrowsePageStartView";

        /// <summary>
        /// The key EditOdsGasLandedItemView.
        /// </summary>
        public const string EditOdsGasLandedItemView = "EditOdsGasLandedItemView";

        /// <summary>
        /// The key EnvironmentDocumentNavigationView.
        /// </summary>
        public const string EnvironmentDocumentNavigationView = "EnvironmentDocumentNavigationView";

        /// <summary>
        /// The key LandingPageView.
        /// </summary>
        public const string LandingPageView = "LandingPageView";

        /// <summary>
        /// The key LogbookSetupView.
        /// </summary>
        public const string LogbookSetupView = "LogbookSetupView";

        /// <summary>
        /// The key MapShapeFileView.
        /// </summary>
        public const string MapShapeFileView = "MapShapeFileView";

        /// <summary>
        /// The key ODSGasLandingLogConfirmView.
        /// </summary>
        public const string ODSGasLandingLogConfirmView = "ODSGasLandingLogConfirmView";

        /// <summary>
        /// The key ODSGasLandingLogLinkView.
        /// </summary>
        public const string ODSGasLandingLogLinkView = "ODSGasLandingLogLinkView";

        /// <summary>
        /// The key ODSGasLandingLogView.
        /// </summary>
        public const string ODSGasLandingLogView = "ODSGasLandingLogView";

        /// <summary>
        /// The key ODSRecordAnnexureActionsNavigationView.
        /// </summary>
        public const string ODSRecordAnnexureActionsNavigationView = "ODSRecordAnnexureActionsNavigationView";

        /// <summary>
        /// The key ODSRecordBookActionsNavigationView.
        /// </summary>
        public const string ODSRecordBookActionsNavigationView = "ODSRecordBookActionsNavigationView";

        /// <summary>
        /// The key ORBPartBActionsNavigationView.
        /// </summary>
        public const string ORBPartBActionsNavigationView = "ORBPartBActionsNavigationView";

        /// <summary>
        /// The key SewageRecordBookActionNavigationView.
        /// </summary>
        public const string SewageRecordBookActionNavigationView = "SewageRecordBookActionNavigationView";

        /// <summary>
        /// The key WaterBallastActionsNavigationView.
        /// </summary>
        public const string WaterBallastActionsNavigationView = "WaterBallastActionsNavigationView";

        /// <summary>
        /// The seconds of a time entered to the minute.
        /// </summary>
        public const int ZeroSecond = 0;
    }
}
