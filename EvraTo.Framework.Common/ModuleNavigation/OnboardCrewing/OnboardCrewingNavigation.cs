/*
 * Routes each call to a view of the "OnboardCrewing" module through the inherited NavigateToView.
 * Each call passes the module name, a view name literal and then the caller's arguments in the
 * order received. Most methods pass the navigation context first. CrewDetailsNavigation and
 * NavigateToOnboardCrewPersonalDetailView take no context and pass only the parameter object.
 * Values arrive as an OnboardCrewingStartParameter, a dictionary, a bare object or loose strings,
 * and this class checks none of them.
 */
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.OnboardCrewing
{
    /// <summary>
    /// The navigation of the OnboardCrewing area: each method opens the registered view its name stands for.
    /// </summary>
    public class OnboardCrewingNavigation : BaseModuleNavigation, IOnboardCrewingNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public OnboardCrewingNavigation(IModuleService moduleService)
            : base("OnboardCrewing", moduleService)
        {
        }

        /// <inheritdoc />
        public void AttachmentsNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string obaId, object value)
        {
            // The three values go as separate arguments after the context, in the order vesselId,
            // obaId, value, not wrapped in a parameter object. Reordering them here changes which
            // value lands in each position of the call.
            NavigateToView("OnboardCrewing", "AttachmentsNavigationView", navigationContext, vesselId, obaId, value);
        }

        /// <inheritdoc />
        public void CrewChangeNavigation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.OnboardCrewing.OnboardCrewingStartParameter parameter)
        {
            // The view name adds a View suffix to the method name, giving
            // "CrewChangeNavigationView".
            NavigateToView("OnboardCrewing", "CrewChangeNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void CrewDetailsNavigation(EvraTo.Framework.Common.ModuleNavigation.OnboardCrewing.OnboardCrewingStartParameter parameter)
        {
            // No navigation context is given here, so this uses the NavigateToView form that takes
            // only the module name, the view name and the parameter.
            NavigateToView("OnboardCrewing", "CrewDetailsNavigationView", parameter);
        }

        /// <inheritdoc />
        public void EditCrewNavigation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.OnboardCrewing.OnboardCrewingStartParameter parameter)
        {
            NavigateToView("OnboardCrewing", "EditCrewNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void ManageCrewDocumentNavigation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.OnboardCrewing.OnboardCrewingStartParameter parameter)
        {
            NavigateToView("OnboardCrewing", "ManageCrewDocumentNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCrewAppraisalListing(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.OnboardCrewing.OnboardCrewingStartParameter parameter)
        {
            // The view name drops the Navigate prefix and adds View, giving
            // "CrewAppraisalListingView".
            NavigateToView("OnboardCrewing", "CrewAppraisalListingView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateObjectiveHistoryView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string cojId, string objectiveDescription, string vesselId)
        {
            // The three strings are forwarded loose, in the order cojId, objectiveDescription,
            // vesselId, rather than in an OnboardCrewingStartParameter.
            NavigateToView("OnboardCrewing", "ObjectiveHistoryView", navigationContext, cojId, objectiveDescription, vesselId);
        }

        /// <inheritdoc />
        public void NavigateOnboardAlertCrewChangeView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.OnboardCrewing.OnboardCrewingStartParameter parameter)
        {
            NavigateToView("OnboardCrewing", "OnboardAlertCrewChangeView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddObjective(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, string text)
        {
            // The view name drops the NavigateTo prefix. value, value2 and text are forwarded in
            // the order received.
            NavigateToView("OnboardCrewing", "AddObjectiveView", navigationContext, value, value2, text);
        }

        /// <inheritdoc />
        public void NavigateToAddTrainingView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, EvraTo.Framework.Common.ModuleNavigation.OnboardCrewing.OnboardCrewingStartParameter Parameter)
        {
            // The untyped value goes before the OnboardCrewingStartParameter, the same order as in
            // the signature.
            NavigateToView("OnboardCrewing", "AddTrainingView", navigationContext, value, Parameter);
        }

        /// <inheritdoc />
        public void NavigateToCrewManagement(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // The parameter is typed only as object, so any value, null included, reaches the call
            // unchanged.
            NavigateToView("OnboardCrewing", "CrewManagementView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToOnboardCrewPersonalDetailView(EvraTo.Framework.Common.ModuleNavigation.OnboardCrewing.OnboardCrewingStartParameter parameter)
        {
            // Like CrewDetailsNavigation, this call passes no navigation context.
            NavigateToView("OnboardCrewing", "OnboardCrewPersonalDetailView", parameter);
        }

        /// <inheritdoc />
        public void NavigateVesselCashAccountView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // This view takes a dictionary instead of the OnboardCrewingStartParameter that most
            // methods here use.
            NavigateToView("OnboardCrewing", "VesselCashAccountView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateViewTeamResponsibilityDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.OnboardCrewing.OnboardCrewingStartParameter parameter)
        {
            // The method name ends in Dialog, and the view name appends View to it, giving
            // "ViewTeamResponsibilityDialogView".
            NavigateToView("OnboardCrewing", "ViewTeamResponsibilityDialogView", navigationContext, parameter);
        }
    }
}
