/*
 * Connects the defect manager module to the host through two BaseModuleInit overrides.
 * GetModuleInfo supplies the module name, an icon resource key and a false flag, and RegisterViews
 * hands each view type to the module service. Every registration reuses the same module name
 * string as GetModuleInfo, plus a second string that equals the view's class name. The start view
 * is registered on its own; every later call pairs a view with its view model type. The two
 * overrides keep no state between them and share only the repeated module name literal.
 */
namespace EvraTo.Framework.DefectManager
{
    using EvraTo.Framework.Common;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.DefectManager.View;
    using EvraTo.Framework.DefectManager.View.Start;
    using EvraTo.Framework.DefectManager.View.Start.AddDefect;
    using EvraTo.Framework.DefectManager.View.Start.Attachments;
    using View.Start.DefectHistory;
    using View.Start.ReportWorkDone;
    using ViewModel;
    using ViewModel.Start;
    using ViewModel.Start.AddDefect;
    using ViewModel.Start.Attachments;
    using EvraTo.Framework.DefectManager.View.Start.MapSpare;
    using EvraTo.Framework.DefectManager.View.Start.RescheduleWorkOrder;
    using ViewModel.Start.ReportWorkDone;
    using ViewModel.Start.DefectHistory;
    using ViewModel.Start.MapSpare;
    using ViewModel.Start.RescheduleWorkOrder;
    using EvraTo.Framework.DefectManager.View.Start.UpdateCOC;
    using EvraTo.Framework.DefectManager.ViewModel.Start.UpdateCOC;
    using EvraTo.Framework.DefectManager.View.Start.RequireCOC;
    using EvraTo.Framework.DefectManager.ViewModel.Start.RequireCOC;
    using EvraTo.Framework.DefectManager.View.Start.Reopen;
    using EvraTo.Framework.DefectManager.ViewModel.Start.Reopen;

    /// <summary>
    ///     Initialization for the module.
    /// </summary>
    public class ModuleInit : BaseModuleInit
    {
        /// <summary>
        ///     Provides the module information for the current module based on the account.
        /// </summary>
        /// <returns>Module initialization</returns>
        protected override ModuleInfo GetModuleInfo()
        {
            // The first argument is the same "DefectManager" literal that RegisterViews passes to
            // every registration, so renaming the module means changing all of these strings
            // together. The icon is referenced only by its resource key string, and the third
            // argument is passed as false with no further use in this class.
            return new ModuleInfo(
               "DefectManager",
                new ResourceIcon("DefectManagerGeometry"),
                false);
        }

