/*
 * Turns each EngineLogBook request into a call of the inherited NavigateToView with the area name
 * "EngineLogBook" and a fixed view key. What goes along as the parameter depends on the method. It
 * can be nothing, a single value passed through, the caller's own dictionary, or a dictionary
 * built here from named arguments. When the dictionary is built here, its string keys are the only
 * link between the caller's arguments and the opened view, so a view reading them must use the
 * same spelling. The view keys are separate literals and do not always follow the method names.
 */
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
            // No parameter is sent, and the key "AcquireDataView" drops the whole
            // "EngineLogBookNavigate" prefix.
            NavigateToView("EngineLogBook", "AcquireDataView", navigationContext);
        }

        /// <inheritdoc />
        public void EngineLogBookNavigateEngineCondition(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedTimeSlot, System.Delegate callback)
        {
            // Builds a two-entry dictionary and stores the callback under "OnSaveComplete" as
            // given, so it may be null or a delegate of any signature.
            NavigateToView("EngineLogBook", "EngineLogBookEngineConditionView", navigationContext, new Dictionary<string, object> { { "SelectedTimeSlot", selectedTimeSlot }, { "OnSaveComplete", callback } });
        }

        /// <inheritdoc />
        public void EngineLogBookNavigateManageParameters(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, System.Delegate callback)
        {
            // Has the same shape as the engine condition call, with the keys "VesselId" and
            // "OnManageParameterClose". A null vesselId or callback is stored as null.
            NavigateToView("EngineLogBook", "ELBManageParametersView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "OnManageParameterClose", callback } });
        }

        /// <inheritdoc />
        public void NavigateAddIncinerator(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // Only the context is passed, and this key is a literal that is not built from the
            // method name.
            NavigateToView("EngineLogBook", "AddIncineratorDailogView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateAddOilyWaterSeparator(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // Only the context is passed, and the key is the method name's rest plus "DialogView".
            NavigateToView("EngineLogBook", "AddOilyWaterSeparatorDialogView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateInitiateLogbook(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, System.Delegate callback)
        {
            // "OnSave" is never null here. An Action is stored as it is, and anything else, null
            // included, is wrapped in a lambda. For a null callback the lambda does nothing. For a
            // delegate that needs arguments, DynamicInvoke is called with none and throws when the
            // lambda runs.
            NavigateToView("EngineLogBook", "InitiateLogbookView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "OnSave", callback as Action ?? (() => callback?.DynamicInvoke()) } });
        }

        /// <inheritdoc />
        public void NavigatePropulsionTypeDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId)
        {
            // The vesselId string itself is the parameter, not wrapped in a dictionary.
            NavigateToView("EngineLogBook", "PropulsionTypeDialogView", navigationContext, vesselId);
        }

        /// <inheritdoc />
        public void NavigateSetupEngineLogBook(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The caller's dictionary is handed on as the same instance, and the caller chooses
            // its keys.
            NavigateToView("EngineLogBook", "SetupEngineLogBookStartView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditTestDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the caller's dictionary through unchanged to "AddEditTestView".
            NavigateToView("EngineLogBook", "AddEditTestView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToDownloadEngineLogBookReports(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselId)
        {
            // Here vesselId is typed object, unlike the string in the propulsion type call, and it
            // is forwarded as it is.
            NavigateToView("EngineLogBook", "DownloadEngineLogBookReportsView", navigationContext, vesselId);
        }

        /// <inheritdoc />
        public void NavigateToMapDrillAndCampaignDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The key "MapELBDrillCampaignDetailView" differs from the method name, and the
            // dictionary is passed through.
            NavigateToView("EngineLogBook", "MapELBDrillCampaignDetailView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMapEnvironmentSludgeBilgeEventDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the caller's dictionary through unchanged.
            NavigateToView("EngineLogBook", "MapEnvironmentSludgeBilgeEventView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToNotedConditionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object defaultRemarks)
        {
            // The defaultRemarks value is forwarded as the whole parameter.
            NavigateToView("EngineLogBook", "NotedConditionView", navigationContext, defaultRemarks);
        }

        /// <inheritdoc />
        public void NavigateToReportedTestDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The key "ELBReportedTestDetailView" is not derived from the method name, and the
            // dictionary is passed through.
            NavigateToView("EngineLogBook", "ELBReportedTestDetailView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToUpdateCommentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the caller's dictionary through unchanged to "UpdateCommentView".
            NavigateToView("EngineLogBook", "UpdateCommentView", navigationContext, parameter);
        }
    }
}
