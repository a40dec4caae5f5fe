/*
 * Plugs the work-and-rest module into the host framework: it supplies the module's name and icon,
 * then registers its screens and dialogs under that module name with string keys. Most views are
 * paired with a view model. A second class lists GUID strings, one per role-controlled action such
 * as signing on, approving hours or importing drills. Both methods override BaseModuleInit, so the
 * base or host decides when they run. Once a view is registered, other code reaches it through its
 * key, so each key string has to stay exactly as written here.
 */
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.WorkAndRest.View;
using EvraTo.Framework.WorkAndRest.View.Start;
using EvraTo.Framework.WorkAndRest.View.Start.WorkAndRestCrew;
using EvraTo.Framework.WorkAndRest.View.Start.WorkAndRestAdmin;
using EvraTo.Framework.WorkAndRest.ViewModel.Start;
using EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin;
using EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestCrew;
using EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAlert;

namespace EvraTo.Framework.WorkAndRest
{
    public class ModuleInit : BaseModuleInit
    {
        /// <summary>
        /// The name "WorkAndRest" matches the module argument of every RegisterView call below,
        /// which ties those views to this module.
        /// </summary>
        protected override ModuleInfo GetModuleInfo()
            => new ModuleInfo("WorkAndRest", new ResourceIcon("WorkAndRestCrew"), false);

        /// <summary>
        /// Makes 36 registrations in total: 3 register only the view type and 33 pair a view with
        /// its view model type. Each one passes the module name followed by the key.
        /// </summary>
        public override void RegisterViews(IModuleService moduleService)
        {
            // Single-type overload with no view model paired here; the crew view and the login
            // view below use the same form.
            moduleService.RegisterView<StartView>("WorkAndRest", "WorkAndRestStartView");

            moduleService.RegisterView<WorkAndRestCrewView>("WorkAndRest", "WorkAndRestCrewView");
            moduleService.RegisterView<WorkAndRestAdminView, WorkAndRestAdminViewModel>("WorkAndRest", "WorkAndRestAdminView");
            moduleService.RegisterView<WorkAndRestLoginView>("WorkAndRest", "WorkAndRestLoginView");
            // The key is spelled "Dialogue" while the type is HoursVarianceReportDialogView, so
            // lookups must use the key string rather than the class name.
            moduleService.RegisterView<HoursVarianceReportDialogView, HoursVarianceReportDialogViewModel>("WorkAndRest", "HoursVarianceReportDialogueView");
            moduleService.RegisterView<CommitErrorsDialogView, CommitErrorsDialogViewModel>("WorkAndRest", "CommitErrorsDialogueView");
            moduleService.RegisterView<ViewRegimeDialogView, ViewRegimeDialogViewModel>("WorkAndRest", "ViewRegimeDialogView");
            moduleService.RegisterView<CrewAddCommentDialogView, CrewAddCommentDialogViewModel>("WorkAndRest", "CrewAddCommentDialogView");
            moduleService.RegisterView<CrewScheduleDialogView, CrewScheduleDialogViewModel>("WorkAndRest", "CrewScheduleDialogView");

            moduleService.RegisterView<CrewSignOnDialogView, CrewSignOnDialogViewModel>("WorkAndRest", "CrewSignOnDialogView");
            moduleService.RegisterView<CrewDailyHoursView, CrewDailyHoursViewModel>("WorkAndRest", "CrewDailyHoursView");
            // The key EditCrewDialogView differs from the view type EditCrewView.
            moduleService.RegisterView<EditCrewView, EditCrewViewModel>("WorkAndRest", "EditCrewDialogView");
            moduleService.RegisterView<CrewSignOffDialogView, CrewSignOffDialogViewModel>("WorkAndRest", "CrewSignOffDialogView");
            moduleService.RegisterView<CrewCombineDialogView, CrewCombineDialogViewModel>("WorkAndRest", "CrewCombineDialogView");
            moduleService.RegisterView<CrewAddDeleteCommentDialogView, CrewAddDeleteCommentDialogViewModel>("WorkAndRest", "CrewAddDeleteCommentDialogView");
            moduleService.RegisterView<CombineConfirmationDialogView, CombineConfirmationDialogViewModel>("WorkAndRest", "CombineConfirmationDialogView");
            // The key and view type share the spelling "Varinace", while the view model is
            // VarianceReportDialogViewModel; the key must be matched exactly.
            moduleService.RegisterView<VarinaceReportDialogView, VarianceReportDialogViewModel>("WorkAndRest", "VarinaceReportDialogView");
            moduleService.RegisterView<CrewMonthlyHoursView, CrewMonthlyHoursViewModel>("WorkAndRest", "CrewMonthlyHoursView");
            moduleService.RegisterView<DailyCommitHoursDialogView, DailyCommitHoursDialogViewModel>("WorkAndRest", "DailyCommitHoursDialogView");
            moduleService.RegisterView<ChangeRegimeDialogView, ChangeRegimeDialogViewModel>("WorkAndRest", "ChangeRegimeDialogView");
            moduleService.RegisterView<AdminReportView, AdminReportViewModel>("WorkAndRest", "AdminReportView");
            moduleService.RegisterView<VarianceReportView, VarianceReportViewModel>("WorkAndRest", "VarianceReportView");
            moduleService.RegisterView<CrewMonthlySummaryView, CrewMonthlySummaryViewModel>("WorkAndRest", "CrewMonthlySummaryView");
            moduleService.RegisterView<ReportCrewDailyHoursView, ReportCrewDailyHoursViewModel>("WorkAndRest", "ReportCrewDailyHoursView");
            moduleService.RegisterView<ReportIndividualMonthlyHoursView, ReportIndividualMonthlyHoursViewModel>("WorkAndRest", "ReportIndividualMonthlyHoursView");
            moduleService.RegisterView<ReportMonthlyBlankTemplateView, ReportMonthlyBlankTemplateViewModel>("WorkAndRest", "ReportMonthlyBlankTemplateView");
            moduleService.RegisterView<AdminCrewILOReportView, AdminCrewILOReportViewModel>("WorkAndRest", "AdminCrewILOReportView");
            moduleService.RegisterView<WatchHoursView, WatchHoursViewModel>("WorkAndRest", "WatchHoursView");
            moduleService.RegisterView<SetDefaultHoursView, SetDefaultHoursViewModel>("WorkAndRest", "SetDefaultHoursView");
            moduleService.RegisterView<ViewCrewView, ViewCrewViewModel>("WorkAndRest", "ViewCrewView");
            moduleService.RegisterView<ClearCrewHoursAfterSignOffView, ClearCrewHoursAfterSignOffViewModel>("WorkAndRest", "ClearCrewHoursAfterSignOffView");
            moduleService.RegisterView<CrewMonthlySummaryExcelView, CrewMonthlySummaryExcelViewModel>("WorkAndRest", "CrewMonthlySummaryExcelView");
            moduleService.RegisterView<ReportIndividualMonthlyHoursExcelView, ReportIndividualMonthlyHoursExcelViewModel>("WorkAndRest", "ReportIndividualMonthlyHoursExcelView");
            // Dialog for importing drills; a matching right, ImportDrill, appears in
            // RoleRightsBasedAction.
            moduleService.RegisterView<ImportDrillDialogView, ImportDrillDialogViewModel>("WorkAndRest", "ImportDrillDialogView");

            // Medical leave dialog, which goes with the AddMedicalLeave right and the medical
            // leave texts in Messages.
            moduleService.RegisterView<MedicalLeaveDialogView, MedicalLeaveDialogViewModel>("WorkAndRest", "MedicalLeaveDialogView");

            moduleService.RegisterView<RemoveDrillsDialogView, RemoveDrillsDialogViewModel>("WorkAndRest", "RemoveDrillsDialogView");
        }
    }

