namespace EvraTo.Framework.Common.ModuleNavigation.CrewMaintenance
{
    /// <summary>
    /// Opens the views of the CrewMaintenance area.
    /// </summary>
    public interface ICrewMaintenanceNavigation
    {
        /// <summary>
        /// Opens the view CrewMaintainanceNavigateDocumentMaintainer stands for.
        /// </summary>
        void CrewMaintainanceNavigateDocumentMaintainer();

        /// <summary>
        /// Opens the view CrewMaintainanceNavigateRankMaintainer stands for.
        /// </summary>
        void CrewMaintainanceNavigateRankMaintainer();

        /// <summary>
        /// Opens the view CrewMaintainenceRankMaintainerAddEditDailogView stands for.
        /// </summary>
        void CrewMaintainenceRankMaintainerAddEditDailogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object crewRankSelectedItem);

        /// <summary>
        /// Opens the view CrewingNavigateAddContract stands for.
        /// </summary>
        void CrewingNavigateAddContract(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view CrewingNavigateAddContractTemplate stands for.
        /// </summary>
        void CrewingNavigateAddContractTemplate(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view CrewingNavigateAddCrewDocumentGroupView stands for.
        /// </summary>
        void CrewingNavigateAddCrewDocumentGroupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view CrewingNavigateAddCrewPoolDetail stands for.
        /// </summary>
        void CrewingNavigateAddCrewPoolDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view CrewingNavigateAddEditDepartment stands for.
        /// </summary>
        void CrewingNavigateAddEditDepartment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string departmentId, bool editMode);

        /// <summary>
        /// Opens the view CrewingNavigateAddFleetDialogView stands for.
        /// </summary>
        void CrewingNavigateAddFleetDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view CrewingNavigateAddPayscaleTemplate stands for.
        /// </summary>
        void CrewingNavigateAddPayscaleTemplate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedItems = default);

        /// <summary>
        /// Opens the view CrewingNavigateCrewPoolVesselConfiguration stands for.
        /// </summary>
        void CrewingNavigateCrewPoolVesselConfiguration(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view CrewingNavigateDocMaintainerAddEditDocument stands for.
        /// </summary>
        void CrewingNavigateDocMaintainerAddEditDocument(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object entity, string documentGroupId);

        /// <summary>
        /// Opens the view NavigateAddAttachment stands for.
        /// </summary>
        void NavigateAddAttachment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.IEnumerable<string> files, EvraTo.Framework.Common.ModuleNavigation.CrewMaintenance.CrewMaintenanceAttachmentParameter parameter, System.Delegate callback, System.Delegate callback2 = default, object entity = default);

