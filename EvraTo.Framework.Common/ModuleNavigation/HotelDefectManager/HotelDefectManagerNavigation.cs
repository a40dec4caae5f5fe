/*
 * Opens the views of the HotelDefectManager area by handing calls to NavigateToView of
 * BaseModuleNavigation, with the module name "HotelDefectManager" passed both to the base
 * constructor and to every call. Each method picks a fixed registered view name and either passes
 * the caller's object or dictionary through unchanged, or packs its arguments into a new
 * Dictionary<string, object> under fixed string keys. Most methods also pass an
 * INavigationContext, while NavigateAddEditJobs, NavigateHdmJobs, NavigateReportWorkDone,
 * NavigateToComponentView, NavigateToHeadOfDepartmentView, NavigateToHotelDefectCrewTaskView,
 * NavigateToHotelDefectMaintenanceHistory, NavigateToManageHierarchyView and NavigateWorkOrder
 * call the overload without one. The class keeps no state of its own beyond what the base class
 * holds.
 */
using System.Collections.Generic;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.HotelDefectManager
{
    /// <summary>
    /// The navigation of the HotelDefectManager area: each method opens the registered view its name stands for.
    /// </summary>
    public class HotelDefectManagerNavigation : BaseModuleNavigation, IHotelDefectManagerNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public HotelDefectManagerNavigation(IModuleService moduleService)
            : base("HotelDefectManager", moduleService)
        {
        }

        /// <inheritdoc />
        public void NavigateAddDeleteRejectComment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string defectWorkOrderId, string parentId, bool isDeleteDefect)
        {
            // Packs the three arguments under keys that match their names; isDeleteDefect is
            // boxed, so whatever reads "IsDeleteDefect" gets a bool value from the object
            // dictionary.
            NavigateToView("HotelDefectManager", "HDMAddDeleteRejectCommentView", navigationContext, new Dictionary<string, object> { { "DefectWorkOrderId", defectWorkOrderId }, { "ParentId", parentId }, { "IsDeleteDefect", isDeleteDefect } });
        }

        /// <inheritdoc />
        public void NavigateAddEditHotelDefectMapSparesNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string componentId, string parentId, System.Collections.Generic.List<string> partList, bool isFromScheduledTask)
        {
            // The key names differ from the parameter names here: partList goes in under
            // "PartListKey", not "PartList", so any lookup of the list must use that exact key.
            NavigateToView("HotelDefectManager", "AddEditHotelDefectMapSparesNavigationView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "ComponentId", componentId }, { "ParentId", parentId }, { "PartListKey", partList }, { "IsFromScheduledTask", isFromScheduledTask } });
        }

        /// <inheritdoc />
        public void NavigateAddEditHotelDefectNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object selectedComponent, string parentId, EvraTo.Framework.Common.ModuleNavigation.HotelDefectManager.HotelDefectManagerStartParameter parameter, bool isEdit = default, bool isViewMode = default)
        {
            // Two flags collapse into one "IsViewMode" entry: with isEdit true and isViewMode
            // false the entry is true, and it is false only when both are false, which is the case
            // when both optional arguments are left at their default. The start parameter is
            // stored under "SelectedWorkOrder", not under a key named after the parameter.
            NavigateToView("HotelDefectManager", "AddEditHotelDefectNavigationView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "SelectedComponent", selectedComponent }, { "ParentId", parentId }, { "SelectedWorkOrder", parameter }, { "IsViewMode", isEdit || isViewMode } });
        }

        /// <inheritdoc />
        public void NavigateAddEditJobs(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object systemArea, object jobId, string parentId, bool copyJob = default, bool isInViewMode = default)
        {
            // Uses the overload without a navigation context. The menu item goes in under
            // "SelectedVessel", systemArea under "SystemAreaKey" and copyJob under "CopyJobKey";
            // copyJob and isInViewMode default to false.
            NavigateToView("HotelDefectManager", "HdmAddEditJobNavigationView", new Dictionary<string, object> { { "SelectedVessel", userMenuItem }, { "SystemAreaKey", systemArea }, { "JobId", jobId }, { "ParentId", parentId }, { "CopyJobKey", copyJob }, { "IsInViewMode", isInViewMode } });
        }

        /// <inheritdoc />
        public void NavigateAddInventoryLocation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselId, object parentId)
        {
            // Both ids are typed as object here, so the dictionary carries whatever id type the
            // caller passes.
            NavigateToView("HotelDefectManager", "HdmAddInventoryLocationView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "ParentId", parentId } });
        }

        /// <inheritdoc />
        public void NavigateAddOrEditComponent(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object id, string systemAreaId, string selectedPTRId, object componentId, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem selectedMenu, object selectedComponent, bool isReadOnly = default, bool isChildToSystemArea = default, bool isEditMode = default, bool isMarine = default, bool isShoreAdd = default, bool isFromShore = default)
        {
            // The dictionary keys are renamed from the arguments: id becomes
            // "ParentNavigationIdKey", systemAreaId "CategoryId", selectedPTRId "ComponentId",
            // componentId "ParentComponentIdKey", selectedComponent "CopyComponent", isReadOnly
            // "IsInViewMode" and isEditMode "isFromComponentsView". That last key starts with a
            // lowercase letter, and Dictionary<string, object> with its default comparer matches
            // keys case-sensitively.
            NavigateToView("HotelDefectManager", "AddEditHotelDefectComponentNavigationView", navigationContext, new Dictionary<string, object> { { "ParentNavigationIdKey", id }, { "CategoryId", systemAreaId }, { "ComponentId", selectedPTRId }, { "ParentComponentIdKey", componentId }, { "UserMenuItemParam", selectedMenu }, { "CopyComponent", selectedComponent }, { "IsInViewMode", isReadOnly }, { "IsChildSystemArea", isChildToSystemArea }, { "isFromComponentsView", isEditMode } });
        }

        /// <inheritdoc />
        public void NavigateAssignMultipleResponsibilityView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<EvraTo.Framework.Common.Model.Marine.HDM.HotelDefectWorkBasketResponse> defectTaskId, string vesselId, object crewRankDetail)
        {
            // Builds the same three keys as NavigateAssignResponsibilityView, but "DefectTaskId"
            // holds a list of work-basket responses rather than a single id, and a different view
            // is opened.
            NavigateToView("HotelDefectManager", "AssignMultipleResponsibilityDialogView", navigationContext, new Dictionary<string, object> { { "DefectTaskId", defectTaskId }, { "VesselId", vesselId }, { "CrewRankDetail", crewRankDetail } });
        }

        /// <inheritdoc />
        public void NavigateAssignResponsibilityView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object defectTaskId, string vesselId, object crewRankDetail)
        {
            // Uses the same keys as the multiple-assignment method, so a single defect task id and
            // a list both arrive under "DefectTaskId"; only the view name tells which shape to
            // expect.
            NavigateToView("HotelDefectManager", "AssignResponsibilityDialogView", navigationContext, new Dictionary<string, object> { { "DefectTaskId", defectTaskId }, { "VesselId", vesselId }, { "CrewRankDetail", crewRankDetail } });
        }

        /// <inheritdoc />
        public void NavigateCloneResource(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parentId, object componentList, object componentDetail)
        {
            // The component list and detail are stored under "ComponentListKey" and
            // "ComponentDetailKey" next to the parent id.
            NavigateToView("HotelDefectManager", "HdmCloneResourceView", navigationContext, new Dictionary<string, object> { { "ParentId", parentId }, { "ComponentListKey", componentList }, { "ComponentDetailKey", componentDetail } });
        }

        /// <inheritdoc />
        public void NavigateCommonCounterNotUpdatedDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object componentList)
        {
            // No dictionary is built here: componentList is passed straight through as the
            // parameter object.
            NavigateToView("HotelDefectManager", "CommonCounterNotUpdatedDialogView", navigationContext, componentList);
        }

        /// <inheritdoc />
        public void NavigateComponentCategorySystemAreaTree(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object parentId, object categoryId, object componentId, bool isParameterTabVisible, object parentComponentId, bool isEdit, bool isComponentView = default, bool systemArea = default)
        {
            // isEdit is stored under "IsAdd", and the bool systemArea under "SystemAreaKey", the
            // same key that NavigateAddEditJobs fills with an object. isComponentView and
            // systemArea default to false when omitted.
            NavigateToView("HotelDefectManager", "HotelDefectComponentCategorySystemAreaTreeView", navigationContext, new Dictionary<string, object> { { "SelectedVessel", userMenuItem }, { "ParentId", parentId }, { "CategoryId", categoryId }, { "ComponentId", componentId }, { "IsParameterTabVisibleKey", isParameterTabVisible }, { "ParentComponentIdKey", parentComponentId }, { "IsAdd", isEdit }, { "IsComponentView", isComponentView }, { "SystemAreaKey", systemArea } });
        }

        /// <inheritdoc />
        public void NavigateCopyComponent(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parentNavigationId, object selectedVesselComponent, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            // The menu item goes in under "UserMenuItemParam" and the parent id under
            // "ParentNavigationIdKey", the same keys NavigateAddOrEditComponent uses.
            NavigateToView("HotelDefectManager", "HotelDefectCopyComponentView", navigationContext, new Dictionary<string, object> { { "ParentNavigationIdKey", parentNavigationId }, { "SelectedVesselComponent", selectedVesselComponent }, { "UserMenuItemParam", userMenuItem } });
        }

        /// <inheritdoc />
        public void NavigateCopyComponentsAcrossCabinAreaDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parentNavigationId, string componentId, string vesselId)
        {
            // Packs the parent navigation id, component id and vessel id under three keys for the
            // copy-across-cabin-area view.
            NavigateToView("HotelDefectManager", "CopyComponentsAcrossCabinAreaView", navigationContext, new Dictionary<string, object> { { "ParentNavigationIdKey", parentNavigationId }, { "ComponentId", componentId }, { "VesselId", vesselId } });
        }

        /// <inheritdoc />
        public void NavigateCopyDescriptionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string parentId, string jobTypeId)
        {
            // All three values are strings and are stored under keys named after their parameters.
            NavigateToView("HotelDefectManager", "HdmCopyDescriptionDialogView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "ParentId", parentId }, { "JobTypeId", jobTypeId } });
        }

        /// <inheritdoc />
        public void NavigateEditReportWorkDone(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string parentId, string vesselId, object componentId, object workOrderId, bool ShowCloseOutCommentsOnly = default)
        {
            // ShowCloseOutCommentsOnly goes in under "IsInViewMode", so this dictionary marks view
            // mode with the same key as the component and job views; it is false when omitted.
            NavigateToView("HotelDefectManager", "EditReportWorkDoneNavigationView", navigationContext, new Dictionary<string, object> { { "ParentId", parentId }, { "VesselId", vesselId }, { "ComponentId", componentId }, { "WorkOrderId", workOrderId }, { "IsInViewMode", ShowCloseOutCommentsOnly } });
        }

        /// <inheritdoc />
        public void NavigateEditRoundReportWorkDone(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parentId, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object componentId, object workOrderId, object workOrderHistoryId)
        {
            // The menu item is stored under "SelectedVessel" here, while
            // NavigateHdmHistoryWODetail stores the same type under "VesselDetail".
            NavigateToView("HotelDefectManager", "HmmRoundsEditRwdNavigationView", navigationContext, new Dictionary<string, object> { { "ParentId", parentId }, { "SelectedVessel", userMenuItem }, { "ComponentId", componentId }, { "WorkOrderId", workOrderId }, { "WorkOrderHistoryId", workOrderHistoryId } });
        }

        /// <inheritdoc />
        public void NavigateHDMStandingWODialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            // Wraps the menu item in a one-entry dictionary under "SelectedVessel" instead of
            // passing it bare.
            NavigateToView("HotelDefectManager", "HdmStandingWorkOrderNavigationView", navigationContext, new Dictionary<string, object> { { "SelectedVessel", userMenuItem } });
        }

        /// <inheritdoc />
        public void NavigateHdmHistoryWODetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object workOrderId, object workOrderHistoryId, object scheduleTaskId, object componentId, object jobId)
        {
            // Six entries, with the menu item under "VesselDetail" and the work order, history,
            // scheduled task, component and job ids under keys matching their names.
            NavigateToView("HotelDefectManager", "HdmHistoryWODetailsNavigationView", navigationContext, new Dictionary<string, object> { { "VesselDetail", userMenuItem }, { "WorkOrderId", workOrderId }, { "WorkOrderHistoryId", workOrderHistoryId }, { "ScheduleTaskId", scheduleTaskId }, { "ComponentId", componentId }, { "JobId", jobId } });
        }

        /// <inheritdoc />
        public void NavigateHdmJobs(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            // Opens the jobs view without a navigation context, with the menu item alone under
            // "SelectedVessel".
            NavigateToView("HotelDefectManager", "HdmJobsView", new Dictionary<string, object> { { "SelectedVessel", userMenuItem } });
        }

        /// <inheritdoc />
        public void NavigateHmmChangeResponsibility(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parentId, string vesselId, string workOrderId)
        {
            // Packs the parent id, vessel id and work order id for the change-responsibility
            // dialog.
            NavigateToView("HotelDefectManager", "HmmChangeResponsibilityDialogView", navigationContext, new Dictionary<string, object> { { "ParentId", parentId }, { "VesselId", vesselId }, { "WorkOrderId", workOrderId } });
        }

        /// <inheritdoc />
        public void NavigateHmmCloseWorkOrderDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The caller's dictionary is passed through as is, so the caller chooses its keys and
            // this method adds none.
            NavigateToView("HotelDefectManager", "HmmCloseWorkOrderDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateHotelDefectApproveReschedule(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string workOrderId, string componentId, System.DateTime? dueDate, object parentId, string jobIntervalTypeId, int? rescheduleCount)
        {
            // dueDate and rescheduleCount are nullable; when either has no value, its key is still
            // added, and boxing an empty nullable stores null as the dictionary value.
            NavigateToView("HotelDefectManager", "HotelDefectApproveRescheduleNavigationView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "WorkOrderId", workOrderId }, { "ComponentId", componentId }, { "DueDate", dueDate }, { "ParentId", parentId }, { "JobIntervalTypeId", jobIntervalTypeId }, { "RescheduleCount", rescheduleCount } });
        }

        /// <inheritdoc />
        public void NavigateHotelDefectReportWorkDone(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the caller's dictionary through unchanged to the report-work-done view, with
            // no keys added here.
            NavigateToView("HotelDefectManager", "ReportWorkDoneNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateHotelDefectReschedule(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parentId, string vesselId, object workOrderRequest)
        {
            // The work order request object goes in under "WorkOrderRequest" with the parent and
            // vessel ids.
            NavigateToView("HotelDefectManager", "HotelDefectRescheduleNavigationView", navigationContext, new Dictionary<string, object> { { "ParentId", parentId }, { "VesselId", vesselId }, { "WorkOrderRequest", workOrderRequest } });
        }

        /// <inheritdoc />
        public void NavigateMapComponentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Passes the parameter object straight through, whatever its type, without wrapping it
            // in a dictionary.
            NavigateToView("HotelDefectManager", "HdmComponentMappingTabView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateMapSparesDailogue(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Like NavigateMapComponentDialog, passes the parameter object through without
            // building a dictionary.
            NavigateToView("HotelDefectManager", "HdmMapSparesDailogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateReopenWOComment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object workOrderRequest)
        {
            // Wraps the work order request alone under "WorkOrderRequest".
            NavigateToView("HotelDefectManager", "HMMReopenWOView", navigationContext, new Dictionary<string, object> { { "WorkOrderRequest", workOrderRequest } });
        }

        /// <inheritdoc />
        public void NavigateReportWorkDone(object parentId, object workOrderId, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object workOrderHistoryId = default, bool fromDashBoard = default)
        {
            // Opens the wizard without a navigation context. "EditReportWorkDone" is derived from
            // whether a history id was given: with workOrderHistoryId left at its default null the
            // entry is false, and with any non-null id it is true. fromDashBoard defaults to
            // false.
            NavigateToView("HotelDefectManager", "HotelReportWorkDoneWizardView", new Dictionary<string, object> { { "ParentId", parentId }, { "WorkOrderId", workOrderId }, { "VesselDetail", userMenuItem }, { "WorkOrderHistoryId", workOrderHistoryId }, { "EditReportWorkDone", workOrderHistoryId != null }, { "FromDashBoard", fromDashBoard } });
        }

        /// <inheritdoc />
        public void NavigateReschduleHistory(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object workOrderId, object workOrderHistoryId, bool getActiveLogs)
        {
            // getActiveLogs is stored under "GetActiveLogs" together with the work order and
            // history ids.
            NavigateToView("HotelDefectManager", "RescheduleHistoryView", navigationContext, new Dictionary<string, object> { { "WorkOrderId", workOrderId }, { "WorkOrderHistoryId", workOrderHistoryId }, { "GetActiveLogs", getActiveLogs } });
        }

        /// <inheritdoc />
        public void NavigateRoundsReportWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parentId, string vesselId, string workOrderId)
        {
            // Packs the parent id, vessel id and work order id for the rounds report view.
            NavigateToView("HotelDefectManager", "HdmRoundsReportWorkDoneView", navigationContext, new Dictionary<string, object> { { "ParentId", parentId }, { "VesselId", vesselId }, { "WorkOrderId", workOrderId } });
        }

        /// <inheritdoc />
        public void NavigateSearchDefectsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object parentId)
        {
            // Packs the vessel id and parent id for the search dialog.
            NavigateToView("HotelDefectManager", "SearchDefectsDialogView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "ParentId", parentId } });
        }

        /// <inheritdoc />
        public void NavigateSelectCrewDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object selectedCrew)
        {
            // Passes the current crew selection under "SelectedCrew" next to the vessel id.
            NavigateToView("HotelDefectManager", "SelectCrewDialogView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "SelectedCrew", selectedCrew } });
        }

        /// <inheritdoc />
        public void NavigateSystemAreaTreeDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, string parentId, string categoryId, bool isJobDetails, string jobId, string jobName, bool isAdd)
        {
            // isJobDetails and jobName are stored under "IsJobDetailsKey" and "JobNameKey", while
            // isAdd keeps its own name as "IsAdd".
            NavigateToView("HotelDefectManager", "HdmSystemAreaTreeDialogView", navigationContext, new Dictionary<string, object> { { "SelectedVessel", userMenuItem }, { "ParentId", parentId }, { "CategoryId", categoryId }, { "IsJobDetailsKey", isJobDetails }, { "JobId", jobId }, { "JobNameKey", jobName }, { "IsAdd", isAdd } });
        }

        /// <inheritdoc />
        public void NavigateToComponentView(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            // Opens the component view without a navigation context, with the menu item alone
            // under "UserMenuItemParam".
            NavigateToView("HotelDefectManager", "HotelDefectComponentView", new Dictionary<string, object> { { "UserMenuItemParam", userMenuItem } });
        }

        /// <inheritdoc />
        public void NavigateToCopyMultipleComponentsWizardDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object componentId, object parentComponentId, object pgrId, object parentNavigationId)
        {
            // parentComponentId goes in under "ParentComponentIdKey" and parentNavigationId under
            // "ParentNavigationIdKey"; the other three keys match their parameter names.
            NavigateToView("HotelDefectManager", "CopyMultipleComponentsWizardView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "ComponentId", componentId }, { "ParentComponentIdKey", parentComponentId }, { "PgrId", pgrId }, { "ParentNavigationIdKey", parentNavigationId } });
        }

        /// <inheritdoc />
        public void NavigateToHeadOfDepartmentView(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, EvraTo.Framework.Common.ModuleNavigation.HotelDefectManager.HotelDefectManagerStartParameter parameter, bool isFromVesselDashboard)
        {
            // The start parameter is stored under "SharedObject", next to the menu item and the
            // dashboard flag, and no navigation context is passed.
            NavigateToView("HotelDefectManager", "HotelDefectHeadOfDepartmentView", new Dictionary<string, object> { { "UserMenuItemParam", userMenuItem }, { "SharedObject", parameter }, { "IsFromVesselDashboard", isFromVesselDashboard } });
        }

        /// <inheritdoc />
        public void NavigateToHotelDefectCrewTaskView(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, bool isFromVesselDashboard)
        {
            // Uses the same two keys as NavigateToHotelDefectMaintenanceHistory; only the view
            // name differs.
            NavigateToView("HotelDefectManager", "HotelDefectCrewTaskView", new Dictionary<string, object> { { "UserMenuItemParam", userMenuItem }, { "IsFromVesselDashboard", isFromVesselDashboard } });
        }

        /// <inheritdoc />
        public void NavigateToHotelDefectMaintenanceHistory(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, bool isFromVesselDashboard)
        {
            // Builds the same "UserMenuItemParam" and "IsFromVesselDashboard" entries as the crew
            // task method, for the maintenance history view.
            NavigateToView("HotelDefectManager", "HotelDefectMaintenanceHistoryView", new Dictionary<string, object> { { "UserMenuItemParam", userMenuItem }, { "IsFromVesselDashboard", isFromVesselDashboard } });
        }

        /// <inheritdoc />
        public void NavigateToManageHierarchyView(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            // Opens the hierarchy start view with only the menu item, under "UserMenuItemParam".
            NavigateToView("HotelDefectManager", "HdmManageHierarchyStartView", new Dictionary<string, object> { { "UserMenuItemParam", userMenuItem } });
        }

        /// <inheritdoc />
        public void NavigateToMapJobDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The caller's dictionary is passed through unchanged, so its keys are set by the
            // caller.
            NavigateToView("HotelDefectManager", "HdmMapJobsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToRemoveComponentAcrossCabinDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object componentId, object parentId)
        {
            // Packs the vessel id, component id and parent id for the remove-across-cabin dialog.
            NavigateToView("HotelDefectManager", "RemoveComponentAcrossCabinDialogView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "ComponentId", componentId }, { "ParentId", parentId } });
        }

        /// <inheritdoc />
        public void NavigateToRetrieveComponentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object parentId)
        {
            // Uses the same "SelectedVessel" and "ParentId" keys as NavigateToRetrieveJobView, for
            // the retrieve-component view.
            NavigateToView("HotelDefectManager", "HotelDefectRetrieveComponentView", navigationContext, new Dictionary<string, object> { { "SelectedVessel", userMenuItem }, { "ParentId", parentId } });
        }

        /// <inheritdoc />
        public void NavigateToRetrieveJobView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object parentId)
        {
            // Same two keys as the component retrieve method, opening the job retrieve view
            // instead.
            NavigateToView("HotelDefectManager", "HdmRetrieveJobsView", navigationContext, new Dictionary<string, object> { { "SelectedVessel", userMenuItem }, { "ParentId", parentId } });
        }

        /// <inheritdoc />
        public void NavigateUpdateWorkOrderDescription(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parentId, string jobId, string description, bool isVesselDescription)
        {
            // The description text is stored under "DescriptionKey"; the other keys keep their
            // parameter names.
            NavigateToView("HotelDefectManager", "HdmUpdateWorkOrderDescriptionView", navigationContext, new Dictionary<string, object> { { "ParentId", parentId }, { "JobId", jobId }, { "DescriptionKey", description }, { "IsVesselDescription", isVesselDescription } });
        }

        /// <inheritdoc />
        public void NavigateVesselGuidelines(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string parentId, string vesselGuidelines)
        {
            // Passes the guidelines text under "VesselGuidelines" with the parent id.
            NavigateToView("HotelDefectManager", "EditVesselGuidelinesDialogView", navigationContext, new Dictionary<string, object> { { "ParentId", parentId }, { "VesselGuidelines", vesselGuidelines } });
        }

        /// <inheritdoc />
        public void NavigateViewRoundsReportWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object workOrderId, object workOrderHistoryId, object componentId)
        {
            // The menu item is stored under "VesselDetail", as in NavigateHdmHistoryWODetail,
            // alongside the work order, history and component ids.
            NavigateToView("HotelDefectManager", "HdmViewRoundWODialogView", navigationContext, new Dictionary<string, object> { { "VesselDetail", userMenuItem }, { "WorkOrderId", workOrderId }, { "WorkOrderHistoryId", workOrderHistoryId }, { "ComponentId", componentId } });
        }

        /// <inheritdoc />
        public void NavigateWorkOrder(object parameter)
        {
            // Opens the work order view without a navigation context, and passes the parameter
            // object through as it is.
            NavigateToView("HotelDefectManager", "HMMWorkOrderView", parameter);
        }

        /// <inheritdoc />
        public void NavigateWorkOrderJobDescription(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object workOrderRequest, object jobId)
        {
            // Packs the work order request and job id for the job description view.
            NavigateToView("HotelDefectManager", "HdmWOJobDetailsView", navigationContext, new Dictionary<string, object> { { "WorkOrderRequest", workOrderRequest }, { "JobId", jobId } });
        }

        /// <inheritdoc />
        public void NavigateWorkOrderSpareDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object workOrderRequest)
        {
            // Wraps the work order request alone under "WorkOrderRequest" for the spares view.
            NavigateToView("HotelDefectManager", "HdmSparesNavigationView", navigationContext, new Dictionary<string, object> { { "WorkOrderRequest", workOrderRequest } });
        }
    }
}
