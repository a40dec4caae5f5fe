using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment
{
    /// <summary>
    /// The navigation of the CrewRiskAssessment area: each method opens the registered view its name stands for.
    /// </summary>
    public class CrewRiskAssessmentNavigation : BaseModuleNavigation, ICrewRiskAssessmentNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public CrewRiskAssessmentNavigation(IModuleService moduleService)
            : base("CrewRiskAssessment", moduleService)
        {
        }

        /// <inheritdoc />
        public void NavigateMapRiskAssessmentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment.TorvalixNavigationParameter torvalixNavigationParameter)
        {
            Navigate(nameof(NavigateMapRiskAssessmentView), navigationContext, torvalixNavigationParameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditCrewAnswerDetailsDialogViewModel(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment.TorvalixNavigationParameter torvalixNavigationParameter)
        {
            Navigate(nameof(NavigateToAddEditCrewAnswerDetailsDialogViewModel), navigationContext, torvalixNavigationParameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditTORVALIXAdditionalHazardsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment.TorvalixNavigationParameter torvalixNavigationParameter)
        {
            Navigate(nameof(NavigateToAddEditTORVALIXAdditionalHazardsDialogView), navigationContext, torvalixNavigationParameter);
        }

        /// <inheritdoc />
        public void NavigateToTORVALIXStartView(EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment.TorvalixNavigationParameter torvalixNavigationParameter = default)
        {
            Navigate(nameof(NavigateToTORVALIXStartView), torvalixNavigationParameter);
        }

        /// <inheritdoc />
        public void NavigateToViewCrewHazardAnswerDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment.TorvalixNavigationParameter torvalixNavigationParameter)
        {
            Navigate(nameof(NavigateToViewCrewHazardAnswerDetailsDialogView), navigationContext, torvalixNavigationParameter);
        }

        /// <inheritdoc />
        public void TORVALIXNavigateAddAttachmentEditableDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.IEnumerable<string> iEnumerable, string text, object value, object value2, bool flag, object value3)
        {
            Navigate(nameof(TORVALIXNavigateAddAttachmentEditableDialogView), navigationContext, iEnumerable, text, value, value2, flag, value3);
        }
    }
}
