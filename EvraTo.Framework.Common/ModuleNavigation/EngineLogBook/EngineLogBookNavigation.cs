using System;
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
            NavigateToView("EngineLogBook", "AcquireDataView", navigationContext);
        }

        /// <inheritdoc />
        public void EngineLogBookNavigateEngineCondition(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback)
        {
            NavigateToView("EngineLogBook", "EngineLogBookEngineConditionView", navigationContext, new Dictionary<string, object> { { "SelectedTimeSlot", value }, { "OnSaveComplete", callback } });
        }

        /// <inheritdoc />
        public void EngineLogBookNavigateManageParameters(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Delegate callback)
        {
            NavigateToView("EngineLogBook", "ELBManageParametersView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "OnManageParameterClose", callback } });
        }

        /// <inheritdoc />
        public void NavigateAddIncinerator(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("EngineLogBook", "AddIncineratorDailogView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateAddOilyWaterSeparator(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("EngineLogBook", "AddOilyWaterSeparatorDialogView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateInitiateLogbook(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Delegate callback)
        {
            NavigateToView("EngineLogBook", "InitiateLogbookView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "OnSave", callback as Action ?? (() => callback?.DynamicInvoke()) } });
        }

        /// <inheritdoc />
        public void NavigatePropulsionTypeDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("EngineLogBook", "PropulsionTypeDialogView", navigationContext, text);
        }

        /// <inheritdoc />
        public void NavigateSetupEngineLogBook(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("EngineLogBook", "SetupEngineLogBookStartView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToAddEditTestDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("EngineLogBook", "AddEditTestView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToDownloadEngineLogBookReports(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("EngineLogBook", "DownloadEngineLogBookReportsView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToMapDrillAndCampaignDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("EngineLogBook", "MapELBDrillCampaignDetailView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToMapEnvironmentSludgeBilgeEventDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("EngineLogBook", "MapEnvironmentSludgeBilgeEventView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToNotedConditionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("EngineLogBook", "NotedConditionView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToReportedTestDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("EngineLogBook", "ELBReportedTestDetailView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToUpdateCommentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("EngineLogBook", "UpdateCommentView", navigationContext, items);
        }
    }
}
