using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.HazOcs
{
    /// <summary>
    /// The navigation of the HazOcs area: each method opens the registered view its name stands for.
    /// </summary>
    public class HazOcsNavigation : BaseModuleNavigation, IHazOcsNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public HazOcsNavigation(IModuleService moduleService)
            : base("HazOcs", moduleService)
        {
        }

        /// <inheritdoc />
        public void NavigateAddAccidentReportDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter hazOcsParameter)
        {
            Navigate(nameof(NavigateAddAccidentReportDialog), navigationContext, hazOcsParameter);
        }

        /// <inheritdoc />
        public void NavigateAddHazOccDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter hazOcsParameter)
        {
            Navigate(nameof(NavigateAddHazOccDialog), navigationContext, hazOcsParameter);
        }

        /// <inheritdoc />
        public void NavigateAddIllnessDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text)
        {
            Navigate(nameof(NavigateAddIllnessDialog), navigationContext, value, text);
        }

        /// <inheritdoc />
        public void NavigateAddIncidentReportDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter hazOcsParameter)
        {
            Navigate(nameof(NavigateAddIncidentReportDialog), navigationContext, hazOcsParameter);
        }

        /// <inheritdoc />
        public void NavigateAddNearMissDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter hazOcsParameter)
        {
            Navigate(nameof(NavigateAddNearMissDialog), navigationContext, hazOcsParameter);
        }

        /// <inheritdoc />
        public void NavigateAddSafeActDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter hazOcsParameter)
        {
            Navigate(nameof(NavigateAddSafeActDialog), navigationContext, hazOcsParameter);
        }

        /// <inheritdoc />
        public void NavigateAddSafeConditionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text)
        {
            Navigate(nameof(NavigateAddSafeConditionDialog), navigationContext, value, text);
        }

        /// <inheritdoc />
        public void NavigateAddUnsafeActDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter hazOcsParameter)
        {
            Navigate(nameof(NavigateAddUnsafeActDialog), navigationContext, hazOcsParameter);
        }

        /// <inheritdoc />
        public void NavigateAddUnsafeConditionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter hazOcsParameter)
        {
            Navigate(nameof(NavigateAddUnsafeConditionDialog), navigationContext, hazOcsParameter);
        }

        /// <inheritdoc />
        public void NavigateAnalysis(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter hazOcsParameter)
        {
            Navigate(nameof(NavigateAnalysis), navigationContext, hazOcsParameter);
        }

        /// <inheritdoc />
        public void NavigateCloseAction(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter hazOcsParameter)
        {
            Navigate(nameof(NavigateCloseAction), navigationContext, hazOcsParameter);
        }

        /// <inheritdoc />
        public void NavigateCopyToChildView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter hazOcsParameter)
        {
            Navigate(nameof(NavigateCopyToChildView), navigationContext, hazOcsParameter);
        }

        /// <inheritdoc />
        public void NavigateDetail(EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter hazOcsParameter)
        {
            Navigate(nameof(NavigateDetail), hazOcsParameter);
        }

        /// <inheritdoc />
        public void NavigateLandingPage()
        {
            Navigate(nameof(NavigateLandingPage));
        }

        /// <inheritdoc />
        public void NavigateManagerCommentsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter hazOcsParameter)
        {
            Navigate(nameof(NavigateManagerCommentsView), navigationContext, hazOcsParameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditHazoccActionView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter hazOcsParameter)
        {
            Navigate(nameof(NavigateToAddEditHazoccActionView), navigationContext, hazOcsParameter);
        }

        /// <inheritdoc />
        public void NavigateToNotificationEdit(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter hazOcsParameter)
        {
            Navigate(nameof(NavigateToNotificationEdit), navigationContext, hazOcsParameter);
        }

        /// <inheritdoc />
        public void NavigateToStatementDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter hazOcsParameter)
        {
            Navigate(nameof(NavigateToStatementDetails), navigationContext, hazOcsParameter);
        }

        /// <inheritdoc />
        public void NavigateToWitnessDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter hazOcsParameter)
        {
            Navigate(nameof(NavigateToWitnessDetails), navigationContext, hazOcsParameter);
        }

        /// <inheritdoc />
        public void NavigateVesselStartExisting(EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter hazOcsParameter)
        {
            Navigate(nameof(NavigateVesselStartExisting), hazOcsParameter);
        }

        /// <inheritdoc />
        public void NavigateViewDescriptionAndCommentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter hazOcsParameter)
        {
            Navigate(nameof(NavigateViewDescriptionAndCommentView), navigationContext, hazOcsParameter);
        }

        /// <inheritdoc />
        public void NavigateViewPendingActionsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter hazOcsParameter)
        {
            Navigate(nameof(NavigateViewPendingActionsView), navigationContext, hazOcsParameter);
        }

        /// <inheritdoc />
        public void NavigateViewRelatedEventsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter hazOcsParameter)
        {
            Navigate(nameof(NavigateViewRelatedEventsView), navigationContext, hazOcsParameter);
        }
    }
}
