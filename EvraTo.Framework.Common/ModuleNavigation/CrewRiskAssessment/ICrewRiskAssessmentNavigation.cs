namespace EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment
{
    /// <summary>
    /// Opens the views of the CrewRiskAssessment area.
    /// </summary>
    public interface ICrewRiskAssessmentNavigation
    {
        /// <summary>
        /// Opens the view NavigateCreateTORVALIXWizardView stands for.
        /// </summary>
        void NavigateCreateTORVALIXWizardView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment.TorvalixNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateMapRiskAssessmentView stands for.
        /// </summary>
        void NavigateMapRiskAssessmentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment.TorvalixNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditCrewAnswerDetailsDialogViewModel stands for.
        /// </summary>
        void NavigateToAddEditCrewAnswerDetailsDialogViewModel(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment.TorvalixNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditTORVALIXAdditionalHazardsDialogView stands for.
        /// </summary>
        void NavigateToAddEditTORVALIXAdditionalHazardsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment.TorvalixNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToApproveRejectJobDetailsView stands for.
        /// </summary>
        void NavigateToApproveRejectJobDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment.TorvalixNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToReopenCancelTorvalixJobDetailsView stands for.
        /// </summary>
        void NavigateToReopenCancelTorvalixJobDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment.TorvalixNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToTORVALIXStartView stands for.
        /// </summary>
        void NavigateToTORVALIXStartView(EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment.TorvalixNavigationParameter parameter = default);

        /// <summary>
        /// Opens the view NavigateToUnassignedCrewDetailsView stands for.
        /// </summary>
        void NavigateToUnassignedCrewDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment.TorvalixNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToViewCrewHazardAnswerDetailsDialogView stands for.
        /// </summary>
        void NavigateToViewCrewHazardAnswerDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment.TorvalixNavigationParameter parameter);

        /// <summary>
        /// Opens the view TORVALIXNavigateAddAttachmentEditableDialogView stands for.
        /// </summary>
        void TORVALIXNavigateAddAttachmentEditableDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.IEnumerable<string> files, string torvalixExtensionId, object attachment, object parentId, bool isNavigateFromAddEditTORVALIX, object torvalixAttachmentCollection);
    }
}
