/*
 * Plugs the Crew Risk Assessment module into the host framework by overriding two BaseModuleInit
 * hooks. GetModuleInfo describes the module with the name "CrewRiskAssessment" and an icon looked
 * up by a resource key. RegisterViews pairs each view class with its view model under that module
 * name and a lookup name. Ten view and view-model pairs are registered, all under the same module
 * name.
 */
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewRiskAssessment.View;
using EvraTo.Framework.CrewRiskAssessment.View.AddTORVALIX;
using EvraTo.Framework.CrewRiskAssessment.View.Attachments;
using EvraTo.Framework.CrewRiskAssessment.View.TorvalixSafetyAnalysisDetails;
using EvraTo.Framework.CrewRiskAssessment.ViewModel;
using EvraTo.Framework.CrewRiskAssessment.ViewModel.AddTORVALIX;
using EvraTo.Framework.CrewRiskAssessment.ViewModel.Attachments;
using EvraTo.Framework.CrewRiskAssessment.ViewModel.TorvalixSafetyAnalysisDetails;

namespace EvraTo.Framework.CrewRiskAssessment
{
    /// <summary>
    /// ModuleInit
    /// </summary>
    public class ModuleInit : BaseModuleInit
    {
        /// <summary>
        /// GetModuleInfo
        /// </summary>
        /// <returns>Return the Module Info</returns>
        protected override ModuleInfo GetModuleInfo()
        {
            // The module name here is the same text that RegisterViews passes as the first
            // argument of every registration below.
            return new ModuleInfo("CrewRiskAssessment", new ResourceIcon("JobSafetyAnalysisGeometry"), false);
        }

        /// <summary>
        /// RegisterViews
        /// </summary>
        /// <param name="moduleService">Module Service</param>
        public override void RegisterViews(IModuleService moduleService)
        {
            // These five lookup names are string literals equal to their class names. A class
            // rename leaves the literal unchanged, so callers using the old text keep working, but
            // the name no longer matches the class.
            moduleService.RegisterView<CrewRiskAssessmentStartView, CrewRiskAssessmentStartViewModel>("CrewRiskAssessment", "CrewRiskAssessmentStartView");
            moduleService.RegisterView<CreateTORVALIXWizardView, CreateTORVALIXWizardViewModel>("CrewRiskAssessment", "CreateTORVALIXWizardView");
            moduleService.RegisterView<MapTORVALIXRiskAssessmentDialogView, MapTORVALIXRiskAssessmentDialogViewModel>("CrewRiskAssessment", "MapTORVALIXRiskAssessmentDialogView");
            moduleService.RegisterView<UnassignedCrewDetailsNavigationView, UnassignedCrewDetailsNavigationViewModel>("CrewRiskAssessment", "UnassignedCrewDetailsNavigationView");
            moduleService.RegisterView<AddEditCrewAnswerDetailsDialogView, AddEditCrewAnswerDetailsDialogViewModel>("CrewRiskAssessment", "AddEditCrewAnswerDetailsDialogView");
            // From here on, nameof supplies the lookup name, so renaming the view class also
            // changes the name callers must ask for.
            moduleService.RegisterView<ViewCrewHazardsAnswerDetailsDialogView, ViewCrewHazardsAnswerDetailsDialogViewModel>("CrewRiskAssessment", nameof(ViewCrewHazardsAnswerDetailsDialogView));
            moduleService.RegisterView<TORVALIXAttachmentDetailsDialogView, TORVALIXAttachmentDetailsDialogViewModel>("CrewRiskAssessment", nameof(TORVALIXAttachmentDetailsDialogView));
            moduleService.RegisterView<TORVALIXAddEditAdditionalHazardDialogView, TORVALIXAddEditAdditionalHazardDialogViewModel>("CrewRiskAssessment", nameof(TORVALIXAddEditAdditionalHazardDialogView));
            // This lookup name has an "Torvalix" prefix the class name lacks, so callers must use the
            // registered text and not the class name.
            moduleService.RegisterView<ApproveRejectJobDetailsView, ApproveRejectJobDetailsViewModel>("CrewRiskAssessment", "TorvalixApproveRejectJobDetailsView");
            moduleService.RegisterView<ReopenCancelTorvalixJobDetailsView, ReopenCancelTorvalixJobDetailsViewModel>("CrewRiskAssessment", "ReopenCancelTorvalixJobDetailsView");
        }
    }
}
