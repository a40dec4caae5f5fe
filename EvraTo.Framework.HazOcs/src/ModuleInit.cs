/*
 * Registers the HazOcs module: GetModuleInfo names it and gives it an icon resource, and
 * RegisterViews files each view type under the module name "HazOcs" with a string key. The string,
 * not the class name, is what a view is registered as here, and several keys differ from their
 * types. Calls with a second type argument pair the view with that view model type, and calls with
 * one type argument register the view alone. All registrations use the same module name as
 * GetModuleInfo.
 */
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.HazOcs.View;
using EvraTo.Framework.HazOcs.View.Accident;
using EvraTo.Framework.HazOcs.View.Actions;
using EvraTo.Framework.HazOcs.View.AddHazOcc;
using EvraTo.Framework.HazOcs.View.AddHazOcc.Accident;
using EvraTo.Framework.HazOcs.View.AddHazOcc.Incident;
using EvraTo.Framework.HazOcs.View.AddHazOcc.NearMiss;
using EvraTo.Framework.HazOcs.View.AddHazOcc.SafeAct;
using EvraTo.Framework.HazOcs.View.AddHazOcc.UnsafeAct;
using EvraTo.Framework.HazOcs.View.AddHazOcc.UnsafeCondition;
using EvraTo.Framework.HazOcs.View.EventDetails;
using EvraTo.Framework.HazOcs.View.Manage;
using EvraTo.Framework.HazOcs.View.Notification;
using EvraTo.Framework.HazOcs.View.Personnel;
using EvraTo.Framework.HazOcs.View.Summary;
using EvraTo.Framework.HazOcs.ViewModel.Data.Start.Accident;
using EvraTo.Framework.HazOcs.ViewModel.Data.Start.AddHazOcc.Accident;
using EvraTo.Framework.HazOcs.ViewModel.Data.Start.AddHazOcc.Incident;
using EvraTo.Framework.HazOcs.ViewModel.Data.Start.AddHazOcc.NearMiss;
using EvraTo.Framework.HazOcs.ViewModel.Data.Start.AddHazOcc.SafeAct;
using EvraTo.Framework.HazOcs.ViewModel.Data.Start.AddHazOcc.UnsafeAct;
using EvraTo.Framework.HazOcs.ViewModel.Data.Start.AddHazOcc.UnsafeCondition;
using EvraTo.Framework.HazOcs.ViewModel.Data.Start.Manage;
using EvraTo.Framework.HazOcs.ViewModel.Data.Start.Summary;
using EvraTo.Framework.HazOcs.ViewModel.Start;
using EvraTo.Framework.HazOcs.ViewModel.Start.Actions;
using EvraTo.Framework.HazOcs.ViewModel.Start.AddHazOcc;
using EvraTo.Framework.HazOcs.ViewModel.Start.CreateReport;
using EvraTo.Framework.HazOcs.ViewModel.Start.EventDetails;
using EvraTo.Framework.HazOcs.ViewModel.Start.Manage;
using EvraTo.Framework.HazOcs.ViewModel.Start.Notification;
using EvraTo.Framework.HazOcs.ViewModel.Start.Summary;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;

namespace EvraTo.Framework.HazOcs
{
    public class ModuleInit : BaseModuleInit
    {
        protected override ModuleInfo GetModuleInfo()
        {
            // The icon is looked up by the resource name AlertGeometry; the third argument is
            // passed as false.
            return new ModuleInfo("HazOcs", new ResourceIcon("AlertGeometry"), false);
        }