        /// <summary>
        ///     Register all views for this module.
        /// </summary>
        /// <param name="moduleService">The module service to register views through.</param>
        public override void RegisterViews(IModuleService moduleService)
        {
            // The start view is the only registration that uses the single-type form, so this
            // method supplies no view model type for it. Its key string repeats the class name, as
            // every key below does.
            moduleService.RegisterView<DefectManagerStartView>(
                "DefectManager",
                "DefectManagerStartView");

            // From here on, each call passes the view type first and its view model type second.
            // In every pair the view model name is the view name with ViewModel appended, which
            // makes a mismatched pair easy to spot when adding a registration.
            moduleService.RegisterView<AddDefectNavigationView, AddDefectNavigationViewModel>(
                "DefectManager",
                "AddDefectNavigationView");

            moduleService.RegisterView<DefectManagerRequisitionsView, DefectManagerRequisitionsViewModel>(
                "DefectManager",
                "DefectManagerRequisitionsView");

            // The module string always comes first and the view key second; keeping the key
            // identical to the class name lets a search for the type also find its registration.
            moduleService.RegisterView<LinkRequisitionDialogView, LinkRequisitionDialogViewModel>(
                "DefectManager",
                "LinkRequisitionDialogView");

            moduleService.RegisterView<MapAdditionalJobNavigationView, MapAdditionalJobNavigationViewModel>(
                "DefectManager",
                "MapAdditionalJobNavigationView");

            moduleService.RegisterView<DefectAttachmentsNavigationView, DefectAttachmentsNavigationViewModel>(
                "DefectManager",
                "DefectAttachmentsNavigationView");

            moduleService.RegisterView<DefectReportWorkDoneWizardView, DefectReportWorkDoneWizardViewModel>(
                "DefectManager",
                "DefectReportWorkDoneWizardView");

            // This HSE assessment add/edit view is a different type from the
            // DefectHSEAssessmentView registered a few calls below.
            moduleService.RegisterView<DefectHseAssessmentAddEditView, DefectHseAssessmentAddEditViewModel>(
                "DefectManager",
                "DefectHseAssessmentAddEditView");

            moduleService.RegisterView<DefectFindSpareView, DefectFindSpareViewModel>(
                "DefectManager",
                "DefectFindSpareView");

            // The type arguments span two lines only for width; this is the same two-type
            // registration form as the calls above.
            moduleService.RegisterView<DefectAdditionalJobHseAssessmentNavigationView,
                DefectAdditionalJobHseAssessmentNavigationViewModel>(
                "DefectManager",
                "DefectAdditionalJobHseAssessmentNavigationView");

            // This key differs from the earlier DefectHseAssessmentAddEditView key by wording and
            // by the capitalisation of HSE. Each key copies its own class name's casing exactly,
            // so the two stay distinct.
            moduleService.RegisterView<DefectHSEAssessmentView,
                DefectHSEAssessmentViewModel>(
                "DefectManager",
                "DefectHSEAssessmentView");

            moduleService.RegisterView<DefectHistoryNavigationView,
                DefectHistoryNavigationViewModel>(
                "DefectManager",
              "DefectHistoryNavigationView");

            moduleService.RegisterView<DefectRescheduleWorkOrderNavigationView,
                DefectRescheduleWorkOrderNavigationViewModel>(
                "DefectManager",
                "DefectRescheduleWorkOrderNavigationView");

            // The approve-reschedule view is registered separately from the reschedule view above,
            // each with its own view model type and its own key.
            moduleService.RegisterView<DefectApproveRescheduleWorkOrderNavigationView,
                DefectApproveRescheduleWorkOrderNavigationViewModel>(
                "DefectManager",
                "DefectApproveRescheduleWorkOrderNavigationView");

            moduleService.RegisterView<AddTaskNavigationView,
                AddTaskNavigationViewModel>(
                "DefectManager",
                "AddTaskNavigationView");

            moduleService.RegisterView<MoveToTaskListView,
                MoveToTaskListViewModel>(
                "DefectManager",
                "MoveToTaskListView");

            moduleService.RegisterView<ActionAddEditNavigationView,
                ActionAddEditNavigationViewModel>(
                "DefectManager",
                "ActionAddEditNavigationView");

            // From this call through the next two, the module string sits on the same line as the
            // closing type list. Only the layout differs; the argument order is still module name,
            // then view key.
            moduleService.RegisterView<GuaranteeClaimReportWorkDoneView,
                GuaranteeClaimReportWorkDoneViewModel>("DefectManager",
                "GuaranteeClaimReportWorkDoneView");

            moduleService.RegisterView<DefectRescheduleHistoryView,
                DefectRescheduleHistoryViewModel>("DefectManager",
                "DefectRescheduleHistoryView");

            moduleService.RegisterView<GuaranteeClaimApprovalDetailView,
                GuaranteeClaimApprovalDetailViewModel>("DefectManager",
                "GuaranteeClaimApprovalDetailView");

            // No blank line separates this call from the next one, but each is still its own
            // complete registration with its own key.
            moduleService.RegisterView<DefectWorkBasketView,
                DefectWorkBasketViewModel>(
                "DefectManager",
                "DefectWorkBasketView");
            moduleService.RegisterView<CheckSparesView,
                CheckSparesViewModel>(
                "DefectManager",
                "CheckSparesView");

            moduleService.RegisterView<UpdateDefectDueDateView,
                UpdateDefectDueDateViewModel>(
                "DefectManager",
                "UpdateDefectDueDateView");

            // The opening parenthesis on its own line is only layout. The call still receives the
            // module string and then the view key, like the others.
            moduleService.RegisterView<RejectDefectView,
                RejectDefectViewModel>
                (
                "DefectManager",
                "RejectDefectView");

            moduleService.RegisterView<DefectManagerPlanningView,
                DefectManagerPlanningViewModel>(
                "DefectManager",
                "DefectManagerPlanningView");

            // COC-related dialogs are registered here and in the next call, each view with its
            // matching view model and a key equal to its class name.
            moduleService.RegisterView<UpdateCOCDetailsDialogView,
                UpdateCOCDetailsDialogViewModel>(
                "DefectManager",
                "UpdateCOCDetailsDialogView");

            moduleService.RegisterView<RequireCOCRequestNavigationView,
                RequireCOCRequestNavigationViewModel>(
                "DefectManager",
                "RequireCOCRequestNavigationView");

            moduleService.RegisterView<DefectCommentHistoryDialogView,
                DefectCommentHistoryDialogViewModel>(
                "DefectManager",
                "DefectCommentHistoryDialogView");

            moduleService.RegisterView<ReopenDefectWorkOrderView,
                ReopenDefectWorkOrderViewModel>(
                "DefectManager",
                "ReopenDefectWorkOrderView");

            // This is again the compact layout, with the module string on the type-list line; the
            // registration itself is unchanged.
            moduleService.RegisterView<DefectOpenOrdersDialogView,
                DefectOpenOrdersDialogViewModel>("DefectManager",
                "DefectOpenOrdersDialogView");

            moduleService.RegisterView<AddEditDefectCorrectiveActionDialogView,
               AddEditDefectCorrectiveActionDialogViewModel>(
               "DefectManager",
               "AddEditDefectCorrectiveActionDialogView");

            // The closure dialog is a separate type from the corrective action dialog registered
            // just above, and it has its own key, so both can be registered side by side.
            moduleService.RegisterView<AddEditDefectCorrectiveActionClosureDialogView,
            AddEditDefectCorrectiveActionClosureDialogViewModel>(
            "DefectManager",
            "AddEditDefectCorrectiveActionClosureDialogView");

            moduleService.RegisterView<DefectOpenActionsDialogView,
               DefectOpenActionsDialogViewModel>(
               "DefectManager",
               "DefectOpenActionsDialogView");

            moduleService.RegisterView<DefectCorrectiveActionViewLinksView,
              DefectCorrectiveActionViewLinksViewModel>(
              "DefectManager",
              "DefectCorrectiveActionViewLinksView");

            // The related equipment spare view's code-behind explicitly derives from UserControl.
            // It is registered with its view model here in the same way as the other views.
            moduleService.RegisterView<DefectManagerRelatedEquipmentSpareView,
              DefectManagerRelatedEquipmentSpareViewModel>(
              "DefectManager",
              "DefectManagerRelatedEquipmentSpareView");
        }
    }
}
