using System.Collections.Generic;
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
        public string ModuleName
        {
            get { return "HazOcs"; }
        }

        /// <inheritdoc />
        public string StartDetailView
        {
            get { return "StartDetailView"; }
        }

        /// <inheritdoc />
        public void CreateReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate(nameof(CreateReport), navigationContext, new Dictionary<string, object> { { "VesselId", text } });
        }

        /// <inheritdoc />
        public void NavigateAddAccidentReportDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter)
        {
            Navigate(nameof(NavigateAddAccidentReportDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddHazOccDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter)
        {
            Navigate(nameof(NavigateAddHazOccDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddIllnessDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text)
        {
            Navigate(nameof(NavigateAddIllnessDialog), navigationContext, value, text);
        }

        /// <inheritdoc />
        public void NavigateAddIncidentReportDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter)
        {
            Navigate(nameof(NavigateAddIncidentReportDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddNearMissDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter)
        {
            Navigate(nameof(NavigateAddNearMissDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddSafeActDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter)
        {
            Navigate(nameof(NavigateAddSafeActDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddSafeConditionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text)
        {
            Navigate(nameof(NavigateAddSafeConditionDialog), navigationContext, value, text);
        }

        /// <inheritdoc />
        public void NavigateAddUnsafeActDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter)
        {
            Navigate(nameof(NavigateAddUnsafeActDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddUnsafeConditionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter)
        {
            Navigate(nameof(NavigateAddUnsafeConditionDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAnalysis(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter)
        {
            Navigate(nameof(NavigateAnalysis), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCloseAction(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter)
        {
            Navigate(nameof(NavigateCloseAction), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCopyToChildView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter)
        {
            Navigate(nameof(NavigateCopyToChildView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateDetail(EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter)
        {
            Navigate(nameof(NavigateDetail), parameter);
        }

        /// <inheritdoc />
        public void NavigateLandingPage()
        {
            Navigate("HazOccLandingPageView");
        }

        /// <inheritdoc />
        public void NavigateManagerCommentsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter)
        {
            Navigate(nameof(NavigateManagerCommentsView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateReopenReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter)
        {
            Navigate(nameof(NavigateReopenReport), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditHazoccActionView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter)
        {
            Navigate(nameof(NavigateToAddEditHazoccActionView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCloseReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter)
        {
            Navigate(nameof(NavigateToCloseReport), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToNotificationEdit(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter)
        {
            Navigate(nameof(NavigateToNotificationEdit), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToShowReopenComment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToShowReopenComment), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToStatementDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter)
        {
            Navigate(nameof(NavigateToStatementDetails), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToWitnessDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter)
        {
            Navigate("WitnessDetailEditView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateVesselStartExisting(EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter)
        {
            Navigate("HazOcsStartView", parameter);
        }

        /// <inheritdoc />
        public void NavigateViewDescriptionAndCommentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter)
        {
            Navigate(nameof(NavigateViewDescriptionAndCommentView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateViewPendingActionsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter)
        {
            Navigate(nameof(NavigateViewPendingActionsView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateViewRelatedEventsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.HazOcs.HazOcsParameter parameter)
        {
            Navigate(nameof(NavigateViewRelatedEventsView), navigationContext, parameter);
        }
    }
}
