namespace EvraTo.Framework.Common.ModuleNavigation.HazOcs
{
    /// <summary>
    /// Opens the views of the HazOcs area.
    /// </summary>
    public interface IHazOcsNavigation
    {
        /// <summary>
        /// Gets the name the area's module is registered under.
        /// </summary>
        string ModuleName { get; }

        /// <summary>
        /// Gets the registered name of the area's detail view.
        /// </summary>
        string StartDetailView { get; }

        /// <summary>
        /// Opens the view CreateReport stands for.
        /// </summary>
        void CreateReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId);

        /// <summary>
        /// Opens the view NavigateAddAccidentReportDialog stands for.
        /// </summary>
        void NavigateAddAccidentReportDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter);

        /// <summary>
        /// Opens the view NavigateAddHazOccDialog stands for.
        /// </summary>
        void NavigateAddHazOccDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter);

        /// <summary>
        /// Opens the view NavigateAddIllnessDialog stands for.
        /// </summary>
        void NavigateAddIllnessDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parentId, string vesselId);

        /// <summary>
        /// Opens the view NavigateAddIncidentReportDialog stands for.
        /// </summary>
        void NavigateAddIncidentReportDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter);

        /// <summary>
        /// Opens the view NavigateAddNearMissDialog stands for.
        /// </summary>
        void NavigateAddNearMissDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter);

        /// <summary>
        /// Opens the view NavigateAddSafeActDialog stands for.
        /// </summary>
        void NavigateAddSafeActDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter);

        /// <summary>
        /// Opens the view NavigateAddSafeConditionDialog stands for.
        /// </summary>
        void NavigateAddSafeConditionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parentId, string vesselId);

        /// <summary>
        /// Opens the view NavigateAddUnsafeActDialog stands for.
        /// </summary>
        void NavigateAddUnsafeActDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter);

        /// <summary>
        /// Opens the view NavigateAddUnsafeConditionDialog stands for.
        /// </summary>
        void NavigateAddUnsafeConditionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter);

        /// <summary>
        /// Opens the view NavigateAnalysis stands for.
        /// </summary>
        void NavigateAnalysis(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter);

        /// <summary>
        /// Opens the view NavigateCloseAction stands for.
        /// </summary>
        void NavigateCloseAction(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter);

        /// <summary>
        /// Opens the view NavigateCopyToChildView stands for.
        /// </summary>
        void NavigateCopyToChildView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter);

        /// <summary>
        /// Opens the view NavigateDetail stands for.
        /// </summary>
        void NavigateDetail(EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter);

        /// <summary>
        /// Opens the view NavigateLandingPage stands for.
        /// </summary>
        void NavigateLandingPage();

        /// <summary>
        /// Opens the view NavigateManagerCommentsView stands for.
        /// </summary>
        void NavigateManagerCommentsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter);

        /// <summary>
        /// Opens the view NavigateReopenReport stands for.
        /// </summary>
        void NavigateReopenReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditHazoccActionView stands for.
        /// </summary>
        void NavigateToAddEditHazoccActionView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter);

        /// <summary>
        /// Opens the view NavigateToCloseReport stands for.
        /// </summary>
        void NavigateToCloseReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter);

        /// <summary>
        /// Opens the view NavigateToNotificationEdit stands for.
        /// </summary>
        void NavigateToNotificationEdit(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter);

        /// <summary>
        /// Opens the view NavigateToShowReopenComment stands for.
        /// </summary>
        void NavigateToShowReopenComment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateToStatementDetails stands for.
        /// </summary>
        void NavigateToStatementDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter);

        /// <summary>
        /// Opens the view NavigateToWitnessDetails stands for.
        /// </summary>
        void NavigateToWitnessDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter);

        /// <summary>
        /// Opens the view NavigateVesselStartExisting stands for.
        /// </summary>
        void NavigateVesselStartExisting(EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter);

        /// <summary>
        /// Opens the view NavigateViewDescriptionAndCommentView stands for.
        /// </summary>
        void NavigateViewDescriptionAndCommentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter);

        /// <summary>
        /// Opens the view NavigateViewPendingActionsView stands for.
        /// </summary>
        void NavigateViewPendingActionsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter);

        /// <summary>
        /// Opens the view NavigateViewRelatedEventsView stands for.
        /// </summary>
        void NavigateViewRelatedEventsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter);
    }
}
