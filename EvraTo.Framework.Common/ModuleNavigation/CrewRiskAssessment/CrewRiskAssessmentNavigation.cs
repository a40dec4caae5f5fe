/*
 * Turns each call on the CrewRiskAssessment navigation interface into a call to the inherited
 * NavigateToView, which is given the module name, a view name and the caller's values. The
 * constructor hands the same module name and the module service to the base class, and the class
 * keeps no state of its own. Most methods pass the navigation context and a
 * TorvalixNavigationParameter through as they are. The attachment method instead packs its
 * arguments into a keyed dictionary, and the start view call passes no navigation context.
 */
using System.Collections.Generic;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment
{
    /// <summary>
    /// The navigation of the CrewRiskAssessment area: each method opens the registered view its name stands for, or the view it names
    /// where the method name and the view name differ.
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
        public void NavigateCreateTORVALIXWizardView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment.TorvalixNavigationParameter parameter)
        {
            NavigateToView("CrewRiskAssessment", "CreateTORVALIXWizardView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateMapRiskAssessmentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment.TorvalixNavigationParameter parameter)
        {
            // The method name says MapRiskAssessmentView, but the view opened is
            // MapTORVALIXRiskAssessmentDialogView. This string must match the view name the module
            // uses, whatever the method is called.
            NavigateToView("CrewRiskAssessment", "MapTORVALIXRiskAssessmentDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditCrewAnswerDetailsDialogViewModel(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment.TorvalixNavigationParameter parameter)
        {
            // The method name ends in ViewModel, but the string names the view,
            // AddEditCrewAnswerDetailsDialogView.
            NavigateToView("CrewRiskAssessment", "AddEditCrewAnswerDetailsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditTORVALIXAdditionalHazardsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment.TorvalixNavigationParameter parameter)
        {
            // The view name puts TORVALIX first and uses the singular Hazard, so it differs from
            // the method name in both word order and number.
            NavigateToView("CrewRiskAssessment", "TORVALIXAddEditAdditionalHazardDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToApproveRejectJobDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment.TorvalixNavigationParameter parameter)
        {
            // The view name carries a Torvalix prefix that the method name lacks.
            NavigateToView("CrewRiskAssessment", "TorvalixApproveRejectJobDetailsView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToReopenCancelTorvalixJobDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment.TorvalixNavigationParameter parameter)
        {
            NavigateToView("CrewRiskAssessment", "ReopenCancelTorvalixJobDetailsView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToTORVALIXStartView(EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment.TorvalixNavigationParameter parameter = default)
        {
            // Calls the overload without a navigation context. The parameter defaults to null, so
            // callers can open the start view with no values.
            NavigateToView("CrewRiskAssessment", "CrewRiskAssessmentStartView", parameter);
        }

        /// <inheritdoc />
        public void NavigateToUnassignedCrewDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment.TorvalixNavigationParameter parameter)
        {
            // Opens UnassignedCrewDetailsNavigationView, not a view named after the method.
            NavigateToView("CrewRiskAssessment", "UnassignedCrewDetailsNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToViewCrewHazardAnswerDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment.TorvalixNavigationParameter parameter)
        {
            // The view name has the plural Hazards, where the method name has Hazard.
            NavigateToView("CrewRiskAssessment", "ViewCrewHazardsAnswerDetailsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void TORVALIXNavigateAddAttachmentEditableDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.IEnumerable<string> files, string torvalixExtensionId, object attachment, object parentId, bool isNavigateFromAddEditTORVALIX, object torvalixAttachmentCollection)
        {
            // The dictionary keys are what the opened view reads, so renaming a key breaks the
            // hand-off. Files are copied into a new List, which enumerates any lazy sequence once,
            // here. Null files map to a null "Files" entry, because the List constructor throws on
            // null.
            NavigateToView("CrewRiskAssessment", "TORVALIXAttachmentDetailsDialogView", navigationContext, new Dictionary<string, object> { { "Files", files == null ? null : new List<string>(files) }, { "TORVALIXExtensionId", torvalixExtensionId }, { "AttachmentParameter", attachment }, { "ParentId", parentId }, { "IsNavigateFromAddEditTORVALIX", isNavigateFromAddEditTORVALIX }, { "TORVALIXAttachmentCollection", torvalixAttachmentCollection } });
        }
    }
}
