/*
 * Sends each CrewMaintenance navigation request to the base NavigateToView, using the module key
 * "CrewMaintenance" and a fixed view key that is often spelled differently from the method name.
 * Single values, callbacks and parameter objects go through as they are. Several values are packed
 * into a Dictionary<string, object>, and the opened view must read each key with exactly the same
 * spelling and case, because the default string comparer is case-sensitive. Some methods reshape
 * their input first: file sequences are copied into new lists, an optional Entity key is added
 * only when present, a caller's dictionary is copied and extended, and two appraisal methods store
 * the negation of their flag. The document and rank maintainer methods and
 * NavigateToAppraisalSystem pass no navigation context.
 */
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
            // Only the module and view keys are given here: there is no context and no argument.
            NavigateToView("CrewMaintenance", "DocumentMaintainerStartView");
        }

        /// <inheritdoc />
        public void CrewMaintainanceNavigateRankMaintainer()
        {
            NavigateToView("CrewMaintenance", "RankMaintainerStartView");
        }

        /// <inheritdoc />
        public void CrewMaintainenceRankMaintainerAddEditDailogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object crewRankSelectedItem)
        {
            // The selected rank item is the whole argument. Nothing here checks it, so a null item
            // reaches the view as a null argument.
            NavigateToView("CrewMaintenance", "AddEditRankDialogView", navigationContext, crewRankSelectedItem);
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
        public void CrewingNavigateAddCrewPoolDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // The parameter goes through unwrapped, so the pool detail view gets the caller's
            // object itself.
            NavigateToView("CrewMaintenance", "AddCrewPoolDetailView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void CrewingNavigateAddEditDepartment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string departmentId, bool editMode)
        {
            // Both keys are always present, and departmentId is stored even when null. The key
            // departmentId starts lower-case while IsEdit is capitalised, so the view's lookups
            // must match each one exactly.
            NavigateToView("CrewMaintenance", "AddEditDepartmentDialogView", navigationContext, new Dictionary<string, object> { { "departmentId", departmentId }, { "IsEdit", editMode } });
        }

        /// <inheritdoc />
        public void CrewingNavigateAddFleetDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("CrewMaintenance", "AddFleetDialogView", navigationContext);
        }

        /// <inheritdoc />
        public void CrewingNavigateAddPayscaleTemplate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedItems = default)
        {
            // selectedItems defaults to null, but the dictionary is still built. A call without it
            // therefore passes a SelectedItems key holding null, not a missing key or a null
            // argument.
            NavigateToView("CrewMaintenance", "AddPayscaleTemplateView", navigationContext, new Dictionary<string, object> { { "SelectedItems", selectedItems } });
        }

        /// <inheritdoc />
        public void CrewingNavigateCrewPoolVesselConfiguration(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // The start view opens inside the given context with no argument.
            NavigateToView("CrewMaintenance", "CrewPoolVesselConfigurationStartView", navigationContext);
        }

        /// <inheritdoc />
        public void CrewingNavigateDocMaintainerAddEditDocument(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object entity, string documentGroupId)
        {
            // Entity and DocumentGroupId are bundled together, and both keys exist even when their
            // values are null.
            NavigateToView("CrewMaintenance", "AddEditDocumentDialogView", navigationContext, new Dictionary<string, object> { { "Entity", entity }, { "DocumentGroupId", documentGroupId } });
        }

        /// <inheritdoc />
        public void NavigateAddAttachment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.IEnumerable<string> files, EvraTo.Framework.Common.ModuleNavigation.CrewMaintenance.CrewMaintenanceAttachmentParameter parameter, System.Delegate callback, System.Delegate callback2 = default, object entity = default)
        {
            // Files is copied into a new List<string>, so a lazy sequence such as a Select over
            // paths runs once, here. Later changes to the caller's collection do not reach this
            // list, and a null files stays null. All four keys are added even when the value is
            // null, for example LocalSaveAction when callback2 is left at its default.
            var arguments = new Dictionary<string, object> { { "Files", files == null ? null : new List<string>(files) }, { "AttachmentParameter", parameter }, { "SaveAction", callback }, { "LocalSaveAction", callback2 } };
            // Entity is added only when it is non-null, so when it is absent the key is missing
            // rather than present with null. Reading it through the dictionary indexer would then
            // throw KeyNotFoundException.
            if (entity != null)
            {
                arguments.Add("Entity", entity);
            }

            NavigateToView("CrewMaintenance", "CrewMaintenanceAttachmentAddView", navigationContext, arguments);
        }

        /// <inheritdoc />
        public void NavigateAddCrewExpenseAttachments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.AttachmentParameters parameter, System.Collections.Generic.IEnumerable<string> filesToUpload, object parentNavigationId, object documentId, int expenseDetailId, int attachmentCount)
        {
            // FilesToUpload is copied into a new list in the same way as in NavigateAddAttachment,
            // and null stays null. expenseDetailId and attachmentCount are stored as boxed ints,
            // so they must be unboxed as int; unboxing them as long throws InvalidCastException.
            NavigateToView("CrewMaintenance", "AddCrewExpenseAttachmentsNavigationView", navigationContext, new Dictionary<string, object> { { "Parameters", parameter }, { "FilesToUpload", filesToUpload == null ? null : new List<string>(filesToUpload) }, { "ParentNavigationIdKey", parentNavigationId }, { "DocumentId", documentId }, { "ExpenseDetailId", expenseDetailId }, { "AttachmentCount", attachmentCount } });
        }

        /// <inheritdoc />
        public void NavigateAddCrewExpenseDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, int expenseHeaderId = default, object crewExpenseLineItems = default)
        {
            // If both optional values are left out, ExpenseHeaderId holds 0 (the default for int)
            // and CrewExpenseLineItems holds null. A stored 0 therefore cannot be told apart from
            // an explicit header id of 0.
            NavigateToView("CrewMaintenance", "AddCrewExpenseDetailsDialogView", navigationContext, new Dictionary<string, object> { { "ExpenseHeaderId", expenseHeaderId }, { "CrewExpenseLineItems", crewExpenseLineItems } });
        }

        /// <inheritdoc />
        public void NavigateAddEditAppraisalAnswerListView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parentId, object answerListId)
        {
            NavigateToView("CrewMaintenance", "AddEditAppraisalAnswerListView", navigationContext, new Dictionary<string, object> { { "ParentId", parentId }, { "AnswerListId", answerListId } });
        }

        /// <inheritdoc />
        public void NavigateAddEditAppraisalQuestionView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parentId, string questionListId, bool isViewMode)
        {
            // IsViewMode is stored as a boxed bool next to the parent and question list ids.
            NavigateToView("CrewMaintenance", "AddEditAppraisalQuestionView", navigationContext, new Dictionary<string, object> { { "ParentId", parentId }, { "QuestionListId", questionListId }, { "IsViewMode", isViewMode } });
        }

        /// <inheritdoc />
        public void NavigateAddEditCombinedExperienceDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // The parameter is the whole argument, with no dictionary around it.
            NavigateToView("CrewMaintenance", "AddEditCombinedExperienceDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddEditComplianceRuleDialogViewView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, int? ruleId, System.Delegate callback)
        {
            // Boxing the nullable ruleId gives a boxed int for a value such as 42, or a null
            // reference for null. The view therefore finds either an int or null under RuleId.
            NavigateToView("CrewMaintenance", "AddEditComplianceRuleDialogView", navigationContext, new System.Collections.Generic.Dictionary<string, object> { { "RuleId", ruleId }, { "OnSaveExecuted", callback } });
        }

        /// <inheritdoc />
        public void NavigateAddEditComplianceTemplateDailogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object complianceTemplate, bool isForCopy, System.Delegate callback)
        {
            NavigateToView("CrewMaintenance", "AddEditComplianceTemplateView", navigationContext, new Dictionary<string, object> { { "ComplianceTemplate", complianceTemplate }, { "IsForCopy", isForCopy }, { "OnSaveExecuted", callback } });
        }

        /// <inheritdoc />
        public void NavigateAddEditComplianceTemplateMappingItemDetailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object entity, System.Delegate callback)
        {
            // This callback goes under OnCloseCompliancePopup rather than OnSaveExecuted, which
            // the other compliance dialogs use, so the view must look for that key.
            NavigateToView("CrewMaintenance", "AddEditComplianceTemplateMappingItemDetailView", navigationContext, new Dictionary<string, object> { { "Entity", entity }, { "OnCloseCompliancePopup", callback } });
        }

        /// <inheritdoc />
        public void NavigateAddEditExpenseCategoryMappingDetailsDailogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object expenseCategoryMappingEntity, System.Delegate callback)
        {
            // The view key AddEditCategoryMappingDetailsDailogView is spelled differently from the
            // method name. The string, not the method name, must match the registered view.
            NavigateToView("CrewMaintenance", "AddEditCategoryMappingDetailsDailogView", navigationContext, new Dictionary<string, object> { { "ExpenseCategoryMappingEntity", expenseCategoryMappingEntity }, { "OnSaveExecuted", callback } });
        }

        /// <inheritdoc />
        public void NavigateAddEditReliefRuleTemplateDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // The relief rule dialog is looked up by AddEditReliefRuleDialogView and takes the
            // parameter unwrapped.
            NavigateToView("CrewMaintenance", "AddEditReliefRuleDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAppraisalQuestionLibraryView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            NavigateToView("CrewMaintenance", "AppraisalQuestionLibraryView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCopyComplianceRuleDialogViewView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedItem, System.Collections.Generic.List<string> ruleName, System.Delegate callback)
        {
            // ruleName is the caller's list instance, stored under RuleName alongside the selected
            // item and OnSaveExecuted.
            NavigateToView("CrewMaintenance", "CopyComplianceRuleDialogView", navigationContext, new System.Collections.Generic.Dictionary<string, object> { { "SelectedItem", selectedItem }, { "RuleName", ruleName }, { "OnSaveExecuted", callback } });
        }

        /// <inheritdoc />
        public void NavigateCopyComplianceTemplateDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object complianceTemplate, System.Delegate callback)
        {
            NavigateToView("CrewMaintenance", "CopyComplianceTemplateDialogView", navigationContext, new Dictionary<string, object> { { "ComplianceTemplate", complianceTemplate }, { "OnSaveExecuted", callback } });
        }

        /// <inheritdoc />
        public void NavigateCrewExpenseCategoryMappingDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // There is no argument. The view key ExpenseCategoryMappingDetailsDailogView must
            // match the registration as spelled.
            NavigateToView("CrewMaintenance", "ExpenseCategoryMappingDetailsDailogView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateCrewExpenseUserAssignedCoysDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("CrewMaintenance", "CrewExpenseUserAssignedCoysDialogView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateDownloadAttachmentsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object listExportAndMergeDetails)
        {
            // The export-and-merge details object is the whole argument.
            NavigateToView("CrewMaintenance", "DownloadAttachmentsView", navigationContext, listExportAndMergeDetails);
        }

        /// <inheritdoc />
        public void NavigateEditAppraisalScale(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string formId)
        {
            // The form id string itself is the argument, so the view receives a string, not a
            // dictionary.
            NavigateToView("CrewMaintenance", "EditAppraisalScaleNavigationView", navigationContext, formId);
        }

        /// <inheritdoc />
        public void NavigateExpenseLineItemRejectView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object crewExpenseLineItems, bool isCorrectionRequired, System.Collections.Generic.List<string> crewId, System.Delegate callback)
        {
            // The callback is stored under CrewExpenseRefeshAction, spelled exactly as the view
            // has to read it. IsCorrectionRequired is a boxed bool, and CrewId holds the caller's
            // list.
            NavigateToView("CrewMaintenance", "CrewExpenseLineItemRejectView", navigationContext, new Dictionary<string, object> { { "CrewExpenseLineItems", crewExpenseLineItems }, { "IsCorrectionRequired", isCorrectionRequired }, { "CrewId", crewId }, { "CrewExpenseRefeshAction", callback } });
        }

        /// <inheritdoc />
        public void NavigateExpensePayRunIdDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<int> headerIds, System.Delegate callback)
        {
            // HeaderIds holds the caller's List<int> as it is, and the callback goes under
            // SaveAction.
            NavigateToView("CrewMaintenance", "ExpensePayRunIdDialogView", navigationContext, new Dictionary<string, object> { { "HeaderIds", headerIds }, { "SaveAction", callback } });
        }

        /// <inheritdoc />
        public void NavigateLetterMaintainerAddEditTypeView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string fttId, System.Delegate callback)
        {
            // The letter template type id goes under FttId and the callback under OnSaveExecuted.
            NavigateToView("CrewMaintenance", "AddEditLetterTemplateTypeDialogView", navigationContext, new Dictionary<string, object> { { "FttId", fttId }, { "OnSaveExecuted", callback } });
        }

        /// <inheritdoc />
        public void NavigateLetterMaintainerAddTemplateView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback)
        {
            // The delegate itself is the navigation argument, with no dictionary around it, so the
            // view receives the callback directly.
            NavigateToView("CrewMaintenance", "AddLetterTemplateDialogView", navigationContext, callback);
        }

        /// <inheritdoc />
        public void NavigateLetterMaintainerManageTypeView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback)
        {
            // As with the add-template dialog, the callback alone is the argument.
            NavigateToView("CrewMaintenance", "ViewLetterTemplateTypeDialogView", navigationContext, callback);
        }

        /// <inheritdoc />
        public void NavigateNewAddEditComplianceTemplateDailogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object complianceTemplate, bool isForCopy, System.Delegate callback)
        {
            // This uses the same three keys as NavigateAddEditComplianceTemplateDailogView. The
            // only difference is the view key NewAddEditComplianceTemplateView, which decides
            // which registered view opens.
            NavigateToView("CrewMaintenance", "NewAddEditComplianceTemplateView", navigationContext, new Dictionary<string, object> { { "ComplianceTemplate", complianceTemplate }, { "IsForCopy", isForCopy }, { "OnSaveExecuted", callback } });
        }

        /// <inheritdoc />
        public void NavigateNewAddEditComplianceTemplateMappingItemDetailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object entity, System.Delegate callback)
        {
            // This has the same keys as the non-"New" mapping item call, including
            // OnCloseCompliancePopup, but a different view key.
            NavigateToView("CrewMaintenance", "NewAddEditComplianceTemplateMappingItemDetailView", navigationContext, new Dictionary<string, object> { { "Entity", entity }, { "OnCloseCompliancePopup", callback } });
        }

        /// <inheritdoc />
        public void NavigateNewCopyComplianceTemplateDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object complianceTemplate, System.Collections.Generic.List<string> templateName, System.Delegate callback)
        {
            // templateName is the caller's list, stored under TemplateName alongside the template
            // and OnSaveExecuted.
            NavigateToView("CrewMaintenance", "NewCopyComplianceTemplateDialogView", navigationContext, new Dictionary<string, object> { { "ComplianceTemplate", complianceTemplate }, { "TemplateName", templateName }, { "OnSaveExecuted", callback } });
        }

        /// <inheritdoc />
        public void NavigateToAddAppraisalForm(EvraTo.Framework.Common.Services.INavigationContext navigationContext, bool inEditMode)
        {
            // The boolean is the whole argument, so the view receives a boxed true or false.
            NavigateToView("CrewMaintenance", "AddAppraisalFormNavigationView", navigationContext, inEditMode);
        }

        /// <inheritdoc />
        public void NavigateToAddEditAttributeGroupDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            NavigateToView("CrewMaintenance", "AddEditAttributeGroupView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditAttributeTypeDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string attributeGroupId, string attributeTypeId)
        {
            // Both attribute ids are stored, even when null.
            NavigateToView("CrewMaintenance", "AddEditAttributeTypeView", navigationContext, new Dictionary<string, object> { { "AttributeGroupId", attributeGroupId }, { "AttributeTypeId", attributeTypeId } });
        }

        /// <inheritdoc />
        public void NavigateToAddEditPortAirportMappedDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object portId, object portName, object portCountrycode, System.Delegate callback)
        {
            // Port id, name and country code are stored together with the callback under
            // SaveAction.
            NavigateToView("CrewMaintenance", "AddEditPortAirportMappedDialogView", navigationContext, new Dictionary<string, object> { { "PortId", portId }, { "PortName", portName }, { "PortCountrycode", portCountrycode }, { "SaveAction", callback } });
        }

        /// <inheritdoc />
        public void NavigateToAddEditSectionView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.CrewMaintenance.CrewMaintenanceStartParameter parameter)
        {
            // CrewMaintenanceStartParameter is the single argument here, as it is for the
            // map-questions and mapped-answers views.
            NavigateToView("CrewMaintenance", "AddSectionNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditTravelCostDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter, System.Delegate callback)
        {
            // A new dictionary is built from the caller's entries, so parameter itself is never
            // changed, and a null parameter makes the constructor throw ArgumentNullException. The
            // indexer then sets SaveAction and replaces any SaveAction the caller supplied, where
            // Add would throw. The copy uses the default case-sensitive comparer whatever comparer
            // parameter had, so a caller's "saveaction" entry would stay beside the new
            // SaveAction.
            NavigateToView("CrewMaintenance", "TravelCostMaintainerAddEditView", navigationContext, new Dictionary<string, object>(parameter) { ["SaveAction"] = callback });
        }

        /// <inheritdoc />
        public void NavigateToAddSubSection(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> section, object scaleList, object subSection, object formName, object version, string scale, bool isEditMode = default)
        {
            // isEditMode defaults to false. All seven keys are always added, and Section holds the
            // caller's list of Lookup entries.
            NavigateToView("CrewMaintenance", "AddSubSectionNavigationView", navigationContext, new Dictionary<string, object> { { "Section", section }, { "ScaleList", scaleList }, { "SubSection", subSection }, { "FormName", formName }, { "Version", version }, { "Scale", scale }, { "IsEditMode", isEditMode } });
        }

        /// <inheritdoc />
        public void NavigateToAddWageScaleMaintainerDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback)
        {
            // The callback alone is the argument, as in the letter template dialogs.
            NavigateToView("CrewMaintenance", "AddWageScaleMaintainerDialogView", navigationContext, callback);
        }

        /// <inheritdoc />
        public void NavigateToAppraisalSystem(object formId, bool isViewAppraisal, bool canMapClient, bool canEditQuestion)
        {
            // IsViewAppraisal holds the negation of isViewAppraisal: passing true stores false,
            // and false stores true. CanMapClient and CanEditQuestion go in unchanged. No
            // navigation context is passed, so this uses the NavigateToView form that takes
            // module, view and argument only.
            NavigateToView("CrewMaintenance", "AppraisalSystemView", new Dictionary<string, object> { { "FormId", formId }, { "IsViewAppraisal", !isViewAppraisal }, { "CanMapClient", canMapClient }, { "CanEditQuestion", canEditQuestion } });
        }

        /// <inheritdoc />
        public void NavigateToCopyTravelCostMaintainer(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // The copy start view opens inside the context with no argument.
            NavigateToView("CrewMaintenance", "TravelCostMaintainerCopyStartView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateToCopyWageScaleMaintainerDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string payScaleHeaderId, System.Delegate callback)
        {
            NavigateToView("CrewMaintenance", "CopyWageScaleMaintainerDialogView", navigationContext, new Dictionary<string, object> { { "PayScaleHeaderId", payScaleHeaderId } });
        }

        /// <inheritdoc />
        public void NavigateToFormPreview(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string formId)
        {
            // The form id string is the whole argument, as in NavigateEditAppraisalScale.
            NavigateToView("CrewMaintenance", "FormPreviewNavigationView", navigationContext, formId);
        }

        /// <inheritdoc />
        public void NavigateToLineDetailsLogsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // The logs parameter goes through unwrapped.
            NavigateToView("CrewMaintenance", "LineDetailsLogsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMapAppraisalQuestionsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.CrewMaintenance.CrewMaintenanceStartParameter parameter)
        {
            // This shares CrewMaintenanceStartParameter with the section and mapped-answer views.
            NavigateToView("CrewMaintenance", "MapAppraisalQuestionsView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMapClientView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object formId, bool isViewAppraisal)
        {
            // As in NavigateToAppraisalSystem, IsViewAppraisal stores the negated flag, so passing
            // false here stores true.
            NavigateToView("CrewMaintenance", "MapClientNavigationView", navigationContext, new Dictionary<string, object> { { "FormId", formId }, { "IsViewAppraisal", !isViewAppraisal } });
        }

        /// <inheritdoc />
        public void NavigateToMapEngineModelDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string makerId, string makerDescription, System.Delegate callback)
        {
            // The maker id and description go in as strings, and the callback goes under
            // OnSaveExecuted.
            NavigateToView("CrewMaintenance", "MapEngineModelDialogView", navigationContext, new Dictionary<string, object> { { "MakerId", makerId }, { "MakerDescription", makerDescription }, { "OnSaveExecuted", callback } });
        }

        /// <inheritdoc />
        public void NavigateToMapRank(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // The map rank view opens with context only.
            NavigateToView("CrewMaintenance", "MapRankNavigationView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateToMapRankEquivalentDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.Model.Crew.PayscaleHeaderDetails payscaleHeaderDetails, System.Collections.Generic.List<string> payscaleRankIds, string payscaleRankId, System.Delegate callback)
        {
            // The header details key PayScaleHeaderDetails has a capital S, while PayscaleRankIds
            // and PayscaleRankId do not. Each lookup in the view must match these exactly.
            NavigateToView("CrewMaintenance", "MapRankEquivalenceDialogView", navigationContext, new Dictionary<string, object> { { "PayScaleHeaderDetails", payscaleHeaderDetails }, { "PayscaleRankIds", payscaleRankIds }, { "PayscaleRankId", payscaleRankId }, { "OnSaveExecuted", callback } });
        }

        /// <inheritdoc />
        public void NavigateToMappedQuestionToAnswerView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.CrewMaintenance.CrewMaintenanceStartParameter parameter)
        {
            // The same start parameter type is passed unwrapped, as for MapAppraisalQuestionsView.
            NavigateToView("CrewMaintenance", "MappedQuestionsToAnswerView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateViewCrewExpenseAttachmentsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // The parameter object is passed unchanged as the only argument to the attachments
            // view.
            NavigateToView("CrewMaintenance", "ViewCrewExpenseAttachmentsNavigationView", navigationContext, parameter);
        }
    }
}
