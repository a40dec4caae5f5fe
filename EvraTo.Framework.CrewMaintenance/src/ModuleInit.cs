/*
 * Describes the crew maintenance module to the host framework and maps each of its screens and
 * dialogs to a string key. ModuleInit extends BaseModuleInit: GetModuleInfo returns the module's
 * name and icon, and RegisterViews makes one RegisterView call per screen on the IModuleService it
 * is given. Every call passes the same "CrewMaintenance" name that GetModuleInfo uses, plus a key
 * string for that view. Ten start screens are registered by view type alone, and all the others
 * pair a view with a view model. The class holds no state, so both methods work only from their
 * arguments and literal values.
 */
using System;
using EvraTo.Framework.CrewMaintenance.View;
using EvraTo.Framework.CrewMaintenance.View.DocumentMaintainer;
using EvraTo.Framework.CrewMaintenance.View.Start;
using EvraTo.Framework.CrewMaintenance.View.Start.PayscaleTemplateMaintainer;
using EvraTo.Framework.CrewMaintenance.View.Start.RankMaintainer;
using EvraTo.Framework.CrewMaintenance.ViewModel.DocumentMaintainer;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.ContractMaintainer;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.PayscaleTemplateMaintainer;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.RankMaintainer;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.CrewMaintenance.View.Start.WageScaleMaintainer;
using EvraTo.Framework.CrewMaintenance.View.Start.ExpensesModule;
using EvraTo.Framework.CrewMaintenance.View.Start.ContractMaintainer;
using EvraTo.Framework.CrewMaintenance.View.Start.ContractTemplateMaintainer;
using EvraTo.Framework.CrewMaintenance.View.Start.CrewPoolVesselConfiguration;
using EvraTo.Framework.CrewMaintenance.View.Start.PlanningFleetMaintainer;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.ContractTemplateMaintainer;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.CrewPoolVesselConfiguration;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.PlanningFleetMaintainer;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.WageScaleMaintainer;

namespace EvraTo.Framework.CrewMaintenance
{
    /// <summary>
    /// Declares no fields or constructor, so repeated calls to either override make the same calls
    /// with the same literal arguments.
    /// </summary>
    public class ModuleInit : BaseModuleInit
    {
        /// <summary>
        /// Builds a new ModuleInfo on each call. Its first argument is the string
        /// "CrewMaintenance", which RegisterViews also passes in every registration, so the two
        /// stay equal only if both places are edited together.
        /// </summary>
        protected override ModuleInfo GetModuleInfo()
        {
            // The icon is given only by the key string "CrewMaintenanceGeometry" passed to
            // ResourceIcon; no geometry is built in this code.
            return new ModuleInfo("CrewMaintenance", new ResourceIcon("CrewMaintenanceGeometry"), false);
        }


