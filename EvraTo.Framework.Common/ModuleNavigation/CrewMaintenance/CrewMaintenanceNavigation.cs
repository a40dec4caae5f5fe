using System.Collections.Generic;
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
            NavigateToView("CrewMaintenance", "DocumentMaintainerStartView");
        }

        /// <inheritdoc />
        public void CrewMaintainanceNavigateRankMaintainer()
        {
            NavigateToView("CrewMaintenance", "RankMaintainerStartView");
        }

        /// <inheritdoc />
        public void CrewMaintainenceRankMaintainerAddEditDailogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("CrewMaintenance", "AddEditRankDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void CrewingNavigateAddContract(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("CrewMaintenance", "AddContractView", navigationContext);
        }

        /// <inheritdoc />
        public void CrewingNavigateAddContractTemplate(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("CrewMaintenance", "AddContractTemplateView", navigationContext);
        }

        /// <inheritdoc />
        public void CrewingNavigateAddCrewDocumentGroupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("CrewMaintenance", "AddCrewDocumentGroupView", navigationContext);
        }

        /// <inheritdoc />
        public void CrewingNavigateAddCrewPoolDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("CrewMaintenance", "AddCrewPoolDetailView", navigationContext, value);
        }

        /// <inheritdoc />
        public void CrewingNavigateAddEditDepartment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, bool editMode)
        {
            NavigateToView("CrewMaintenance", "AddEditDepartmentDialogView", navigationContext, new Dictionary<string, object> { { "departmentId", text }, { "IsEdit", editMode } });
        }

        /// <inheritdoc />
        public void CrewingNavigateAddFleetDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("CrewMaintenance", "AddFleetDialogView", navigationContext);
        }

        /// <inheritdoc />
        public void CrewingNavigateAddPayscaleTemplate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value = default)
        {
            NavigateToView("CrewMaintenance", "AddPayscaleTemplateView", navigationContext, new Dictionary<string, object> { { "SelectedItems", value } });
        }

        /// <inheritdoc />
        public void CrewingNavigateCrewPoolVesselConfiguration(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("CrewMaintenance", "CrewPoolVesselConfigurationStartView", navigationContext);
        }

        /// <inheritdoc />
        public void CrewingNavigateDocMaintainerAddEditDocument(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text)
        {
            NavigateToView("CrewMaintenance", "AddEditDocumentDialogView", navigationContext, new Dictionary<string, object> { { "Entity", value }, { "DocumentGroupId", text } });
        }

        /// <inheritdoc />
        public void NavigateAddAttachment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.IEnumerable<string> items, EvraTo.Framework.Common.ModuleNavigation.CrewMaintenance.CrewMaintenanceAttachmentParameter parameter, System.Delegate callback, System.Delegate callback2 = default, object value = default)
        {
            var arguments = new Dictionary<string, object> { { "Files", items == null ? null : new List<string>(items) }, { "AttachmentParameter", parameter }, { "SaveAction", callback }, { "LocalSaveAction", callback2 } };
            if (value != null)
            {
                arguments.Add("Entity", value);
            }

            NavigateToView("CrewMaintenance", "CrewMaintenanceAttachmentAddView", navigationContext, arguments);
        }

        /// <inheritdoc />
        public void NavigateAddCrewExpenseAttachments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.AttachmentParameters parameter, System.Collections.Generic.IEnumerable<string> items, object value, object value2, int number, int number2)
        {
            NavigateToView("CrewMaintenance", "AddCrewExpenseAttachmentsNavigationView", navigationContext, new Dictionary<string, object> { { "Parameters", parameter }, { "FilesToUpload", items == null ? null : new List<string>(items) }, { "ParentNavigationIdKey", value }, { "DocumentId", value2 }, { "ExpenseDetailId", number }, { "AttachmentCount", number2 } });
        }

        /// <inheritdoc />
        public void NavigateAddCrewExpenseDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, int number = default, object value = default)
        {
            NavigateToView("CrewMaintenance", "AddCrewExpenseDetailsDialogView", navigationContext, new Dictionary<string, object> { { "ExpenseHeaderId", number }, { "CrewExpenseLineItems", value } });
        }

        /// <inheritdoc />
        public void NavigateAddEditAppraisalAnswerListView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2)
        {
            NavigateToView("CrewMaintenance", "AddEditAppraisalAnswerListView", navigationContext, new Dictionary<string, object> { { "ParentId", value }, { "AnswerListId", value2 } });
        }

        /// <inheritdoc />
        public void NavigateAddEditAppraisalQuestionView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, bool flag)
        {
            NavigateToView("CrewMaintenance", "AddEditAppraisalQuestionView", navigationContext, new Dictionary<string, object> { { "ParentId", value }, { "QuestionListId", text }, { "IsViewMode", flag } });
        }

        /// <inheritdoc />
        public void NavigateAddEditCombinedExperienceDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("CrewMaintenance", "AddEditCombinedExperienceDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateAddEditComplianceRuleDialogViewView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, int? ruleId, System.Delegate callback)
        {
            NavigateToView("CrewMaintenance", "AddEditComplianceRuleDialogView", navigationContext, new System.Collections.Generic.Dictionary<string, object> { { "RuleId", ruleId }, { "OnSaveExecuted", callback } });
        }

        /// <inheritdoc />
        public void NavigateAddEditComplianceTemplateDailogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, bool flag, System.Delegate callback)
        {
            NavigateToView("CrewMaintenance", "AddEditComplianceTemplateView", navigationContext, new Dictionary<string, object> { { "ComplianceTemplate", value }, { "IsForCopy", flag }, { "OnSaveExecuted", callback } });
        }

        /// <inheritdoc />
        public void NavigateAddEditComplianceTemplateMappingItemDetailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback)
        {
            NavigateToView("CrewMaintenance", "AddEditComplianceTemplateMappingItemDetailView", navigationContext, new Dictionary<string, object> { { "Entity", value }, { "OnCloseCompliancePopup", callback } });
        }

        /// <inheritdoc />
        public void NavigateAddEditExpenseCategoryMappingDetailsDailogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback)
        {
            NavigateToView("CrewMaintenance", "AddEditCategoryMappingDetailsDailogView", navigationContext, new Dictionary<string, object> { { "ExpenseCategoryMappingEntity", value }, { "OnSaveExecuted", callback } });
        }

        /// <inheritdoc />
        public void NavigateAddEditReliefRuleTemplateDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("CrewMaintenance", "AddEditReliefRuleDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateAppraisalQuestionLibraryView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("CrewMaintenance", "AppraisalQuestionLibraryView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateCopyComplianceRuleDialogViewView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Collections.Generic.List<string> items, System.Delegate callback)
        {
            NavigateToView("CrewMaintenance", "CopyComplianceRuleDialogView", navigationContext, new System.Collections.Generic.Dictionary<string, object> { { "SelectedItem", value }, { "RuleName", items }, { "OnSaveExecuted", callback } });
        }

        /// <inheritdoc />
        public void NavigateCopyComplianceTemplateDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback)
        {
            NavigateToView("CrewMaintenance", "CopyComplianceTemplateDialogView", navigationContext, new Dictionary<string, object> { { "ComplianceTemplate", value }, { "OnSaveExecuted", callback } });
        }

        /// <inheritdoc />
        public void NavigateCrewExpenseCategoryMappingDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("CrewMaintenance", "ExpenseCategoryMappingDetailsDailogView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateCrewExpenseUserAssignedCoysDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("CrewMaintenance", "CrewExpenseUserAssignedCoysDialogView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateDownloadAttachmentsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("CrewMaintenance", "DownloadAttachmentsView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateEditAppraisalScale(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("CrewMaintenance", "EditAppraisalScaleNavigationView", navigationContext, text);
        }

        /// <inheritdoc />
        public void NavigateExpenseLineItemRejectView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, bool flag, System.Collections.Generic.List<string> items, System.Delegate callback)
        {
            NavigateToView("CrewMaintenance", "CrewExpenseLineItemRejectView", navigationContext, new Dictionary<string, object> { { "CrewExpenseLineItems", value }, { "IsCorrectionRequired", flag }, { "CrewId", items }, { "CrewExpenseRefeshAction", callback } });
        }

        /// <inheritdoc />
        public void NavigateExpensePayRunIdDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<int> items, System.Delegate callback)
        {
            NavigateToView("CrewMaintenance", "ExpensePayRunIdDialogView", navigationContext, new Dictionary<string, object> { { "HeaderIds", items }, { "SaveAction", callback } });
        }

        /// <inheritdoc />
        public void NavigateLetterMaintainerAddEditTypeView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Delegate callback)
        {
            NavigateToView("CrewMaintenance", "AddEditLetterTemplateTypeDialogView", navigationContext, new Dictionary<string, object> { { "FttId", text }, { "OnSaveExecuted", callback } });
        }

        /// <inheritdoc />
        public void NavigateLetterMaintainerAddTemplateView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback)
        {
            NavigateToView("CrewMaintenance", "AddLetterTemplateDialogView", navigationContext, callback);
        }

        /// <inheritdoc />
        public void NavigateLetterMaintainerManageTypeView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback)
        {
            NavigateToView("CrewMaintenance", "ViewLetterTemplateTypeDialogView", navigationContext, callback);
        }

        /// <inheritdoc />
        public void NavigateNewAddEditComplianceTemplateDailogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, bool flag, System.Delegate callback)
        {
            NavigateToView("CrewMaintenance", "NewAddEditComplianceTemplateView", navigationContext, new Dictionary<string, object> { { "ComplianceTemplate", value }, { "IsForCopy", flag }, { "OnSaveExecuted", callback } });
        }

        /// <inheritdoc />
        public void NavigateNewAddEditComplianceTemplateMappingItemDetailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback)
        {
            NavigateToView("CrewMaintenance", "NewAddEditComplianceTemplateMappingItemDetailView", navigationContext, new Dictionary<string, object> { { "Entity", value }, { "OnCloseCompliancePopup", callback } });
        }

        /// <inheritdoc />
        public void NavigateNewCopyComplianceTemplateDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Collections.Generic.List<string> items, System.Delegate callback)
        {
            NavigateToView("CrewMaintenance", "NewCopyComplianceTemplateDialogView", navigationContext, new Dictionary<string, object> { { "ComplianceTemplate", value }, { "TemplateName", items }, { "OnSaveExecuted", callback } });
        }

        /// <inheritdoc />
        public void NavigateToAddAppraisalForm(EvraTo.Framework.Common.Services.INavigationContext navigationContext, bool flag)
        {
            NavigateToView("CrewMaintenance", "AddAppraisalFormNavigationView", navigationContext, flag);
        }

        /// <inheritdoc />
        public void NavigateToAddEditAttributeGroupDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("CrewMaintenance", "AddEditAttributeGroupView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToAddEditAttributeTypeDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2)
        {
            NavigateToView("CrewMaintenance", "AddEditAttributeTypeView", navigationContext, new Dictionary<string, object> { { "AttributeGroupId", text }, { "AttributeTypeId", text2 } });
        }

        /// <inheritdoc />
        public void NavigateToAddEditPortAirportMappedDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3, System.Delegate callback)
        {
            NavigateToView("CrewMaintenance", "AddEditPortAirportMappedDialogView", navigationContext, new Dictionary<string, object> { { "PortId", value }, { "PortName", value2 }, { "PortCountrycode", value3 }, { "SaveAction", callback } });
        }

        /// <inheritdoc />
        public void NavigateToAddEditSectionView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.CrewMaintenance.CrewMaintenanceStartParameter parameter)
        {
            NavigateToView("CrewMaintenance", "AddSectionNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditTravelCostDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items, System.Delegate callback)
        {
            NavigateToView("CrewMaintenance", "TravelCostMaintainerAddEditView", navigationContext, new Dictionary<string, object>(items) { ["SaveAction"] = callback });
        }

        /// <inheritdoc />
        public void NavigateToAddSubSection(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> items, object value, object value2, object value3, object value4, string text, bool flag = default)
        {
            NavigateToView("CrewMaintenance", "AddSubSectionNavigationView", navigationContext, new Dictionary<string, object> { { "Section", items }, { "ScaleList", value }, { "SubSection", value2 }, { "FormName", value3 }, { "Version", value4 }, { "Scale", text }, { "IsEditMode", flag } });
        }

        /// <inheritdoc />
        public void NavigateToAddWageScaleMaintainerDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback)
        {
            NavigateToView("CrewMaintenance", "AddWageScaleMaintainerDialogView", navigationContext, callback);
        }

        /// <inheritdoc />
        public void NavigateToAppraisalSystem(object value, bool flag, bool flag2, bool flag3)
        {
            NavigateToView("CrewMaintenance", "AppraisalSystemView", new Dictionary<string, object> { { "FormId", value }, { "IsViewAppraisal", !flag }, { "CanMapClient", flag2 }, { "CanEditQuestion", flag3 } });
        }

        /// <inheritdoc />
        public void NavigateToCopyTravelCostMaintainer(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("CrewMaintenance", "TravelCostMaintainerCopyStartView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateToCopyWageScaleMaintainerDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Delegate callback)
        {
            NavigateToView("CrewMaintenance", "CopyWageScaleMaintainerDialogView", navigationContext, new Dictionary<string, object> { { "PayScaleHeaderId", text } });
        }

        /// <inheritdoc />
        public void NavigateToFormPreview(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("CrewMaintenance", "FormPreviewNavigationView", navigationContext, text);
        }

        /// <inheritdoc />
        public void NavigateToLineDetailsLogsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("CrewMaintenance", "LineDetailsLogsDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToMapAppraisalQuestionsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.CrewMaintenance.CrewMaintenanceStartParameter parameter)
        {
            NavigateToView("CrewMaintenance", "MapAppraisalQuestionsView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMapClientView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, bool flag)
        {
            NavigateToView("CrewMaintenance", "MapClientNavigationView", navigationContext, new Dictionary<string, object> { { "FormId", value }, { "IsViewAppraisal", !flag } });
        }

        /// <inheritdoc />
        public void NavigateToMapEngineModelDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, System.Delegate callback)
        {
            NavigateToView("CrewMaintenance", "MapEngineModelDialogView", navigationContext, new Dictionary<string, object> { { "MakerId", text }, { "MakerDescription", text2 }, { "OnSaveExecuted", callback } });
        }

        /// <inheritdoc />
        public void NavigateToMapRank(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("CrewMaintenance", "MapRankNavigationView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateToMapRankEquivalentDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.Model.Crew.PayscaleHeaderDetails payscaleHeaderDetails, System.Collections.Generic.List<string> items, string text, System.Delegate callback)
        {
            NavigateToView("CrewMaintenance", "MapRankEquivalenceDialogView", navigationContext, new Dictionary<string, object> { { "PayScaleHeaderDetails", payscaleHeaderDetails }, { "PayscaleRankIds", items }, { "PayscaleRankId", text }, { "OnSaveExecuted", callback } });
        }

        /// <inheritdoc />
        public void NavigateToMappedQuestionToAnswerView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.CrewMaintenance.CrewMaintenanceStartParameter parameter)
        {
            NavigateToView("CrewMaintenance", "MappedQuestionsToAnswerView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateViewCrewExpenseAttachmentsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("CrewMaintenance", "ViewCrewExpenseAttachmentsNavigationView", navigationContext, value);
        }
    }
}
