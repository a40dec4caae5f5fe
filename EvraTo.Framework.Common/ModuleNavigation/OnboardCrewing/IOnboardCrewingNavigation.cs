namespace EvraTo.Framework.Common.ModuleNavigation.OnboardCrewing
{
    /// <summary>
    /// Opens the views of the OnboardCrewing area.
    /// </summary>
    public interface IOnboardCrewingNavigation
    {
        /// <summary>
        /// Opens the view AttachmentsNavigationView stands for.
        /// </summary>
        void AttachmentsNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string obaId, object value);

        /// <summary>
        /// Opens the view CrewChangeNavigation stands for.
        /// </summary>
        void CrewChangeNavigation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.OnboardCrewing.OnboardCrewingStartParameter parameter);

        /// <summary>
        /// Opens the view CrewDetailsNavigation stands for.
        /// </summary>
        void CrewDetailsNavigation(EvraTo.Framework.Common.ModuleNavigation.OnboardCrewing.OnboardCrewingStartParameter parameter);

        /// <summary>
        /// Opens the view EditCrewNavigation stands for.
        /// </summary>
        void EditCrewNavigation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.OnboardCrewing.OnboardCrewingStartParameter parameter);

        /// <summary>
        /// Opens the view ManageCrewDocumentNavigation stands for.
        /// </summary>
        void ManageCrewDocumentNavigation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.OnboardCrewing.OnboardCrewingStartParameter parameter);

        /// <summary>
        /// Opens the view NavigateCrewAppraisalListing stands for.
        /// </summary>
        void NavigateCrewAppraisalListing(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.OnboardCrewing.OnboardCrewingStartParameter parameter);

        /// <summary>
        /// Opens the view NavigateObjectiveHistoryView stands for.
        /// </summary>
        void NavigateObjectiveHistoryView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string cojId, string objectiveDescription, string vesselId);

        /// <summary>
        /// Opens the view NavigateOnboardAlertCrewChangeView stands for.
        /// </summary>
        void NavigateOnboardAlertCrewChangeView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.OnboardCrewing.OnboardCrewingStartParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddObjective stands for.
        /// </summary>
        void NavigateToAddObjective(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, string text);

        /// <summary>
        /// Opens the view NavigateToAddTrainingView stands for.
        /// </summary>
        void NavigateToAddTrainingView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, EvraTo.Framework.Common.ModuleNavigation.OnboardCrewing.OnboardCrewingStartParameter Parameter);

        /// <summary>
        /// Opens the view NavigateToCrewManagement stands for.
        /// </summary>
        void NavigateToCrewManagement(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateToOnboardCrewPersonalDetailView stands for.
        /// </summary>
        void NavigateToOnboardCrewPersonalDetailView(EvraTo.Framework.Common.ModuleNavigation.OnboardCrewing.OnboardCrewingStartParameter parameter);

        /// <summary>
        /// Opens the view NavigateVesselCashAccountView stands for.
        /// </summary>
        void NavigateVesselCashAccountView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateViewTeamResponsibilityDialog stands for.
        /// </summary>
        void NavigateViewTeamResponsibilityDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.OnboardCrewing.OnboardCrewingStartParameter parameter);
    }
}