    /// <summary>
    /// Maps readable action names to fixed GUID strings, one constant per role-controlled action.
    /// The values are text, not Guid objects, so a match depends on the exact string unless the
    /// comparing code parses it or ignores case. Being public constants, they are compiled into any
    /// assembly that references them, and a changed value reaches that assembly only when it is
    /// rebuilt.
    /// </summary>
    public class RoleRightsBasedAction
    {
        public const string SignOn = "5431D63F-3D74-4963-86E2-B91629E547CE";
        public const string SignOff = "1BDF8593-E0A9-4B21-9403-7DB94475FE84";
        public const string ChangeVesselRegime = "2409EFCD-42B2-4BDE-A289-43A62E9FA3AB";
        public const string EditCrewDetails = "3C7BE7E9-A667-49DA-9B05-786CD9B835ED";
        public const string LockCommitedCrewHours = "B92B861F-EA84-49ED-8B8C-6B8DD2493431";
        public const string UnLockApprovedHours = "430BD8EB-0F04-4460-B361-BD55C3AA5134";
        public const string CombineCrewHours = "0215AF93-9947-401A-82D8-4AEEE109EE44";
        public const string AddComment = "2D22AEE0-D022-42FB-9C4B-62A5093A374D";
        public const string AddEditCrewHours = "903FBB7F-5584-4075-B766-AEAB565E66EB";
        public const string ClearHoursAfterSignOff = "A75FAA34-D8D7-46B9-9047-F6977FEE4025";
        public const string ExportToExcelReport = "9F6B3010-668D-4597-8EA4-A0D83487645F";
        public const string ImportDrill = "0303F222-953D-46E4-BDCC-4A8B512D67F6";
        public const string AddMedicalLeave = "969EB125-92C6-44DA-8C04-DCA3DCDB6D34";

        /// <summary>
        /// Right for removing drill hours, which corresponds to the RemoveDrillsDialogView
        /// registered above.
        /// </summary>
        public const string RemoveDrillHours = "8EEBACCB-22E5-4A94-BC19-9ABCB9EBA553";
    }
}
