using System.Collections.Generic;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.DefectManager
{
    /// <summary>
    /// The navigation of the DefectManager area: each method opens the registered view its name stands for.
    /// </summary>
    public class DefectManagerNavigation : BaseModuleNavigation, IDefectManagerNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public DefectManagerNavigation(IModuleService moduleService)
            : base("DefectManager", moduleService)
        {
        }

        /// <inheritdoc />
        public void NavigateAddDefectAttachments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, object value, System.Collections.Generic.IEnumerable<string> items, object value2)
        {
            NavigateToView("DefectManager", "DefectAttachmentsNavigationView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "DefectWorkOrderId", text2 }, { "DocumentType", value }, { "FilesToUpload", items == null ? null : new List<string>(items) }, { "ParentId", value2 } });
        }

        /// <inheritdoc />
        public void NavigateAddEditAction(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.DateTime? dateTime)
        {
            NavigateToView("DefectManager", "ActionAddEditNavigationView", navigationContext, new Dictionary<string, object> { { "ActionDetail", value }, { "MaximumActionDate", dateTime } });
        }

        /// <inheritdoc />
        public void NavigateAddEditDefect(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parentID, string pgrId = default, string ptrId = default, string vesselId = default, string vesselName = default, string defectId = default, string closeTabNavigationDetail = default, object isNew = default, bool isDetails = default, bool isFromLinkedListing = default, object value = default, EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail associationModuleDetail = default, bool flag2 = default, bool flag3 = default, bool flag4 = default, bool isEditable = default)
        {
            NavigateToView("DefectManager", "AddDefectNavigationView", navigationContext, new Dictionary<string, object> { { "ParentId", parentID }, { "SystemAreaKey", pgrId }, { "ComponentId", ptrId }, { "VesselId", vesselId }, { "VesselName", vesselName }, { "DefectWorkOrderId", defectId }, { "DamageFormLabel", closeTabNavigationDetail }, { "ParentComponentIdKey", isNew }, { "IsGuaranteeClaim", isDetails }, { "IsViewMode", isFromLinkedListing }, { "HazOccId", value }, { "VesModuleAssociation", associationModuleDetail }, { "IsFromBreakInPassage", flag2 }, { "CanAddAttachmentInViewMode", flag3 }, { "IsSelectedCorrectiveActionTab", flag4 } });
        }

        /// <inheritdoc />
        public void NavigateAddEditDefectFromInspection(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3, string text, object value4, string text2, object value5, bool flag, object value6, object value7, object value8, object value9, object value10, object value11, object value12, string text3, object value13 = default)
        {
            NavigateToView("DefectManager", "AddDefectNavigationView", navigationContext, new AddDefectNavigationViewParameters { SystemAreaId = value as string, ComponentId = value2 as string, VesselId = value3 as string, VesselName = text, DefectWorkOrderId = value4 as string, DamageFormLabel = text2, ParentComponentIdKey = value5 as string, IsGuaranteeClaim = flag, Description = value6 as string, Rank = value7 as string, RankId = value8 as string, AssignedTo = value9, DateIssued = value10 as System.DateTime?, DateDue = value11 as System.DateTime?, FindingsId = value12 as string, ParentId = text3, HazoccId = value13 as string, IsFromInspection = true });
        }

        /// <inheritdoc />
        public void NavigateAddEditDefects(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object hdmPlanninJobId, object dwoId, string ptrId, string vesselId, string taskGuid, string technicalDefectDwoId, string damageFormLabel, object buttonLabel, bool isDocNameRequired, bool isFromTechnicalManager, string hdwId, object value = default, object value2 = default, bool flag = default)
        {
            NavigateToView("DefectManager", "AddDefectNavigationView", navigationContext, new Dictionary<string, object> { { "ParentId", hdmPlanninJobId }, { "SystemAreaKey", dwoId }, { "ComponentId", ptrId }, { "VesselId", vesselId }, { "VesselName", taskGuid }, { "DefectWorkOrderId", technicalDefectDwoId }, { "DamageFormLabel", damageFormLabel }, { "ParentComponentIdKey", buttonLabel }, { "IsGuaranteeClaim", isDocNameRequired }, { "IsViewMode", isFromTechnicalManager }, { "CanAddAttachmentInViewMode", false }, { "HotelDefectWorkOrderId", hdwId } });
        }

        /// <inheritdoc />
        public void NavigateAddEditHSE(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, bool flag, string text)
        {
            NavigateToView("DefectManager", "DefectHseAssessmentAddEditView", navigationContext, new Dictionary<string, object> { { "SelectedHSE", value }, { "IsInEditMode", flag }, { "PopUpOrigin", text } });
        }

        /// <inheritdoc />
        public void NavigateAddEditTask(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value, object value2 = default, object value3 = default)
        {
            NavigateToView("DefectManager", "AddTaskNavigationView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "DefectTaskId", value }, { "TaskName", value2 }, { "EstimatedCompletionDate", value3 } });
        }

        /// <inheritdoc />
        public void NavigateCheckSpares(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, string> items)
        {
            NavigateToView("DefectManager", "CheckSparesView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateDefectApproveReschedule(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, object value, object value2, string text3, bool flag)
        {
            NavigateToView("DefectManager", "DefectApproveRescheduleWorkOrderNavigationView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "VesselName", text2 }, { "DefectWorkOrderId", value }, { "RescheduleCount", value2 }, { "ParentId", text3 }, { "CanCheckDefectRescheduleRules", flag } });
        }

        /// <inheritdoc />
        public void NavigateDefectHistory(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, string text4, bool? flag)
        {
            NavigateToView("DefectManager", "DefectHistoryNavigationView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "VesselName", text2 }, { "DamageFormLabel", text3 }, { "DefectWorkOrderId", text4 }, { "IsGuaranteeClaim", flag ?? false } });
        }

        /// <inheritdoc />
        public void NavigateDefectReportWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("DefectManager", "DefectReportWorkDoneWizardView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateDefectReschedule(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, string text4, bool flag)
        {
            NavigateToView("DefectManager", "DefectRescheduleWorkOrderNavigationView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "VesselName", text2 }, { "DefectWorkOrderId", text3 }, { "ParentId", text4 }, { "CanCheckDefectRescheduleRules", flag } });
        }

        /// <inheritdoc />
        public void NavigateDefectRescheduleHistory(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("DefectManager", "DefectRescheduleHistoryView", navigationContext, text);
        }

        /// <inheritdoc />
        public void NavigateDefectTaskMapping(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value)
        {
            NavigateToView("DefectManager", "MoveToTaskListView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "DefectIds", value } });
        }

        /// <inheritdoc />
        public void NavigateFindSparePart(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, object value)
        {
            NavigateToView("DefectManager", "DefectFindSpareView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "ComponentId", text2 }, { "ParentId", text3 }, { "PartListKey", value } });
        }

        /// <inheritdoc />
        public void NavigateGuaranteeClaimApproval(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, bool flag)
        {
            NavigateToView("DefectManager", "GuaranteeClaimApprovalDetailView", navigationContext, new Dictionary<string, object> { { "DefectWorkOrderId", value }, { "IsGuaranteeClaimAccept", flag } });
        }

        /// <inheritdoc />
        public void NavigateGuaranteeClaimReportWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2)
        {
            NavigateToView("DefectManager", "GuaranteeClaimReportWorkDoneView", navigationContext, new Dictionary<string, object> { { "DefectWorkOrderId", value }, { "VesselId", value2 } });
        }

        /// <inheritdoc />
        public void NavigateLinkRequisition(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("DefectManager", "LinkRequisitionDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateMapAdditionalJob(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("DefectManager", "MapAdditionalJobNavigationView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateReopenDefectWorkOrderView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DefectManager.DefectManagerStartParameter parameter)
        {
            NavigateToView("DefectManager", "ReopenDefectWorkOrderView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateRequireCOCRequestNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DefectManager.DefectManagerStartParameter parameter)
        {
            NavigateToView("DefectManager", "RequireCOCRequestNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateRequisition(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text)
        {
            NavigateToView("DefectManager", "DefectManagerRequisitionsView", navigationContext, new Dictionary<string, object> { { "SelectedDefect", value }, { "VesselId", text } });
        }

        /// <inheritdoc />
        public void NavigateToAddEditDefectCorrectiveActionClosureDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DefectManager.DefectManagerStartParameter parameter)
        {
            NavigateToView("DefectManager", "AddEditDefectCorrectiveActionClosureDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditDefectCorrectiveActionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DefectManager.DefectManagerStartParameter parameter)
        {
            NavigateToView("DefectManager", "AddEditDefectCorrectiveActionDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditDefectDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DefectManager.AddDefectNavigationViewParameters parameter)
        {
            NavigateToView("DefectManager", "AddDefectNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToDefectCorrectiveActionViewLiksView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DefectManager.DefectManagerStartParameter parameter)
        {
            NavigateToView("DefectManager", "DefectCorrectiveActionViewLinksView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToDefectManager(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object filterCriteria, string defectId = default, bool flag = default, bool flag2 = default, bool flag3 = default)
        {
            NavigateToView("DefectManager", "DefectWorkBasketView", new Dictionary<string, object> { { "UserMenuItemParam", userMenuItem }, { "WorkBasketResquest", filterCriteria }, { "DefectWorkOrderId", defectId }, { "IsFromVesselDashboard", flag }, { "IsFromTechnicalManager", flag2 }, { "LocateComponent", flag3 } });
        }

        /// <inheritdoc />
        public void NavigateToDefectManagerPlanning(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DefectManager.DefectManagerStartParameter parameter)
        {
            NavigateToView("DefectManager", "DefectManagerPlanningView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToDefectManagerRelatedEquipmentSpareView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DefectManager.DefectManagerStartParameter parameter)
        {
            NavigateToView("DefectManager", "DefectManagerRelatedEquipmentSpareView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToDefectOpenActionsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DefectManager.DefectManagerStartParameter parameter)
        {
            NavigateToView("DefectManager", "DefectOpenActionsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToDefectOpenOrdersDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DefectManager.DefectManagerStartParameter parameter)
        {
            NavigateToView("DefectManager", "DefectOpenOrdersDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToRejectDefectView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, string text)
        {
            NavigateToView("DefectManager", "RejectDefectView", navigationContext, new Dictionary<string, object> { { "DefectWorkOrderId", value }, { "ComponentId", value2 }, { "VesselId", text } });
        }

        /// <inheritdoc />
        public void NavigateToViewDefectCommentHistory(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, bool flag = default)
        {
            NavigateToView("DefectManager", "DefectCommentHistoryDialogView", navigationContext, new Dictionary<string, object> { { "DefectWorkOrderId", text }, { "IsShowFlagHistory", flag } });
        }

        /// <inheritdoc />
        public void NavigateUpdateDefectCOC(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("DefectManager", "UpdateCOCDetailsDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateUpdateDefectDueDate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value, string text2, string text3)
        {
            NavigateToView("DefectManager", "UpdateDefectDueDateView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "DefectWorkOrderId", value }, { "ParentId", text2 }, { "VesselName", text3 } });
        }

        /// <inheritdoc />
        public void NavigateViewDefectHSEAssessment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object pstId)
        {
            NavigateToView("DefectManager", "DefectHSEAssessmentView", navigationContext, new Dictionary<string, object> { { "ScheduleTaskId", pstId as string }, { "HseAssessmentKey", pstId } });
        }
    }
}
