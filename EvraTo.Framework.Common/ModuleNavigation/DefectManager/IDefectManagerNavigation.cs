namespace EvraTo.Framework.Common.ModuleNavigation.DefectManager
{
    /// <summary>
    /// Opens the views of the DefectManager area.
    /// </summary>
    public interface IDefectManagerNavigation
    {
        /// <summary>
        /// Opens the view NavigateAddDefectAttachments stands for.
        /// </summary>
        void NavigateAddDefectAttachments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string defectWorkOrderId, object documentType, System.Collections.Generic.IEnumerable<string> filesToUpload, object parentId);

        /// <summary>
        /// Opens the view NavigateAddEditAction stands for.
        /// </summary>
        void NavigateAddEditAction(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object actionDetail, System.DateTime? maximumActionDate);

        /// <summary>
        /// Opens the view NavigateAddEditDefect stands for.
        /// </summary>
        void NavigateAddEditDefect(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parentID, string pgrId = default, string ptrId = default, string vesselId = default, string vesselName = default, string defectId = default, string closeTabNavigationDetail = default, object isNew = default, bool isDetails = default, bool isFromLinkedListing = default, object hazOccId = default, EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail associationModuleDetail = default, bool isFromBreakInPassage = default, bool canAddAttachmentInViewMode = default, bool isSelectedCorrectiveActionTab = default, bool isEditable = default);

        /// <summary>
        /// Opens the view NavigateAddEditDefectFromInspection stands for.
        /// </summary>
        void NavigateAddEditDefectFromInspection(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object systemAreaId, object componentId, object vesselId, string vesselName, object defectWorkOrderId, string damageFormLabel, object parentComponentId, bool isGuaranteeClaim, object description, object rank, object rankId, object assignedTo, object dateIssued, object dateDue, object findingsId, string parentId, object hazoccId = default);

        /// <summary>
        /// Opens the view NavigateAddEditDefects stands for.
        /// </summary>
        void NavigateAddEditDefects(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object hdmPlanninJobId, object dwoId, string ptrId, string vesselId, string taskGuid, string technicalDefectDwoId, string damageFormLabel, object buttonLabel, bool isDocNameRequired, bool isFromTechnicalManager, string hdwId, object value = default, object value2 = default, bool flag = default);

        /// <summary>
        /// Opens the view NavigateAddEditHSE stands for.
        /// </summary>
        void NavigateAddEditHSE(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedHSE, bool isInEditMode, string popUpOrigin);

        /// <summary>
        /// Opens the view NavigateAddEditTask stands for.
        /// </summary>
        void NavigateAddEditTask(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object defectTaskId, object taskName = default, object estimatedCompletionDate = default);

        /// <summary>
        /// Opens the view NavigateCheckSpares stands for.
        /// </summary>
        void NavigateCheckSpares(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, string> parameter);

        /// <summary>
        /// Opens the view NavigateDefectApproveReschedule stands for.
        /// </summary>
        void NavigateDefectApproveReschedule(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string vesselName, object defectWorkOrderId, object rescheduleCount, string parentId, bool canCheckDefectRescheduleRules);

        /// <summary>
        /// Opens the view NavigateDefectHistory stands for.
        /// </summary>
        void NavigateDefectHistory(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string vesselName, string damageFormLabel, string defectWorkOrderId, bool? isGuaranteeClaim);

        /// <summary>
        /// Opens the view NavigateDefectReportWorkOrder stands for.
        /// </summary>
        void NavigateDefectReportWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateDefectReschedule stands for.
        /// </summary>
        void NavigateDefectReschedule(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string vesselName, string defectWorkOrderId, string parentId, bool canCheckDefectRescheduleRules);

        /// <summary>
        /// Opens the view NavigateDefectRescheduleHistory stands for.
        /// </summary>
        void NavigateDefectRescheduleHistory(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string dwoId);

        /// <summary>
        /// Opens the view NavigateDefectTaskMapping stands for.
        /// </summary>
        void NavigateDefectTaskMapping(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object defectIds);

        /// <summary>
        /// Opens the view NavigateFindSparePart stands for.
        /// </summary>
        void NavigateFindSparePart(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string componentId, string parentId, object partList);

        /// <summary>
        /// Opens the view NavigateGuaranteeClaimApproval stands for.
        /// </summary>
        void NavigateGuaranteeClaimApproval(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object defectWorkOrderId, bool isGuaranteeClaimAccept);

        /// <summary>
        /// Opens the view NavigateGuaranteeClaimReportWorkOrder stands for.
        /// </summary>
        void NavigateGuaranteeClaimReportWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object defectWorkOrderId, object vesselId);

        /// <summary>
        /// Opens the view NavigateLinkRequisition stands for.
        /// </summary>
        void NavigateLinkRequisition(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateMapAdditionalJob stands for.
        /// </summary>
        void NavigateMapAdditionalJob(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateReopenDefectWorkOrderView stands for.
        /// </summary>
        void NavigateReopenDefectWorkOrderView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DefectManager.DefectManagerStartParameter parameter);

        /// <summary>
        /// Opens the view NavigateRequireCOCRequestNavigationView stands for.
        /// </summary>
        void NavigateRequireCOCRequestNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DefectManager.DefectManagerStartParameter parameter);

        /// <summary>
        /// Opens the view NavigateRequisition stands for.
        /// </summary>
        void NavigateRequisition(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedDefect, string vesselId);

        /// <summary>
        /// Opens the view NavigateToAddEditDefectCorrectiveActionClosureDialogView stands for.
        /// </summary>
        void NavigateToAddEditDefectCorrectiveActionClosureDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DefectManager.DefectManagerStartParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditDefectCorrectiveActionDialogView stands for.
        /// </summary>
        void NavigateToAddEditDefectCorrectiveActionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DefectManager.DefectManagerStartParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditDefectDialog stands for.
        /// </summary>
        void NavigateToAddEditDefectDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DefectManager.AddDefectNavigationViewParameters parameter);

        /// <summary>
        /// Opens the view NavigateToDefectCorrectiveActionViewLiksView stands for.
        /// </summary>
        void NavigateToDefectCorrectiveActionViewLiksView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DefectManager.DefectManagerStartParameter parameter);

        /// <summary>
        /// Opens the view NavigateToDefectManager stands for.
        /// </summary>
        void NavigateToDefectManager(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object filterCriteria, string defectId = default, bool isFromVesselDashboard = default, bool isFromTechnicalManager = default, bool locateComponent = default);

        /// <summary>
        /// Opens the view NavigateToDefectManagerPlanning stands for.
        /// </summary>
        void NavigateToDefectManagerPlanning(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DefectManager.DefectManagerStartParameter parameter);

        /// <summary>
        /// Opens the view NavigateToDefectManagerRelatedEquipmentSpareView stands for.
        /// </summary>
        void NavigateToDefectManagerRelatedEquipmentSpareView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DefectManager.DefectManagerStartParameter parameter);

        /// <summary>
        /// Opens the view NavigateToDefectOpenActionsDialogView stands for.
        /// </summary>
        void NavigateToDefectOpenActionsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DefectManager.DefectManagerStartParameter parameter);

        /// <summary>
        /// Opens the view NavigateToDefectOpenOrdersDialogView stands for.
        /// </summary>
        void NavigateToDefectOpenOrdersDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DefectManager.DefectManagerStartParameter parameter);

        /// <summary>
        /// Opens the view NavigateToRejectDefectView stands for.
        /// </summary>
        void NavigateToRejectDefectView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object defectWorkOrderId, object componentId, string vesselId);

        /// <summary>
        /// Opens the view NavigateToViewDefectCommentHistory stands for.
        /// </summary>
        void NavigateToViewDefectCommentHistory(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string defectWorkOrderId, bool isShowFlagHistory = default);

        /// <summary>
        /// Opens the view NavigateUpdateDefectCOC stands for.
        /// </summary>
        void NavigateUpdateDefectCOC(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateUpdateDefectDueDate stands for.
        /// </summary>
        void NavigateUpdateDefectDueDate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object defectWorkOrderId, string parentId, string vesselName);

        /// <summary>
        /// Opens the view NavigateViewDefectHSEAssessment stands for.
        /// </summary>
        void NavigateViewDefectHSEAssessment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object pstId);
    }
}