        public override void RegisterViews(IModuleService moduleService)
        {
            // The start view is keyed HazOcsStartView and NavDetailView is keyed StartDetailView,
            // so neither key matches its class name.
            moduleService.RegisterView<StartView>("HazOcs", "HazOcsStartView");
            moduleService.RegisterView<NavDetailView>("HazOcs", "StartDetailView");
            // This is the first view registered together with its view model type.
            moduleService.RegisterView<CreateReportView, CreateReportViewModel>("HazOcs", "CreateReportView");
            // CreateReportQuestions is keyed with a View suffix that its class name lacks.
            moduleService.RegisterView<CreateReportQuestions>("HazOcs", "CreateReportQuestionsView");
            moduleService.RegisterView<CloseHazoccActionView, CloseHazoccActionViewModel>("HazOcs", "CloseHazoccActionView");
            // The key is read from Constants in a shared namespace, not from the Constant class in
            // this module.
            moduleService.RegisterView<LandingPageView, LandingPageViewModel>("HazOcs", Constants.HazOccLandingPageView);
            // Keyed RiskMatrixViewModel even though only a view type is registered, so look-ups
            // have to use that exact text.
            moduleService.RegisterView<RiskMatrixView>("HazOcs", "RiskMatrixViewModel");
            moduleService.RegisterView<TreatmentDetailEditView>("HazOcs", "TreatmentDetailEditView");
            moduleService.RegisterView<CloseReportView, CloseReportViewModel>("HazOcs", "CloseReportView");
            moduleService.RegisterView<MapParentDialogView, MapParentDialogViewModel>("HazOcs", "MapParentDialogView");
            moduleService.RegisterView<ReOpenReportView, ReOpenReportViewModel>("HazOcs", "ReOpenReportView");
            // This view, the two HzMainAnalysis views and the send and summary views below are
            // registered without a view model type.
            moduleService.RegisterView<GenerateReportView>("HazOcs", "GenerateReportView");
            moduleService.RegisterView<HzMainAnalysisView>("HazOcs", "HzMainAnalysisView");
            moduleService.RegisterView<HzMainAnalysisSummaryView>("HazOcs", "HzMainAnalysisSummaryView");
            // The side list's analysis action opens the analysis view under this name, with the view model it builds.
            moduleService.RegisterView<AnalysisView, AnalysisViewModel>("HazOcs", "AnalysisPageView");
            moduleService.RegisterView<SendReportView>("HazOcs", "SendReportView");
            moduleService.RegisterView<SummaryView>("HazOcs", "SummaryView");
            // The statement, witness, notification and action editors from here on each come with
            // their view model types.
            moduleService.RegisterView<StatementDetailsDialogView, StatementDetailsDialogViewModel>("HazOcs", "StatementDetailsDialogView");
            moduleService.RegisterView<WitnessDetailEditView, WitnessDetailEditViewModel>("HazOcs", "WitnessDetailEditView");
            moduleService.RegisterView<NotificationEditView, NotificationEditViewModel>("HazOcs", "NotificationEditView");
            moduleService.RegisterView<AddEditHazoccActionView, AddEditHazoccActionViewModel>("HazOcs", "AddEditHazoccActionView");
            // One view shows descriptions and comments; its title keys sit in Constant, such as
            // Description and Closure Comment.
            moduleService.RegisterView<ViewDescriptionAndCommentView, ViewDescriptionAndCommentViewModel>("HazOcs", "ViewDescriptionAndCommentView");
            moduleService.RegisterView<ViewRelatedEventsView, ViewRelatedEventsViewModel>("HazOcs", "ViewRelatedEventsView");
            moduleService.RegisterView<CopyToChildView, CopyToChildViewModel>("HazOcs", "CopyToChildView");            
            moduleService.RegisterView<ViewPendingActionsView, ViewPendingActionsViewModel>("HazOcs", "ViewPendingActionsView");
            moduleService.RegisterView<ManagerCommentsCompleteReportView, ManagerCommentsCompleteReportViewModel>("HazOcs", "ManagerCommentsCompleteReportView");
            // AddHazOccView and each per-kind add view in the region below are paired with
            // matching view model types.
            moduleService.RegisterView<AddHazOccView, AddHazOccViewModel>("HazOcs", "AddHazOccView");

            #region Add Incident / Accident / Near Miss / Unsafe Act / SafeAct and Unsafe Cond View

            // One add view per event kind, and AddSafeConditionView is registered here as well,
            // although the region title leaves it out.
            moduleService.RegisterView<AddAccidentView, AddAccidentViewModel>("HazOcs", "AddAccidentView");
            moduleService.RegisterView<AddIncidentView, AddIncidentViewModel>("HazOcs", "AddIncidentView");
            moduleService.RegisterView<AddNearMissView, AddNearMissViewModel>("HazOcs", "AddNearMissView");
            moduleService.RegisterView<AddUnsafeActView, AddUnsafeActViewModel>("HazOcs", "AddUnsafeActView");
            moduleService.RegisterView<AddUnsafeConditionView, AddUnsafeConditionViewModel>("HazOcs", "AddUnsafeConditionView");
            moduleService.RegisterView<AddSafeActView, AddSafeActViewModel>("HazOcs", "AddSafeActView");
            moduleService.RegisterView<AddSafeConditionView, AddSafeConditionViewModel>("HazOcs", "AddSafeConditionView");
            
            #endregion

            // The illness, defect-link and reopen-comment views are registered after the region,
            // each paired with its view model.
            moduleService.RegisterView<AddIllnessView, AddIllnessViewModel>("HazOcs", "AddIllnessView");
            moduleService.RegisterView<LinkDefectView, LinkDefectViewModel>("HazOcs", "LinkDefectView");
            moduleService.RegisterView<ShowReportReopenCommentView, ShowReportReopenCommentViewModel>("HazOcs", "ShowReportReopenCommentView");
        }
    }
}
