using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.CrewMaintenance
{
    /// <summary>
    /// The navigation of the CrewMaintenance area: each method opens the registered view its name stands for.
    /// </summary>
    public class CrewMaintenanceNavigation : BaseModuleNavigation, ICrewMaintenanceNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public CrewMaintenanceNavigation(IModuleService moduleService)
            : base("CrewMaintenance", moduleService)
        {
        }

        /// <inheritdoc />
        public void CrewMaintainanceNavigateDocumentMaintainer()
        {
            Navigate(nameof(CrewMaintainanceNavigateDocumentMaintainer));
        }

        /// <inheritdoc />
        public void CrewMaintainanceNavigateRankMaintainer()
        {
            Navigate(nameof(CrewMaintainanceNavigateRankMaintainer));
        }

        /// <inheritdoc />
        public void CrewMaintainenceRankMaintainerAddEditDailogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(CrewMaintainenceRankMaintainerAddEditDailogView), navigationContext, value);
        }

        /// <inheritdoc />
        public void CrewingNavigateAddContract(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(CrewingNavigateAddContract), navigationContext);
        }

        /// <inheritdoc />
        public void CrewingNavigateAddContractTemplate(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(CrewingNavigateAddContractTemplate), navigationContext);
        }

        /// <inheritdoc />
        public void CrewingNavigateAddCrewDocumentGroupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(CrewingNavigateAddCrewDocumentGroupView), navigationContext);
        }

        /// <inheritdoc />
        public void CrewingNavigateAddCrewPoolDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(CrewingNavigateAddCrewPoolDetail), navigationContext, value);
        }

        /// <inheritdoc />
        public void CrewingNavigateAddEditDepartment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, bool editMode)
        {
            Navigate(nameof(CrewingNavigateAddEditDepartment), navigationContext, text, editMode);
        }

        /// <inheritdoc />
        public void CrewingNavigateAddFleetDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(CrewingNavigateAddFleetDialogView), navigationContext);
        }

        /// <inheritdoc />
        public void CrewingNavigateAddPayscaleTemplate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value = default)
        {
            Navigate(nameof(CrewingNavigateAddPayscaleTemplate), navigationContext, value);
        }

        /// <inheritdoc />
        public void CrewingNavigateCrewPoolVesselConfiguration(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(CrewingNavigateCrewPoolVesselConfiguration), navigationContext);
        }

        /// <inheritdoc />
        public void CrewingNavigateDocMaintainerAddEditDocument(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text)
        {
            Navigate(nameof(CrewingNavigateDocMaintainerAddEditDocument), navigationContext, value, text);
        }

        /// <inheritdoc />
        public void NavigateAddAttachment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.IEnumerable<string> items, EvraTo.Framework.Common.ModuleNavigation.CrewMaintenance.CrewMaintenanceAttachmentParameter parameter, System.Delegate callback, System.Delegate callback2 = default, object value = default)
        {
            Navigate(nameof(NavigateAddAttachment), navigationContext, items, parameter, callback, callback2, value);
        }

        /// <inheritdoc />
        public void NavigateAddCrewExpenseAttachments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.AttachmentParameters parameter, System.Collections.Generic.IEnumerable<string> items, object value, object value2, int number, int number2)
        {
            Navigate(nameof(NavigateAddCrewExpenseAttachments), navigationContext, parameter, items, value, value2, number, number2);
        }

        /// <inheritdoc />
        public void NavigateAddCrewExpenseDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, int number = default, object value = default)
        {
            Navigate(nameof(NavigateAddCrewExpenseDetailsDialogView), navigationContext, number, value);
        }

        /// <inheritdoc />
        public void NavigateAddEditAppraisalAnswerListView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2)
        {
            Navigate(nameof(NavigateAddEditAppraisalAnswerListView), navigationContext, value, value2);
        }

        /// <inheritdoc />
        public void NavigateAddEditAppraisalQuestionView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, bool flag)
        {
            Navigate(nameof(NavigateAddEditAppraisalQuestionView), navigationContext, value, text, flag);
        }

        /// <inheritdoc />
        public void NavigateAddEditCombinedExperienceDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateAddEditCombinedExperienceDialogView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateAddEditComplianceRuleDialogViewView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, int? ruleId, System.Delegate callback)
        {
            Navigate(nameof(NavigateAddEditComplianceRuleDialogViewView), navigationContext, new System.Collections.Generic.Dictionary<string, object> { { "RuleId", ruleId }, { "OnSaveExecuted", callback } });
        }

        /// <inheritdoc />
        public void NavigateAddEditComplianceTemplateDailogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, bool flag, System.Delegate callback)
        {
            Navigate(nameof(NavigateAddEditComplianceTemplateDailogView), navigationContext, value, flag, callback);
        }

        /// <inheritdoc />
        public void NavigateAddEditComplianceTemplateMappingItemDetailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback)
        {
            Navigate(nameof(NavigateAddEditComplianceTemplateMappingItemDetailView), navigationContext, value, callback);
        }

        /// <inheritdoc />
        public void NavigateAddEditExpenseCategoryMappingDetailsDailogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback)
        {
            Navigate(nameof(NavigateAddEditExpenseCategoryMappingDetailsDailogView), navigationContext, value, callback);
        }

        /// <inheritdoc />
        public void NavigateAddEditReliefRuleTemplateDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateAddEditReliefRuleTemplateDialogView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateAppraisalQuestionLibraryView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateAppraisalQuestionLibraryView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateCopyComplianceRuleDialogViewView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Collections.Generic.List<string> items, System.Delegate callback)
        {
            Navigate(nameof(NavigateCopyComplianceRuleDialogViewView), navigationContext, new System.Collections.Generic.Dictionary<string, object> { { "SelectedItem", value }, { "RuleName", items }, { "OnSaveExecuted", callback } });
        }

        /// <inheritdoc />
        public void NavigateCopyComplianceTemplateDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback)
        {
            Navigate(nameof(NavigateCopyComplianceTemplateDialogView), navigationContext, value, callback);
        }

        /// <inheritdoc />
        public void NavigateCrewExpenseCategoryMappingDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateCrewExpenseCategoryMappingDetailsDialogView), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateCrewExpenseUserAssignedCoysDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateCrewExpenseUserAssignedCoysDialogView), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateDownloadAttachmentsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateDownloadAttachmentsView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateEditAppraisalScale(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate(nameof(NavigateEditAppraisalScale), navigationContext, text);
        }

        /// <inheritdoc />
        public void NavigateExpenseLineItemRejectView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, bool flag, System.Collections.Generic.List<string> items, System.Delegate callback)
        {
            Navigate(nameof(NavigateExpenseLineItemRejectView), navigationContext, value, flag, items, callback);
        }

        /// <inheritdoc />
        public void NavigateExpensePayRunIdDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<int> items, System.Delegate callback)
        {
            Navigate(nameof(NavigateExpensePayRunIdDialogView), navigationContext, items, callback);
        }

        /// <inheritdoc />
        public void NavigateLetterMaintainerAddEditTypeView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Delegate callback)
        {
            Navigate(nameof(NavigateLetterMaintainerAddEditTypeView), navigationContext, text, callback);
        }

        /// <inheritdoc />
        public void NavigateLetterMaintainerAddTemplateView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback)
        {
            Navigate(nameof(NavigateLetterMaintainerAddTemplateView), navigationContext, callback);
        }

        /// <inheritdoc />
        public void NavigateLetterMaintainerManageTypeView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback)
        {
            Navigate(nameof(NavigateLetterMaintainerManageTypeView), navigationContext, callback);
        }

        /// <inheritdoc />
        public void NavigateNewAddEditComplianceTemplateDailogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, bool flag, System.Delegate callback)
        {
            Navigate(nameof(NavigateNewAddEditComplianceTemplateDailogView), navigationContext, value, flag, callback);
        }

        /// <inheritdoc />
        public void NavigateNewAddEditComplianceTemplateMappingItemDetailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback)
        {
            Navigate(nameof(NavigateNewAddEditComplianceTemplateMappingItemDetailView), navigationContext, value, callback);
        }

        /// <inheritdoc />
        public void NavigateNewCopyComplianceTemplateDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Collections.Generic.List<string> items, System.Delegate callback)
        {
            Navigate(nameof(NavigateNewCopyComplianceTemplateDialogView), navigationContext, value, items, callback);
        }

        /// <inheritdoc />
        public void NavigateToAddAppraisalForm(EvraTo.Framework.Common.Services.INavigationContext navigationContext, bool flag)
        {
            Navigate(nameof(NavigateToAddAppraisalForm), navigationContext, flag);
        }

        /// <inheritdoc />
        public void NavigateToAddEditAttributeGroupDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToAddEditAttributeGroupDialogView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToAddEditAttributeTypeDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2)
        {
            Navigate(nameof(NavigateToAddEditAttributeTypeDialogView), navigationContext, text, text2);
        }

        /// <inheritdoc />
        public void NavigateToAddEditPortAirportMappedDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3, System.Delegate callback)
        {
            Navigate(nameof(NavigateToAddEditPortAirportMappedDialogView), navigationContext, value, value2, value3, callback);
        }

        /// <inheritdoc />
        public void NavigateToAddEditSectionView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.CrewMaintenance.CrewMaintenanceStartParameter parameter)
        {
            Navigate(nameof(NavigateToAddEditSectionView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditTravelCostDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items, System.Delegate callback)
        {
            Navigate(nameof(NavigateToAddEditTravelCostDialogView), navigationContext, items, callback);
        }

        /// <inheritdoc />
        public void NavigateToAddSubSection(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> items, object value, object value2, object value3, object value4, string text, bool flag = default)
        {
            Navigate(nameof(NavigateToAddSubSection), navigationContext, items, value, value2, value3, value4, text, flag);
        }

        /// <inheritdoc />
        public void NavigateToAddWageScaleMaintainerDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback)
        {
            Navigate(nameof(NavigateToAddWageScaleMaintainerDialogView), navigationContext, callback);
        }

        /// <inheritdoc />
        public void NavigateToAppraisalSystem(object value, bool flag, bool flag2, bool flag3)
        {
            Navigate(nameof(NavigateToAppraisalSystem), value, flag, flag2, flag3);
        }

        /// <inheritdoc />
        public void NavigateToCopyTravelCostMaintainer(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateToCopyTravelCostMaintainer), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateToCopyWageScaleMaintainerDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Delegate callback)
        {
            Navigate(nameof(NavigateToCopyWageScaleMaintainerDialogView), navigationContext, text, callback);
        }

        /// <inheritdoc />
        public void NavigateToFormPreview(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate(nameof(NavigateToFormPreview), navigationContext, text);
        }

        /// <inheritdoc />
        public void NavigateToLineDetailsLogsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToLineDetailsLogsDialogView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToMapAppraisalQuestionsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.CrewMaintenance.CrewMaintenanceStartParameter parameter)
        {
            Navigate(nameof(NavigateToMapAppraisalQuestionsView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMapClientView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, bool flag)
        {
            Navigate(nameof(NavigateToMapClientView), navigationContext, value, flag);
        }

        /// <inheritdoc />
        public void NavigateToMapEngineModelDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, System.Delegate callback)
        {
            Navigate(nameof(NavigateToMapEngineModelDialogView), navigationContext, text, text2, callback);
        }

        /// <inheritdoc />
        public void NavigateToMapRank(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateToMapRank), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateToMapRankEquivalentDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.Model.Crew.PayscaleHeaderDetails payscaleHeaderDetails, System.Collections.Generic.List<string> items, string text, System.Delegate callback)
        {
            Navigate(nameof(NavigateToMapRankEquivalentDialogView), navigationContext, payscaleHeaderDetails, items, text, callback);
        }

        /// <inheritdoc />
        public void NavigateToMappedQuestionToAnswerView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.CrewMaintenance.CrewMaintenanceStartParameter parameter)
        {
            Navigate(nameof(NavigateToMappedQuestionToAnswerView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateViewCrewExpenseAttachmentsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateViewCrewExpenseAttachmentsDialogView), navigationContext, value);
        }
    }
}
