/*
 * Maps each call of the VoyageReporting navigation interface onto the NavigateToView method
 * inherited from BaseModuleNavigation. Each call passes an area name, a view name, usually the
 * caller's navigation context, and the caller's arguments. The constructor hands the base the area
 * name "VoyageReporting" and the module service. The class declares no fields, so it adds no
 * shared state and needs no order of calls. Most methods fix the view name in a string literal,
 * four take it from the caller, and one addresses its view under "Common" rather than
 * "VoyageReporting".
 */
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.VoyageReporting
{
    /// <summary>
    /// The navigation of the VoyageReporting area: each method opens the registered view its name stands for.
    /// </summary>
    public class VoyageReportingNavigation : BaseModuleNavigation, IVoyageReportingNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public VoyageReportingNavigation(IModuleService moduleService)
            : base("VoyageReporting", moduleService)
        {
        }

        /// <inheritdoc />
        public void CreatePortCall(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            // The view opened is "CreatePortCallView" even though the method name has no Navigate
            // prefix, so a search by view name, not method name, finds this call.
            NavigateToView("VoyageReporting", "CreatePortCallView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAttachmentsPopupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageAttachmentParameter parameter)
        {
            // The only method here taking a VoyageAttachmentParameter rather than a
            // VoyageListParameter, so the attachments view receives a different parameter type
            // from its neighbours.
            NavigateToView("VoyageReporting", "AttachmentsPopupView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateEditProjectOrderView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesId, object value, object posCharterHistories, System.DateTime? startDate, object value3 = default)
        {
            // The five values after the context are forwarded by position, so their order here is
            // the order the view receives them in. value3 is passed even when the caller leaves it
            // out, so the view then gets null in that slot.
            NavigateToView("VoyageReporting", "EditProjectOrderView", navigationContext, vesId, value, posCharterHistories, startDate, value3);
        }

        /// <inheritdoc />
        public void NavigateStart(EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            // Unlike most methods here, no navigation context is passed, so this uses the
            // NavigateToView form that takes only area, view and parameter.
            NavigateToView("VoyageReporting", "StartView", parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditCorrectionView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            // The view name is hard-coded. Renaming the registered view means changing this
            // string, since the method name does not select the view.
            NavigateToView("VoyageReporting", "AddEditCorrectionView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditLaunchDetailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            // Passes the caller's VoyageListParameter straight through. This method adds nothing
            // to it and does not check it for null.
            NavigateToView("VoyageReporting", "AddEditLaunchDetailView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditPortCallEvents(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            // The method name ends in "Events" but the view string adds "View". The two must be
            // kept apart when renaming either.
            NavigateToView("VoyageReporting", "AddEditPortCallEventsView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditReturnDetailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            // Same pattern as the launch detail call above, differing only in the view name
            // string.
            NavigateToView("VoyageReporting", "AddEditReturnDetailView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditSeaPassageNoonReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            // Forwards the parameter as given, so the noon report view gets the same
            // VoyageListParameter object the caller built.
            NavigateToView("VoyageReporting", "AddEditSeaPassageNoonReportView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditVoyageCruise(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            // The literal "AddEditVoyageCruiseView" is the only link between this method and its
            // view.
            NavigateToView("VoyageReporting", "AddEditVoyageCruiseView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAdvancePortPlanning(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            // Opens the port planning view with the caller's context and parameter, nothing else
            // added.
            NavigateToView("VoyageReporting", "AdvancePortPlanningView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAwaitingActivitySignOffStartView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            // The view name keeps the method's wording after "NavigateTo", so both can be found by
            // the same search.
            NavigateToView("VoyageReporting", "AwaitingActivitySignOffStartView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCharterAdvancedLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The only call here that uses "Common" as its area, so the lookup view is addressed
            // outside VoyageReporting. It also takes a string-keyed dictionary rather than a
            // VoyageListParameter.
            NavigateToView("Common", "CharterAdvancedLookupView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToClarificationDetailsRemarkDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            // Compare the sign-off variant further down: the two differ only by the "SignOff"
            // prefix in the view string.
            NavigateToView("VoyageReporting", "ClarificationDetailsRemarkDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToDataCorrectionReasonHistoryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object dataCorrectionRequest)
        {
            // The data correction request is passed as a plain object, so its type is checked only
            // by whatever reads it on the view side.
            NavigateToView("VoyageReporting", "DataCorrectionReasonHistoryDialogView", navigationContext, dataCorrectionRequest);
        }

        /// <inheritdoc />
        public void NavigateToDigitalVerificationReportDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string viewName, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            // The view name comes from the caller, so this opens whichever VoyageReporting view is
            // named. With viewName "X", the call made is NavigateToView("VoyageReporting", "X",
            // context, parameter).
            NavigateToView("VoyageReporting", viewName, navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToDigitalVerificationViewCertificateDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            // A fixed view name, unlike the two verification dialogs around it that take viewName
            // from the caller.
            NavigateToView("VoyageReporting", "DigitalVerificationViewCertificateDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToEospFuelConsumptionVerificationDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string viewName, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            // Its body matches the digital verification and port fuel methods. Only the interface
            // member differs, and the caller chooses the view.
            NavigateToView("VoyageReporting", viewName, navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToEventReasonView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            // Forwards the context and parameter to the event reason view unchanged.
            NavigateToView("VoyageReporting", "EventReasonView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLinkSurveyAndServicesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            // Opens the link dialog with the same parameter type as most methods here.
            NavigateToView("VoyageReporting", "LinkSurveyAndServicesDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToPortEventView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string eventViewName, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            // The event view is picked by the caller through eventViewName, so one method serves
            // any port event view registered in the area.
            NavigateToView("VoyageReporting", eventViewName, navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToPortFuelConsumptionVerificationDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string viewName, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            // Like the EOSP variant, the caller's viewName decides the view, so two callers can
            // reach different dialogs through this one method.
            NavigateToView("VoyageReporting", viewName, navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToSignOffClarificationDetailsRemarkDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            // Differs from ClarificationDetailsRemarkDialogView only by the "SignOff" prefix.
            // Mixing up the two strings opens the other dialog without any error in this class.
            NavigateToView("VoyageReporting", "SignOffClarificationDetailsRemarkDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToVerificationCertificateTotalConsumptionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            // Forwards the context and parameter to the total consumption dialog as given.
            NavigateToView("VoyageReporting", "VerificationCertificateTotalConsumptionDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToVoyageReportingLandingPage(System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // No navigation context is passed here, as in NavigateStart. The dictionary goes
            // through as the sole parameter.
            NavigateToView("VoyageReporting", "VoyageReportingLandingPageView", parameter);
        }

        /// <inheritdoc />
        public void OpenAddEditCharterCruiseView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesId, string chtId, string parentId, bool flag)
        {
            // The four values go through by position: vesId, chtId, parentId, flag. Swapping the
            // string arguments at a call site still compiles, since three of them are strings.
            NavigateToView("VoyageReporting", "AddEditCharterCruiseView", navigationContext, vesId, chtId, parentId, flag);
        }

        /// <inheritdoc />
        public void OpenCharterCruiseList(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            // The list view gets the same VoyageListParameter type as the add and edit views.
            NavigateToView("VoyageReporting", "CharterCruiseListView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void OpenDialoguespeedorder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Both speed order dialogs take a dictionary. This one opens "DialoguespeedorderView",
            // keeping the lowercase spelling of its registered name.
            NavigateToView("VoyageReporting", "DialoguespeedorderView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void OpenViewSpeedOrderDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The second speed order dialog, separated from the one above only by the view string
            // "SpeedOrderDialogView".
            NavigateToView("VoyageReporting", "SpeedOrderDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void OpenVoyageActivityDetailsDialogue(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            // The last view of the area, opened with the caller's context and parameter.
            NavigateToView("VoyageReporting", "VoyageActivityDetailsDialogueView", navigationContext, parameter);
        }
    }
}
