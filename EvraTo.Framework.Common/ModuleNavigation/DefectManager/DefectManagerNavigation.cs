/*
 * Each method here turns one call into a single NavigateToView call on the base class, with the
 * area name "DefectManager" and a fixed view name. Arguments reach the view in one of three
 * shapes: a new Dictionary<string, object> with fixed keys, a typed
 * AddDefectNavigationViewParameters or DefectManagerStartParameter, or a dictionary or string the
 * caller built, passed on unchanged. Four methods open AddDefectNavigationView, two with
 * dictionaries and two with the typed object, so that view can receive either shape. Several
 * methods store arguments under keys that do not match their parameter names, and the view sees
 * only the key. NavigateToDefectManager is the only method that uses the overload without a
 * navigation context.
 */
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
        public void NavigateAddDefectAttachments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string defectWorkOrderId, object documentType, System.Collections.Generic.IEnumerable<string> filesToUpload, object parentId)
        {
            // filesToUpload is copied into a new List<string>. A lazy sequence is therefore
            // enumerated once, here, and later changes to the caller's collection do not reach the
            // dictionary. The null check keeps a null sequence as a null value, because the List
            // constructor throws ArgumentNullException on null.
            NavigateToView("DefectManager", "DefectAttachmentsNavigationView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "DefectWorkOrderId", defectWorkOrderId }, { "DocumentType", documentType }, { "FilesToUpload", filesToUpload == null ? null : new List<string>(filesToUpload) }, { "ParentId", parentId } });
        }

        /// <inheritdoc />
        public void NavigateAddEditAction(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object actionDetail, System.DateTime? maximumActionDate)
        {
            // maximumActionDate is a nullable DateTime. When it has no value it boxes to null, so
            // the key holds null.
            NavigateToView("DefectManager", "ActionAddEditNavigationView", navigationContext, new Dictionary<string, object> { { "ActionDetail", actionDetail }, { "MaximumActionDate", maximumActionDate } });
        }

        /// <inheritdoc />
        public void NavigateAddEditDefect(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parentID, string pgrId = default, string ptrId = default, string vesselId = default, string vesselName = default, string defectId = default, string closeTabNavigationDetail = default, object isNew = default, bool isDetails = default, bool isFromLinkedListing = default, object hazOccId = default, EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail associationModuleDetail = default, bool isFromBreakInPassage = default, bool canAddAttachmentInViewMode = default, bool isSelectedCorrectiveActionTab = default, bool isEditable = default)
        {
            // Several values go under keys unlike their parameter names: pgrId under
            // SystemAreaKey, ptrId under ComponentId, defectId under DefectWorkOrderId,
            // closeTabNavigationDetail under DamageFormLabel, isNew under ParentComponentIdKey,
            // isDetails under IsGuaranteeClaim, isFromLinkedListing under IsViewMode, and
            // associationModuleDetail under VesModuleAssociation. For example, isNew = true puts
            // true under ParentComponentIdKey. Optional arguments that are left out still add
            // their keys, with null or false.
            NavigateToView("DefectManager", "AddDefectNavigationView", navigationContext, new Dictionary<string, object> { { "ParentId", parentID }, { "SystemAreaKey", pgrId }, { "ComponentId", ptrId }, { "VesselId", vesselId }, { "VesselName", vesselName }, { "DefectWorkOrderId", defectId }, { "DamageFormLabel", closeTabNavigationDetail }, { "ParentComponentIdKey", isNew }, { "IsGuaranteeClaim", isDetails }, { "IsViewMode", isFromLinkedListing }, { "HazOccId", hazOccId }, { "VesModuleAssociation", associationModuleDetail }, { "IsFromBreakInPassage", isFromBreakInPassage }, { "CanAddAttachmentInViewMode", canAddAttachmentInViewMode }, { "IsSelectedCorrectiveActionTab", isSelectedCorrectiveActionTab } });
        }

        /// <inheritdoc />
        public void NavigateAddEditDefectFromInspection(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object systemAreaId, object componentId, object vesselId, string vesselName, object defectWorkOrderId, string damageFormLabel, object parentComponentId, bool isGuaranteeClaim, object description, object rank, object rankId, object assignedTo, object dateIssued, object dateDue, object findingsId, string parentId, object hazoccId = default)
        {
            // Builds the typed parameter instead of a dictionary and always sets IsFromInspection
            // to true. Each object argument is converted with as, which gives null instead of
            // throwing when the runtime type does not match. A Guid passed as componentId leaves
            // ComponentId null, and a string passed as dateIssued leaves DateIssued null, since
            // only a boxed DateTime converts to DateTime?. assignedTo is kept as an object.
            NavigateToView("DefectManager", "AddDefectNavigationView", navigationContext, new AddDefectNavigationViewParameters { SystemAreaId = systemAreaId as string, ComponentId = componentId as string, VesselId = vesselId as string, VesselName = vesselName, DefectWorkOrderId = defectWorkOrderId as string, DamageFormLabel = damageFormLabel, ParentComponentIdKey = parentComponentId as string, IsGuaranteeClaim = isGuaranteeClaim, Description = description as string, Rank = rank as string, RankId = rankId as string, AssignedTo = assignedTo, DateIssued = dateIssued as System.DateTime?, DateDue = dateDue as System.DateTime?, FindingsId = findingsId as string, ParentId = parentId, HazoccId = hazoccId as string, IsFromInspection = true });
        }

        /// <inheritdoc />
        public void NavigateAddEditDefects(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object hdmPlanninJobId, object dwoId, string ptrId, string vesselId, string taskGuid, string technicalDefectDwoId, string damageFormLabel, object buttonLabel, bool isDocNameRequired, bool isFromTechnicalManager, string hdwId, object value = default, object value2 = default, bool flag = default)
        {
            // Builds a dictionary for AddDefectNavigationView with the same keys as
            // NavigateAddEditDefect, filled from other sources: hdmPlanninJobId goes to ParentId,
            // dwoId to SystemAreaKey, taskGuid to VesselName, technicalDefectDwoId to
            // DefectWorkOrderId, buttonLabel to ParentComponentIdKey, isDocNameRequired to
            // IsGuaranteeClaim, and isFromTechnicalManager to IsViewMode.
            // CanAddAttachmentInViewMode is fixed at false. hdwId goes under
            // HotelDefectWorkOrderId, a key the other dictionary for this view does not have.
            NavigateToView("DefectManager", "AddDefectNavigationView", navigationContext, new Dictionary<string, object> { { "ParentId", hdmPlanninJobId }, { "SystemAreaKey", dwoId }, { "ComponentId", ptrId }, { "VesselId", vesselId }, { "VesselName", taskGuid }, { "DefectWorkOrderId", technicalDefectDwoId }, { "DamageFormLabel", damageFormLabel }, { "ParentComponentIdKey", buttonLabel }, { "IsGuaranteeClaim", isDocNameRequired }, { "IsViewMode", isFromTechnicalManager }, { "CanAddAttachmentInViewMode", false }, { "HotelDefectWorkOrderId", hdwId } });
        }

        /// <inheritdoc />
        public void NavigateAddEditHSE(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedHSE, bool isInEditMode, string popUpOrigin)
        {
            // The selected item is passed with the edit-mode flag boxed as a bool and the
            // popUpOrigin string.
            NavigateToView("DefectManager", "DefectHseAssessmentAddEditView", navigationContext, new Dictionary<string, object> { { "SelectedHSE", selectedHSE }, { "IsInEditMode", isInEditMode }, { "PopUpOrigin", popUpOrigin } });
        }

        /// <inheritdoc />
        public void NavigateAddEditTask(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object defectTaskId, object taskName = default, object estimatedCompletionDate = default)
        {
            // taskName and estimatedCompletionDate are optional. When they are left out, their
            // keys are still added with null values.
            NavigateToView("DefectManager", "AddTaskNavigationView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "DefectTaskId", defectTaskId }, { "TaskName", taskName }, { "EstimatedCompletionDate", estimatedCompletionDate } });
        }

        /// <inheritdoc />
        public void NavigateCheckSpares(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, string> parameter)
        {
            // The caller's Dictionary<string, string> is passed on as it is, so the view receives
            // string values instead of the Dictionary<string, object> most methods here build.
            NavigateToView("DefectManager", "CheckSparesView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateDefectApproveReschedule(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string vesselName, object defectWorkOrderId, object rescheduleCount, string parentId, bool canCheckDefectRescheduleRules)
        {
            // rescheduleCount is an object and is passed on unchanged.
            // canCheckDefectRescheduleRules is boxed as a bool.
            NavigateToView("DefectManager", "DefectApproveRescheduleWorkOrderNavigationView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "VesselName", vesselName }, { "DefectWorkOrderId", defectWorkOrderId }, { "RescheduleCount", rescheduleCount }, { "ParentId", parentId }, { "CanCheckDefectRescheduleRules", canCheckDefectRescheduleRules } });
        }

        /// <inheritdoc />
        public void NavigateDefectHistory(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string vesselName, string damageFormLabel, string defectWorkOrderId, bool? isGuaranteeClaim)
        {
            // isGuaranteeClaim ?? false turns a null flag into false, so the IsGuaranteeClaim key
            // always holds a bool: null gives false and true gives true.
            NavigateToView("DefectManager", "DefectHistoryNavigationView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "VesselName", vesselName }, { "DamageFormLabel", damageFormLabel }, { "DefectWorkOrderId", defectWorkOrderId }, { "IsGuaranteeClaim", isGuaranteeClaim ?? false } });
        }

        /// <inheritdoc />
        public void NavigateDefectReportWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The dictionary the caller built goes through unchanged, so its keys are whatever the
            // caller chose.
            NavigateToView("DefectManager", "DefectReportWorkDoneWizardView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateDefectReschedule(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string vesselName, string defectWorkOrderId, string parentId, bool canCheckDefectRescheduleRules)
        {
            // Uses the keys of NavigateDefectApproveReschedule without RescheduleCount, takes the
            // defect id as a string, and opens a different view.
            NavigateToView("DefectManager", "DefectRescheduleWorkOrderNavigationView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "VesselName", vesselName }, { "DefectWorkOrderId", defectWorkOrderId }, { "ParentId", parentId }, { "CanCheckDefectRescheduleRules", canCheckDefectRescheduleRules } });
        }

        /// <inheritdoc />
        public void NavigateDefectRescheduleHistory(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string dwoId)
        {
            // A single string id is the whole parameter, with no dictionary around it.
            NavigateToView("DefectManager", "DefectRescheduleHistoryView", navigationContext, dwoId);
        }

        /// <inheritdoc />
        public void NavigateDefectTaskMapping(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object defectIds)
        {
            // defectIds is untyped and is passed as given, next to the vessel id.
            NavigateToView("DefectManager", "MoveToTaskListView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "DefectIds", defectIds } });
        }

        /// <inheritdoc />
        public void NavigateFindSparePart(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string componentId, string parentId, object partList)
        {
            // partList is stored under PartListKey, a key that does not match the parameter name.
            NavigateToView("DefectManager", "DefectFindSpareView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "ComponentId", componentId }, { "ParentId", parentId }, { "PartListKey", partList } });
        }

        /// <inheritdoc />
        public void NavigateGuaranteeClaimApproval(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object defectWorkOrderId, bool isGuaranteeClaimAccept)
        {
            // isGuaranteeClaimAccept is boxed as a bool. The same view opens whether it is true or
            // false.
            NavigateToView("DefectManager", "GuaranteeClaimApprovalDetailView", navigationContext, new Dictionary<string, object> { { "DefectWorkOrderId", defectWorkOrderId }, { "IsGuaranteeClaimAccept", isGuaranteeClaimAccept } });
        }

        /// <inheritdoc />
        public void NavigateGuaranteeClaimReportWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object defectWorkOrderId, object vesselId)
        {
            // Only the defect id and the vessel id are passed, both as untyped objects.
            NavigateToView("DefectManager", "GuaranteeClaimReportWorkDoneView", navigationContext, new Dictionary<string, object> { { "DefectWorkOrderId", defectWorkOrderId }, { "VesselId", vesselId } });
        }

        /// <inheritdoc />
        public void NavigateLinkRequisition(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the caller's dictionary unchanged to LinkRequisitionDialogView.
            NavigateToView("DefectManager", "LinkRequisitionDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateMapAdditionalJob(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the caller's dictionary unchanged to MapAdditionalJobNavigationView.
            NavigateToView("DefectManager", "MapAdditionalJobNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateReopenDefectWorkOrderView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DefectManager.DefectManagerStartParameter parameter)
        {
            // The DefectManagerStartParameter is passed whole. Several methods below use the same
            // type, each for a different view.
            NavigateToView("DefectManager", "ReopenDefectWorkOrderView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateRequireCOCRequestNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DefectManager.DefectManagerStartParameter parameter)
        {
            // Passes the start parameter whole to RequireCOCRequestNavigationView.
            NavigateToView("DefectManager", "RequireCOCRequestNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateRequisition(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedDefect, string vesselId)
        {
            // selectedDefect is passed as an object under SelectedDefect, together with the vessel
            // id.
            NavigateToView("DefectManager", "DefectManagerRequisitionsView", navigationContext, new Dictionary<string, object> { { "SelectedDefect", selectedDefect }, { "VesselId", vesselId } });
        }

        /// <inheritdoc />
        public void NavigateToAddEditDefectCorrectiveActionClosureDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DefectManager.DefectManagerStartParameter parameter)
        {
            // Passes the start parameter whole. This closure dialog and the dialog opened by the
            // next method take the same parameter type.
            NavigateToView("DefectManager", "AddEditDefectCorrectiveActionClosureDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditDefectCorrectiveActionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DefectManager.DefectManagerStartParameter parameter)
        {
            // Passes the start parameter whole to AddEditDefectCorrectiveActionDialogView.
            NavigateToView("DefectManager", "AddEditDefectCorrectiveActionDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditDefectDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DefectManager.AddDefectNavigationViewParameters parameter)
        {
            // The caller builds the typed parameter itself, so every property it sets reaches the
            // view. This includes properties the other AddDefectNavigationView methods never fill,
            // such as the break-in and port-call fields.
            NavigateToView("DefectManager", "AddDefectNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToDefectCorrectiveActionViewLiksView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DefectManager.DefectManagerStartParameter parameter)
        {
            // Passes the start parameter whole to DefectCorrectiveActionViewLinksView.
            NavigateToView("DefectManager", "DefectCorrectiveActionViewLinksView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToDefectManager(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object filterCriteria, string defectId = default, bool isFromVesselDashboard = default, bool isFromTechnicalManager = default, bool locateComponent = default)
        {
            // filterCriteria goes under the key WorkBasketResquest and userMenuItem under
            // UserMenuItemParam, and the view must use those exact spellings. The three optional
            // flags are boxed as bools and default to false.
            NavigateToView("DefectManager", "DefectWorkBasketView", new Dictionary<string, object> { { "UserMenuItemParam", userMenuItem }, { "WorkBasketResquest", filterCriteria }, { "DefectWorkOrderId", defectId }, { "IsFromVesselDashboard", isFromVesselDashboard }, { "IsFromTechnicalManager", isFromTechnicalManager }, { "LocateComponent", locateComponent } });
        }

        /// <inheritdoc />
        public void NavigateToDefectManagerPlanning(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DefectManager.DefectManagerStartParameter parameter)
        {
            // Passes the start parameter whole to DefectManagerPlanningView.
            NavigateToView("DefectManager", "DefectManagerPlanningView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToDefectManagerRelatedEquipmentSpareView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DefectManager.DefectManagerStartParameter parameter)
        {
            // Passes the start parameter whole to DefectManagerRelatedEquipmentSpareView.
            NavigateToView("DefectManager", "DefectManagerRelatedEquipmentSpareView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToDefectOpenActionsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DefectManager.DefectManagerStartParameter parameter)
        {
            // Passes the start parameter whole to DefectOpenActionsDialogView.
            NavigateToView("DefectManager", "DefectOpenActionsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToDefectOpenOrdersDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DefectManager.DefectManagerStartParameter parameter)
        {
            // Passes the start parameter whole to DefectOpenOrdersDialogView.
            NavigateToView("DefectManager", "DefectOpenOrdersDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToRejectDefectView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object defectWorkOrderId, object componentId, string vesselId)
        {
            // defectWorkOrderId and componentId are untyped objects, while vesselId is a string.
            NavigateToView("DefectManager", "RejectDefectView", navigationContext, new Dictionary<string, object> { { "DefectWorkOrderId", defectWorkOrderId }, { "ComponentId", componentId }, { "VesselId", vesselId } });
        }

        /// <inheritdoc />
        public void NavigateToViewDefectCommentHistory(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string defectWorkOrderId, bool isShowFlagHistory = default)
        {
            // isShowFlagHistory defaults to false, so callers that leave it out still send the
            // key, with the value false.
            NavigateToView("DefectManager", "DefectCommentHistoryDialogView", navigationContext, new Dictionary<string, object> { { "DefectWorkOrderId", defectWorkOrderId }, { "IsShowFlagHistory", isShowFlagHistory } });
        }

        /// <inheritdoc />
        public void NavigateUpdateDefectCOC(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the caller's dictionary unchanged to UpdateCOCDetailsDialogView.
            NavigateToView("DefectManager", "UpdateCOCDetailsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateUpdateDefectDueDate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object defectWorkOrderId, string parentId, string vesselName)
        {
            // Sends four keys shared with the reschedule dialogs, without the rules flag, and
            // opens UpdateDefectDueDateView.
            NavigateToView("DefectManager", "UpdateDefectDueDateView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "DefectWorkOrderId", defectWorkOrderId }, { "ParentId", parentId }, { "VesselName", vesselName } });
        }

        /// <inheritdoc />
        public void NavigateViewDefectHSEAssessment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object pstId)
        {
            // pstId is stored twice: under ScheduleTaskId after as string, which gives null for
            // any non-string value, and unchanged under HseAssessmentKey. A string "A1" puts "A1"
            // in both keys, while a boxed int 5 leaves ScheduleTaskId null and puts 5 under
            // HseAssessmentKey.
            NavigateToView("DefectManager", "DefectHSEAssessmentView", navigationContext, new Dictionary<string, object> { { "ScheduleTaskId", pstId as string }, { "HseAssessmentKey", pstId } });
        }
    }
}