        /// <summary>
        /// Calls RegisterView in a fixed top-to-bottom order. The first argument is always the
        /// module name, and the second is the key for that view. A key does not always equal its
        /// view's type name, so any code that looks up a view must use the key exactly as written
        /// here. Each key string appears only once in this method.
        /// </summary>
        public override void RegisterViews(IModuleService moduleService)
        {
            // This single-type-argument form names a view without a view model. It is used here
            // and on the next four lines, and again for the wage scale, contract template, crew
            // pool, planning fleet and attribute start views. The key adds a "CrewMaintenance"
            // prefix to the type name StartView.
            moduleService.RegisterView<StartView>("CrewMaintenance", "CrewMaintenanceStartView");
            moduleService.RegisterView<DocumentMaintainerStartView>("CrewMaintenance", "DocumentMaintainerStartView");
            moduleService.RegisterView<RankMaintainerStartView>("CrewMaintenance", "RankMaintainerStartView");
            moduleService.RegisterView<ContractMaintainerStartView>("CrewMaintenance", "ContractMaintainerStartView");
            moduleService.RegisterView<PayscaleTemplateMaintainerStartView>("CrewMaintenance", "PayscaleTemplateMaintainerStartView");

            // The two-type-argument form pairs a view with its view model. This group covers the
            // document, crew document group, rank and department dialogs.
            moduleService.RegisterView<AddEditDocumentDialogView, AddEditDocumentDialogViewModel>("CrewMaintenance", "AddEditDocumentDialogView");
             moduleService.RegisterView<AddCrewDocumentGroupView, AddCrewDocumentGroupViewModel>("CrewMaintenance", "AddCrewDocumentGroupView");
             moduleService.RegisterView<AddEditRankDialogView, AddEditRankDialogViewModel>("CrewMaintenance", "AddEditRankDialogView");
            moduleService.RegisterView<AddEditDepartmentDialogView, AddEditDepartmentDialogViewModel>("CrewMaintenance", "AddEditDepartmentDialogView");

            // The wage scale start view is registered alone. Its add, copy and rank equivalence
            // dialogs are registered at the end of the method, each with a view model.
            moduleService.RegisterView<WageScaleMaintainerStartView>("CrewMaintenance", "WageScaleMaintainerStartView");
            moduleService.RegisterView<AddPayscaleTemplateView, AddPayscaleTemplateViewModel>("CrewMaintenance", "AddPayscaleTemplateView");
            moduleService.RegisterView<AddContractView, AddContractViewModel>("CrewMaintenance", "AddContractView");
            // The contract template start view is registered alone, and its add dialog on the next
            // line gets a view model. The crew pool and planning fleet pairs below follow the same
            // pattern.
            moduleService.RegisterView<ContractTemplateMaintainerStartView>("CrewMaintenance", "ContractTemplateMaintainerStartView");
            moduleService.RegisterView<AddContractTemplateView, AddContractTemplateViewModel>("CrewMaintenance", "AddContractTemplateView");
            moduleService.RegisterView<CrewPoolVesselConfigurationStartView>("CrewMaintenance", "CrewPoolVesselConfigurationStartView");
            moduleService.RegisterView<AddCrewPoolDetailView, AddCrewPoolDetailViewModel>("CrewMaintenance", "AddCrewPoolDetailView");
            moduleService.RegisterView<PlanningFleetMaintainerStartView>("CrewMaintenance", "PlanningFleetMaintainerStartView");
            moduleService.RegisterView<AddFleetDialogView, AddFleetDialogViewModel>("CrewMaintenance", "AddFleetDialogView");

            // From here on, types are written as View.Start... and ViewModel.Start.... Inside
            // namespace EvraTo.Framework.CrewMaintenance, these paths resolve to the module's own
            // View and ViewModel namespaces without more using directives. This group registers
            // the appraisal start view, the appraisal system view and seven navigation views, each
            // with its view model.
            moduleService.RegisterView<View.Start.AppraisalMaintainer.AppraisalMaintainerStartView, ViewModel.Start.AppraisalMaintainer.AppraisalMaintainerStartViewModel>("CrewMaintenance", "AppraisalMaintainerStartView");
            moduleService.RegisterView<View.Start.AppraisalMaintainer.AddAppraisalFormNavigationView, ViewModel.Start.AppraisalMaintainer.AddAppraisalFormNavigationViewModel>("CrewMaintenance", "AddAppraisalFormNavigationView");
            moduleService.RegisterView<View.Start.AppraisalMaintainer.AddSectionNavigationView, ViewModel.Start.AppraisalMaintainer.AddSectionNavigationViewModel>("CrewMaintenance", "AddSectionNavigationView");
            moduleService.RegisterView<View.Start.AppraisalMaintainer.AppraisalSystemView, ViewModel.Start.AppraisalMaintainer.AppraisalSystemViewModel>("CrewMaintenance", "AppraisalSystemView");
            moduleService.RegisterView<View.Start.AppraisalMaintainer.MapRankNavigationView, ViewModel.Start.AppraisalMaintainer.MapRankNavigationViewModel>("CrewMaintenance", "MapRankNavigationView");
            moduleService.RegisterView<View.Start.AppraisalMaintainer.FormPreviewNavigationView, ViewModel.Start.AppraisalMaintainer.FormPreviewNavigationViewModel>("CrewMaintenance", "FormPreviewNavigationView");
            moduleService.RegisterView<View.Start.AppraisalMaintainer.MapClientNavigationView, ViewModel.Start.AppraisalMaintainer.MapClientNavigationViewModel>("CrewMaintenance", "MapClientNavigationView");
            moduleService.RegisterView<View.Start.AppraisalMaintainer.AddSubSectionNavigationView, ViewModel.Start.AppraisalMaintainer.AddSubSectionNavigationViewModel>("CrewMaintenance", "AddSubSectionNavigationView");
            moduleService.RegisterView<View.Start.AppraisalMaintainer.EditAppraisalScaleNavigationView, ViewModel.Start.AppraisalMaintainer.EditAppraisalScaleNavigationViewModel>("CrewMaintenance", "EditAppraisalScaleNavigationView");

            // Combined experience and relief rules each get a start view and an add-edit dialog.
            // The four calls alternate between the two groups instead of grouping them.
            moduleService.RegisterView<View.Start.CombinedExperience.CombinedExperienceMaintainerStartView, ViewModel.Start.CombinedExperience.CombinedExperienceMaintainerStartViewModel>("CrewMaintenance", "CombinedExperienceMaintainerStartView");
            moduleService.RegisterView<View.Start.ReliefRules.ReliefRulesMaintainerStartView, ViewModel.Start.ReliefRules.ReliefRulesMaintainerStartViewModel>("CrewMaintenance", "ReliefRulesMaintainerStartView");
            moduleService.RegisterView<View.Start.ReliefRules.AddEditReliefRuleDialogView, ViewModel.Start.ReliefRules.AddEditReliefRuleDialogViewModel>("CrewMaintenance", "AddEditReliefRuleDialogView");
            moduleService.RegisterView<View.Start.CombinedExperience.AddEditCombinedExperienceDialogView, ViewModel.Start.CombinedExperience.AddEditCombinedExperienceDialogViewModel>("CrewMaintenance", "AddEditCombinedExperienceDialogView");
            //RunOptimiser
            moduleService.RegisterView<View.Start.RunOptimiser.RunOptimiserDefaultValuesMaintainerView, ViewModel.Start.RunOptimiser.RunOptimiserDefaultValuesMaintainerViewModel>("CrewMaintenance", "RunOptimiserDefaultValuesMaintainerView");
            // The travel cost, expected wages, port crew change cost, engine category and salary
            // transfer letter maintainers follow, each as one view with its view model. For the
            // expected wages view, both the type name and the key start with "Crew".
            moduleService.RegisterView<View.Start.TravelCostMaintainer.TravelCostMaintainerStartView, ViewModel.Start.TravelCostMaintainer.TravelCostMaintainerStartViewModel>("CrewMaintenance", "TravelCostMaintainerStartView");
            moduleService.RegisterView<View.Start.ExpectedWagesMaintainer.CrewExpectedWagesMaintainerView, ViewModel.Start.ExpectedWagesMaintainer.CrewExpectedWagesMaintainerViewModel>("CrewMaintenance", "CrewExpectedWagesMaintainerView");
            moduleService.RegisterView<View.Start.PortCrewChangeCostMaintainer.PortCrewChangeCostMaintainerStartView, ViewModel.Start.PortCrewChangeCostMaintainer.PortCrewChangeCostMaintainerStartViewModel>("CrewMaintenance", "PortCrewChangeCostMaintainerStartView");
            moduleService.RegisterView<View.Start.EngineCategoryMaintainer.EngineCategoryMaintainerStartView, ViewModel.Start.EngineCategoryMaintainer.EngineCategoryMaintainerStartViewModel>("CrewMaintenance", "EngineCategoryMaintainerStartView");
            moduleService.RegisterView<View.Start.SalaryTransferLetterMaintainer.SalaryTransferLetterMaintainerStartView, ViewModel.Start.SalaryTransferLetterMaintainer.SalaryTransferLetterMaintainerStartViewModel>("CrewMaintenance", "SalaryTransferLetterMaintainerStartView");

            //ComplianceRuleMgmt
            moduleService.RegisterView<View.Start.ComplianceTemplateMaintainer.ComplianceTemplateMaintainerStartView, ViewModel.Start.ComplianceTemplateMaintainer.ComplianceTemplateMaintainerStartViewModel>("CrewMaintenance", "ComplianceTemplateMaintainerStartView");
            // Two compliance template groups are registered: this ComplianceTemplateMaintainer
            // set, and the CrewComplianceTemplateMaintainer set below, whose type names start with
            // "New". Their template keys differ, for example AddEditComplianceTemplateView versus
            // NewAddEditComplianceTemplateView.
            moduleService.RegisterView<View.Start.ComplianceTemplateMaintainer.AddEditComplianceTemplateView, ViewModel.Start.ComplianceTemplateMaintainer.AddEditComplianceTemplateViewModel>("CrewMaintenance", "AddEditComplianceTemplateView");
            moduleService.RegisterView<View.Start.ComplianceTemplateMaintainer.CopyComplianceTemplateDialogView, ViewModel.Start.ComplianceTemplateMaintainer.CopyComplianceTemplateDialogViewModel>("CrewMaintenance", "CopyComplianceTemplateDialogView");
            moduleService.RegisterView<View.Start.ComplianceTemplateMaintainer.Mapping.AddEditComplianceTemplateMappingItemDetailView, ViewModel.Start.ComplianceTemplateMaintainer.Mapping.AddEditComplianceTemplateMappingItemDetailViewModel>("CrewMaintenance", "AddEditComplianceTemplateMappingItemDetailView");

            moduleService.RegisterView<View.Start.CrewComplianceTemplateMaintainer.NewAddEditComplianceTemplateView, ViewModel.Start.CrewComplianceTemplateMaintainer.NewAddEditComplianceTemplateViewModel>("CrewMaintenance", "NewAddEditComplianceTemplateView");
            // The key drops the "New" prefix of NewCopyComplianceRuleDialogView, so
            // "CopyComplianceRuleDialogView" is the string that identifies this dialog.
            moduleService.RegisterView<View.Start.CrewComplianceTemplateMaintainer.RuleMaintainer.NewCopyComplianceRuleDialogView, ViewModel.Start.CrewComplianceTemplateMaintainer.RuleMaintainer.NewCopyComplianceRuleDialogViewModel>("CrewMaintenance", "CopyComplianceRuleDialogView");
            // This key ends in "DialogView" and has no "New" prefix, while the type is
            // NewAddEditComplianceRuleView. The key string, not the type name, is what gets
            // registered.
            moduleService.RegisterView<View.Start.CrewComplianceTemplateMaintainer.RuleMaintainer.NewAddEditComplianceRuleView, ViewModel.Start.CrewComplianceTemplateMaintainer.RuleMaintainer.NewAddEditComplianceRuleViewModel>("CrewMaintenance", "AddEditComplianceRuleDialogView");
            moduleService.RegisterView<View.Start.CrewComplianceTemplateMaintainer.NewCopyComplianceTemplateDialogView, ViewModel.Start.CrewComplianceTemplateMaintainer.NewCopyComplianceTemplateDialogViewModel>("CrewMaintenance", "NewCopyComplianceTemplateDialogView");
            moduleService.RegisterView<View.Start.CrewComplianceTemplateMaintainer.Mapping.NewAddEditComplianceTemplateMappingItemDetailView, ViewModel.Start.CrewComplianceTemplateMaintainer.Mapping.NewAddEditComplianceTemplateMappingItemDetailViewModel>("CrewMaintenance", "NewAddEditComplianceTemplateMappingItemDetailView");

            //Expenses
            moduleService.RegisterView<View.Start.ExpensesModule.CrewExpensesStartView, ViewModel.Start.ExpensesModule.CrewExpensesStartViewModel>("CrewMaintenance", "CrewExpensesStartView");
            // After the expenses start view, the expense screens pair views from the
            // ExpensesModule.SubViews namespaces with view models from the matching SubViewModels
            // namespaces. They cover line-item rejection, expense details, attachment download,
            // and the add and view attachment navigation views.
            moduleService.RegisterView<View.Start.ExpensesModule.SubViews.CrewExpenseLineItemRejectView, ViewModel.Start.ExpensesModule.SubViewModels.CrewExpenseLineItemRejectViewModel>("CrewMaintenance", "CrewExpenseLineItemRejectView");
            moduleService.RegisterView<View.Start.ExpensesModule.SubViews.AddCrewExpense.AddCrewExpenseDetailsDialogView, ViewModel.Start.ExpensesModule.SubViewModels.AddCrewExpense.AddCrewExpenseDetailsDialogViewModel>("CrewMaintenance", "AddCrewExpenseDetailsDialogView");
            moduleService.RegisterView<View.Start.ExpensesModule.SubViews.DownloadAttachmentsView, ViewModel.Start.ExpensesModule.SubViewModels.DownloadAttachmentsViewModel>("CrewMaintenance", "DownloadAttachmentsView");
            moduleService.RegisterView<View.Start.ExpensesModule.SubViews.ExpenseAttachments.AddCrewExpenseAttachmentsNavigationView, ViewModel.Start.ExpensesModule.SubViewModels.ExpenseAttachments.AddCrewExpenseAttachmentsNavigationViewModel>("CrewMaintenance", "AddCrewExpenseAttachmentsNavigationView");
            moduleService.RegisterView<View.Start.ExpensesModule.SubViews.ExpenseAttachments.ViewCrewExpenseAttachmentsNavigationView, ViewModel.Start.ExpensesModule.SubViewModels.ExpenseAttachments.ViewCrewExpenseAttachmentsNavigationViewModel>("CrewMaintenance", "ViewCrewExpenseAttachmentsNavigationView");

            //Appraisal Question Library
            moduleService.RegisterView<View.Start.AppraisalMaintainer.AppraisalQuestionLibrary.AppraisalQuestionAnswerLibraryView, ViewModel.Start.AppraisalMaintainer.AppraisalQuestionLibrary.AppraisalQuestionAnswerLibraryViewModel>("CrewMaintenance", "AppraisalQuestionLibraryView");
            // On the line above, the key "AppraisalQuestionLibraryView" registers the type
            // AppraisalQuestionAnswerLibraryView, so that key and type name differ. The question,
            // answer list and mapped question views here use keys equal to their type names.
            moduleService.RegisterView<View.Start.AppraisalMaintainer.AppraisalQuestionLibrary.AddEditAppraisalQuestionView, ViewModel.Start.AppraisalMaintainer.AppraisalQuestionLibrary.AddEditAppraisalQuestionViewModel>("CrewMaintenance", "AddEditAppraisalQuestionView");
            moduleService.RegisterView<View.Start.AppraisalMaintainer.AppraisalQuestionLibrary.AddEditAppraisalAnswerListView, ViewModel.Start.AppraisalMaintainer.AppraisalQuestionLibrary.AddEditAppraisalAnswerListViewModel>("CrewMaintenance", "AddEditAppraisalAnswerListView");
            moduleService.RegisterView<View.Start.AppraisalMaintainer.AppraisalQuestionLibrary.MappedQuestionsToAnswerView, ViewModel.Start.AppraisalMaintainer.AppraisalQuestionLibrary.MappedQuestionsToAnswerViewModel>("CrewMaintenance", "MappedQuestionsToAnswerView");
            // MapAppraisalQuestionsView is taken from the AppraisalMaintainer namespace itself,
            // not from its AppraisalQuestionLibrary sub-namespace like the views just above.
            moduleService.RegisterView<View.Start.AppraisalMaintainer.MapAppraisalQuestionsView, ViewModel.Start.AppraisalMaintainer.MapAppraisalQuestionsViewModel>("CrewMaintenance", "MapAppraisalQuestionsView");


            //Attachment
            moduleService.RegisterView<View.Start.Attachment.AttachmentAddView, ViewModel.Start.Attachment.AttachmentNavigationViewModel>("CrewMaintenance", "CrewMaintenanceAttachmentAddView");

            //Letter Template
            moduleService.RegisterView<View.Start.LetterTemplateMaintainer.LetterTemplateMaintainerStartView, ViewModel.Start.LetterTemplateMaintainer.LetterTemplateMaintainerStartViewModel>("CrewMaintenance", "LetterTemplateMaintainerStartView");
            // The letter template group has the start view above and dialogs for viewing, adding
            // and editing letter template types and for adding a letter template. Each dialog is
            // registered with its view model.
            moduleService.RegisterView<View.Start.LetterTemplateMaintainer.ViewLetterTemplateTypeDialogView, ViewModel.Start.LetterTemplateMaintainer.ViewLetterTemplateTypeDialogViewModel>("CrewMaintenance", "ViewLetterTemplateTypeDialogView");
            moduleService.RegisterView<View.Start.LetterTemplateMaintainer.AddEditLetterTemplateTypeDialogView, ViewModel.Start.LetterTemplateMaintainer.AddEditLetterTemplateTypeDialogViewModel>("CrewMaintenance", "AddEditLetterTemplateTypeDialogView");
            moduleService.RegisterView<View.Start.LetterTemplateMaintainer.AddLetterTemplateDialogView, ViewModel.Start.LetterTemplateMaintainer.AddLetterTemplateDialogViewModel>("CrewMaintenance", "AddLetterTemplateDialogView");

            // Crew Expense Assigned Coy Page
            moduleService.RegisterView<View.Start.ExpensesModule.SubViews.CrewExpenseUserAssignedCoysDialogView, ViewModel.Start.ExpensesModule.SubViewModels.CrewExpenseUserAssignedCoysDialogViewModel>("CrewMaintenance", "CrewExpenseUserAssignedCoysDialogView");

            //Crew Expense Mapping
            moduleService.RegisterView<View.Start.ExpensesModule.SubViews.ExpensePayRunIdDialogView, ViewModel.Start.ExpensesModule.SubViewModels.ExpensePayRunIdDialogViewModel>("CrewMaintenance", "ExpensePayRunIdDialogView");
            // "Dailog" is spelled the same way in the view name, view model name and key of both
            // category mapping dialogs, so a lookup must use that spelling.
            moduleService.RegisterView<View.Start.ExpensesModule.SubViews.ExpenseCategoryMapping.ExpenseCategoryMappingDetailsDailogView, ViewModel.Start.ExpensesModule.SubViewModels.ExpenseCategoryMapping.ExpenseCategoryMappingDetailsDailogViewModel>("CrewMaintenance", "ExpenseCategoryMappingDetailsDailogView");
            moduleService.RegisterView<View.Start.ExpensesModule.SubViews.ExpenseCategoryMapping.AddEditCategoryMappingDetailsDailogView, ViewModel.Start.ExpensesModule.SubViewModels.ExpenseCategoryMapping.AddEditCategoryMappingDetailsDailogViewModel>("CrewMaintenance", "AddEditCategoryMappingDetailsDailogView");

            //PortAirport Maintainer
            moduleService.RegisterView<View.Start.PortAirportMaintainer.PortAirportMaintainerView, ViewModel.Start.PortAirportMaintainer.PortAirportMaintainerViewModel>("CrewMaintenance", "PortAirportMaintainerView");
            // The port airport group is a maintainer view plus an add-edit dialog for mapped
            // entries, both registered with view models.
            moduleService.RegisterView<View.Start.PortAirportMaintainer.AddEditPortAirportMappedDialogView, ViewModel.Start.PortAirportMaintainer.AddEditPortAirportMappedDialogViewModel>("CrewMaintenance", "AddEditPortAirportMappedDialogView");

            //Attribute Maintainer
            moduleService.RegisterView<View.Start.AttributeMaintainer.AttributeMaintainerStartView>("CrewMaintenance", "AttributeMaintainerStartView");
            // The attribute start view on the line above is the only single-type registration in
            // this method written with its full View.Start path instead of an imported name. The
            // attribute group and attribute type dialogs here get view models.
            moduleService.RegisterView<View.Start.AttributeMaintainer.AddEditAttributeGroupView, ViewModel.Start.AttributeMaintainer.AddEditAttributeGroupViewModel>("CrewMaintenance", "AddEditAttributeGroupView");
            moduleService.RegisterView<View.Start.AttributeMaintainer.AddEditAttributeTypeView, ViewModel.Start.AttributeMaintainer.AddEditAttributeTypeViewModel>("CrewMaintenance", "AddEditAttributeTypeView");

            //Travel
            moduleService.RegisterView<View.Start.TravelCostMaintainer.CopyTravelCostMaintainer.TravelCostMaintainerCopyStartView, ViewModel.Start.TravelCostMaintainer.CopyTravelCostMaintainer.TravelCostMaintainerCopyStartViewModel>("CrewMaintenance", "TravelCostMaintainerCopyStartView");
            // The copy-travel-cost views live under TravelCostMaintainer.CopyTravelCostMaintainer
            // and are registered separately from the main travel cost start view.
            moduleService.RegisterView<View.Start.TravelCostMaintainer.CopyTravelCostMaintainer.TravelCostMaintainerAddEditView, ViewModel.Start.TravelCostMaintainer.CopyTravelCostMaintainer.TravelCostMaintainerAddEditViewModel>("CrewMaintenance", "TravelCostMaintainerAddEditView");

            //EngineCategory 
            moduleService.RegisterView<View.Start.EngineCategoryMaintainer.MapEngineModelDialogView, ViewModel.Start.EngineCategoryMaintainer.MapEngineModelDialogViewModel>("CrewMaintenance", "MapEngineModelDialogView");

            // This view model comes from the ExpensesModule.Data namespace, while the other
            // expense dialogs take theirs from SubViewModels.
            moduleService.RegisterView<View.Start.ExpensesModule.SubViews.LineDetailsLogsDialogView, ViewModel.Start.ExpensesModule.Data.LineDetailsLogsDialogViewModel>("CrewMaintenance", "LineDetailsLogsDialogView");
            // The wage scale add and copy dialogs, and the rank equivalence dialog below, use
            // short type names resolved through the using directives at the top.
            moduleService.RegisterView<AddWageScaleMaintainerDialogView, AddWageScaleMaintainerDialogViewModel>("CrewMaintenance", "AddWageScaleMaintainerDialogView");
            moduleService.RegisterView<CopyWageScaleMaintainerDialogView, CopyWageScaleMaintainerDialogViewModel>("CrewMaintenance", "CopyWageScaleMaintainerDialogView");
            // The key reads "MapRankEquivalenceDialogView", while the types are
            // MapRankEquivalentDialogView and MapRankEquivalentDialogViewModel. Code that requests
            // this dialog uses the key's spelling.
            moduleService.RegisterView<MapRankEquivalentDialogView, MapRankEquivalentDialogViewModel>("CrewMaintenance", "MapRankEquivalenceDialogView");
        }


    }
}
