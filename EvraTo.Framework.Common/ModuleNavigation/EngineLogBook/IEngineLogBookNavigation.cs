namespace EvraTo.Framework.Common.ModuleNavigation.EngineLogBook
{
    /// <summary>
    /// Opens the views of the EngineLogBook area.
    /// </summary>
    public interface IEngineLogBookNavigation
    {
        /// <summary>
        /// Opens the view EngineLogBookNavigateAcquireData stands for.
        /// </summary>
        void EngineLogBookNavigateAcquireData(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view EngineLogBookNavigateEngineCondition stands for.
        /// </summary>
        void EngineLogBookNavigateEngineCondition(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedTimeSlot, System.Delegate callback);

        /// <summary>
        /// Opens the view EngineLogBookNavigateManageParameters stands for.
        /// </summary>
        void EngineLogBookNavigateManageParameters(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateAddIncinerator stands for.
        /// </summary>
        void NavigateAddIncinerator(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateAddOilyWaterSeparator stands for.
        /// </summary>
        void NavigateAddOilyWaterSeparator(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateInitiateLogbook stands for.
        /// </summary>
        void NavigateInitiateLogbook(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigatePropulsionTypeDialog stands for.
        /// </summary>
        void NavigatePropulsionTypeDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId);

        /// <summary>
        /// Opens the view NavigateSetupEngineLogBook stands for.
        /// </summary>
        void NavigateSetupEngineLogBook(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditTestDialog stands for.
        /// </summary>
        void NavigateToAddEditTestDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToDownloadEngineLogBookReports stands for.
        /// </summary>
        void NavigateToDownloadEngineLogBookReports(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselId);

        /// <summary>
        /// Opens the view NavigateToMapDrillAndCampaignDialog stands for.
        /// </summary>
        void NavigateToMapDrillAndCampaignDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToMapEnvironmentSludgeBilgeEventDialog stands for.
        /// </summary>
        void NavigateToMapEnvironmentSludgeBilgeEventDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToNotedConditionDialog stands for.
        /// </summary>
        void NavigateToNotedConditionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object defaultRemarks);

        /// <summary>
        /// Opens the view NavigateToReportedTestDialog stands for.
        /// </summary>
        void NavigateToReportedTestDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToUpdateCommentView stands for.
        /// </summary>
        void NavigateToUpdateCommentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);
    }
}
