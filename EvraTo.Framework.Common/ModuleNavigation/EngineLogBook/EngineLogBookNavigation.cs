using System.Collections.Generic;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.EngineLogBook
{
    /// <summary>
    /// The navigation of the EngineLogBook area: each method opens the registered view its name stands for.
    /// </summary>
    public class EngineLogBookNavigation : BaseModuleNavigation, IEngineLogBookNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public EngineLogBookNavigation(IModuleService moduleService)
            : base("EngineLogBook", moduleService)
        {
        }

        /// <inheritdoc />
        public void EngineLogBookNavigateAcquireData(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(EngineLogBookNavigateAcquireData), navigationContext);
        }

        /// <inheritdoc />
        public void EngineLogBookNavigateEngineCondition(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback)
        {
            Navigate(nameof(EngineLogBookNavigateEngineCondition), navigationContext, new Dictionary<string, object> { { "SelectedTimeSlot", value }, { "OnSaveComplete", callback } });
        }

        /// <inheritdoc />
        public void EngineLogBookNavigateManageParameters(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Delegate callback)
        {
            Navigate(nameof(EngineLogBookNavigateManageParameters), navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "OnManageParameterClose", callback } });
        }

        /// <inheritdoc />
        public void NavigateAddIncinerator(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateAddIncinerator), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateAddOilyWaterSeparator(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateAddOilyWaterSeparator), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateInitiateLogbook(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Delegate callback)
        {
            Navigate(nameof(NavigateInitiateLogbook), navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "OnSave", callback } });
        }

        /// <inheritdoc />
        public void NavigatePropulsionTypeDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate(nameof(NavigatePropulsionTypeDialog), navigationContext, text);
        }

        /// <inheritdoc />
        public void NavigateSetupEngineLogBook(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateSetupEngineLogBook), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToAddEditTestDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToAddEditTestDialog), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToDownloadEngineLogBookReports(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToDownloadEngineLogBookReports), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToMapDrillAndCampaignDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToMapDrillAndCampaignDialog), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToMapEnvironmentSludgeBilgeEventDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToMapEnvironmentSludgeBilgeEventDialog), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToNotedConditionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToNotedConditionDialog), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToReportedTestDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToReportedTestDialog), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToUpdateCommentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToUpdateCommentView), navigationContext, items);
        }
    }
}