        /// <summary>
        /// Opens the view NavigateAddCrewExpenseAttachments stands for.
        /// </summary>
        void NavigateAddCrewExpenseAttachments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Common.AttachmentParameters parameter, System.Collections.Generic.IEnumerable<string> filesToUpload, object parentNavigationId, object documentId, int expenseDetailId, int attachmentCount);

        /// <summary>
        /// Opens the view NavigateAddCrewExpenseDetailsDialogView stands for.
        /// </summary>
        void NavigateAddCrewExpenseDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, int expenseHeaderId = default, object crewExpenseLineItems = default);

        /// <summary>
        /// Opens the view NavigateAddEditAppraisalAnswerListView stands for.
        /// </summary>
        void NavigateAddEditAppraisalAnswerListView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parentId, object answerListId);

        /// <summary>
        /// Opens the view NavigateAddEditAppraisalQuestionView stands for.
        /// </summary>
        void NavigateAddEditAppraisalQuestionView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parentId, string questionListId, bool isViewMode);

        /// <summary>
        /// Opens the view NavigateAddEditCombinedExperienceDialogView stands for.
        /// </summary>
        void NavigateAddEditCombinedExperienceDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateAddEditComplianceRuleDialogViewView stands for.
        /// </summary>
        void NavigateAddEditComplianceRuleDialogViewView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, int? ruleId, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateAddEditComplianceTemplateDailogView stands for.
        /// </summary>
        void NavigateAddEditComplianceTemplateDailogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object complianceTemplate, bool isForCopy, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateAddEditComplianceTemplateMappingItemDetailView stands for.
        /// </summary>
        void NavigateAddEditComplianceTemplateMappingItemDetailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object entity, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateAddEditExpenseCategoryMappingDetailsDailogView stands for.
        /// </summary>
        void NavigateAddEditExpenseCategoryMappingDetailsDailogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object expenseCategoryMappingEntity, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateAddEditReliefRuleTemplateDialogView stands for.
        /// </summary>
        void NavigateAddEditReliefRuleTemplateDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateAppraisalQuestionLibraryView stands for.
        /// </summary>
        void NavigateAppraisalQuestionLibraryView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateCopyComplianceRuleDialogViewView stands for.
        /// </summary>
        void NavigateCopyComplianceRuleDialogViewView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedItem, System.Collections.Generic.List<string> ruleName, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateCopyComplianceTemplateDialogView stands for.
        /// </summary>
        void NavigateCopyComplianceTemplateDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object complianceTemplate, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateCrewExpenseCategoryMappingDetailsDialogView stands for.
        /// </summary>
        void NavigateCrewExpenseCategoryMappingDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateCrewExpenseUserAssignedCoysDialogView stands for.
        /// </summary>
        void NavigateCrewExpenseUserAssignedCoysDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateDownloadAttachmentsView stands for.
        /// </summary>
        void NavigateDownloadAttachmentsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object listExportAndMergeDetails);

        /// <summary>
        /// Opens the view NavigateEditAppraisalScale stands for.
        /// </summary>
        void NavigateEditAppraisalScale(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string formId);

        /// <summary>
        /// Opens the view NavigateExpenseLineItemRejectView stands for.
        /// </summary>
        void NavigateExpenseLineItemRejectView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object crewExpenseLineItems, bool isCorrectionRequired, System.Collections.Generic.List<string> crewId, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateExpensePayRunIdDialogView stands for.
        /// </summary>
        void NavigateExpensePayRunIdDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<int> headerIds, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateLetterMaintainerAddEditTypeView stands for.
        /// </summary>
        void NavigateLetterMaintainerAddEditTypeView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string fttId, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateLetterMaintainerAddTemplateView stands for.
        /// </summary>
        void NavigateLetterMaintainerAddTemplateView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateLetterMaintainerManageTypeView stands for.
        /// </summary>
        void NavigateLetterMaintainerManageTypeView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateNewAddEditComplianceTemplateDailogView stands for.
        /// </summary>
        void NavigateNewAddEditComplianceTemplateDailogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object complianceTemplate, bool isForCopy, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateNewAddEditComplianceTemplateMappingItemDetailView stands for.
        /// </summary>
        void NavigateNewAddEditComplianceTemplateMappingItemDetailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object entity, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateNewCopyComplianceTemplateDialogView stands for.
        /// </summary>
        void NavigateNewCopyComplianceTemplateDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object complianceTemplate, System.Collections.Generic.List<string> templateName, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateToAddAppraisalForm stands for.
        /// </summary>
        void NavigateToAddAppraisalForm(EvraTo.Framework.Common.Services.INavigationContext navigationContext, bool inEditMode);

        /// <summary>
        /// Opens the view NavigateToAddEditAttributeGroupDialogView stands for.
        /// </summary>
        void NavigateToAddEditAttributeGroupDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditAttributeTypeDialogView stands for.
        /// </summary>
        void NavigateToAddEditAttributeTypeDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string attributeGroupId, string attributeTypeId);

        /// <summary>
        /// Opens the view NavigateToAddEditPortAirportMappedDialogView stands for.
        /// </summary>
        void NavigateToAddEditPortAirportMappedDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object portId, object portName, object portCountrycode, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateToAddEditSectionView stands for.
        /// </summary>
        void NavigateToAddEditSectionView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.CrewMaintenance.CrewMaintenanceStartParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditTravelCostDialogView stands for.
        /// </summary>
        void NavigateToAddEditTravelCostDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateToAddSubSection stands for.
        /// </summary>
        void NavigateToAddSubSection(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> section, object scaleList, object subSection, object formName, object version, string scale, bool isEditMode = default);

        /// <summary>
        /// Opens the view NavigateToAddWageScaleMaintainerDialogView stands for.
        /// </summary>
        void NavigateToAddWageScaleMaintainerDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateToAppraisalSystem stands for.
        /// </summary>
        void NavigateToAppraisalSystem(object formId, bool isViewAppraisal, bool canMapClient, bool canEditQuestion);

        /// <summary>
        /// Opens the view NavigateToCopyTravelCostMaintainer stands for.
        /// </summary>
        void NavigateToCopyTravelCostMaintainer(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateToCopyWageScaleMaintainerDialogView stands for.
        /// </summary>
        void NavigateToCopyWageScaleMaintainerDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string payScaleHeaderId, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateToFormPreview stands for.
        /// </summary>
        void NavigateToFormPreview(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string formId);

        /// <summary>
        /// Opens the view NavigateToLineDetailsLogsDialogView stands for.
        /// </summary>
        void NavigateToLineDetailsLogsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateToMapAppraisalQuestionsView stands for.
        /// </summary>
        void NavigateToMapAppraisalQuestionsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.CrewMaintenance.CrewMaintenanceStartParameter parameter);

        /// <summary>
        /// Opens the view NavigateToMapClientView stands for.
        /// </summary>
        void NavigateToMapClientView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object formId, bool isViewAppraisal);

        /// <summary>
        /// Opens the view NavigateToMapEngineModelDialogView stands for.
        /// </summary>
        void NavigateToMapEngineModelDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string makerId, string makerDescription, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateToMapRank stands for.
        /// </summary>
        void NavigateToMapRank(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateToMapRankEquivalentDialogView stands for.
        /// </summary>
        void NavigateToMapRankEquivalentDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.Model.Crew.PayscaleHeaderDetails payscaleHeaderDetails, System.Collections.Generic.List<string> payscaleRankIds, string payscaleRankId, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateToMappedQuestionToAnswerView stands for.
        /// </summary>
        void NavigateToMappedQuestionToAnswerView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.CrewMaintenance.CrewMaintenanceStartParameter parameter);

        /// <summary>
        /// Opens the view NavigateViewCrewExpenseAttachmentsDialogView stands for.
        /// </summary>
        void NavigateViewCrewExpenseAttachmentsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);
    }
}
