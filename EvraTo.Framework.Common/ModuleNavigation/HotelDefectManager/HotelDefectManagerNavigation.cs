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
        public void NavigateAddDeleteRejectComment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, bool flag)
        {
            NavigateToView("HotelDefectManager", "HDMAddDeleteRejectCommentView", navigationContext, new Dictionary<string, object> { { "DefectWorkOrderId", text }, { "ParentId", text2 }, { "IsDeleteDefect", flag } });
        }

        /// <inheritdoc />
        public void NavigateAddEditHotelDefectMapSparesNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, System.Collections.Generic.List<string> items, bool flag)
        {
            NavigateToView("HotelDefectManager", "AddEditHotelDefectMapSparesNavigationView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "ComponentId", text2 }, { "ParentId", text3 }, { "PartListKey", items }, { "IsFromScheduledTask", flag } });
        }

        /// <inheritdoc />
        public void NavigateAddEditHotelDefectNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value, string text2, EvraTo.Framework.Common.ModuleNavigation.HotelDefectManager.HotelDefectManagerStartParameter parameter, bool isEdit = default, bool isViewMode = default)
        {
            NavigateToView("HotelDefectManager", "AddEditHotelDefectNavigationView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "SelectedComponent", value }, { "ParentId", text2 }, { "SelectedWorkOrder", parameter }, { "IsViewMode", isEdit || isViewMode } });
        }

        /// <inheritdoc />
        public void NavigateAddEditJobs(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value, object value2, string text, bool flag = default, bool flag2 = default)
        {
            NavigateToView("HotelDefectManager", "HdmAddEditJobNavigationView", new Dictionary<string, object> { { "SelectedVessel", userMenuItem }, { "SystemAreaKey", value }, { "JobId", value2 }, { "ParentId", text }, { "CopyJobKey", flag }, { "IsInViewMode", flag2 } });
        }

        /// <inheritdoc />
        public void NavigateAddInventoryLocation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2)
        {
            NavigateToView("HotelDefectManager", "HdmAddInventoryLocationView", navigationContext, new Dictionary<string, object> { { "VesselId", value }, { "ParentId", value2 } });
        }

        /// <inheritdoc />
        public void NavigateAddOrEditComponent(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object id, string systemAreaId, string selectedPTRId, object componentId, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem selectedMenu, object selectedComponent, bool isReadOnly = default, bool isChildToSystemArea = default, bool isEditMode = default, bool isMarine = default, bool isShoreAdd = default, bool isFromShore = default)
        {
            NavigateToView("HotelDefectManager", "AddEditHotelDefectComponentNavigationView", navigationContext, new Dictionary<string, object> { { "ParentNavigationIdKey", id }, { "CategoryId", systemAreaId }, { "ComponentId", selectedPTRId }, { "ParentComponentIdKey", componentId }, { "UserMenuItemParam", selectedMenu }, { "CopyComponent", selectedComponent }, { "IsInViewMode", isReadOnly }, { "IsChildSystemArea", isChildToSystemArea }, { "isFromComponentsView", isEditMode } });
        }

        /// <inheritdoc />
        public void NavigateAssignMultipleResponsibilityView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<EvraTo.Framework.Common.Model.Marine.HDM.HotelDefectWorkBasketResponse> items, string text, object value)
        {
            NavigateToView("HotelDefectManager", "AssignMultipleResponsibilityDialogView", navigationContext, new Dictionary<string, object> { { "DefectTaskId", items }, { "VesselId", text }, { "CrewRankDetail", value } });
        }

        /// <inheritdoc />
        public void NavigateAssignResponsibilityView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, object value2)
        {
            NavigateToView("HotelDefectManager", "AssignResponsibilityDialogView", navigationContext, new Dictionary<string, object> { { "DefectTaskId", value }, { "VesselId", text }, { "CrewRankDetail", value2 } });
        }

        /// <inheritdoc />
        public void NavigateCloneResource(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3)
        {
            NavigateToView("HotelDefectManager", "HdmCloneResourceView", navigationContext, new Dictionary<string, object> { { "ParentId", value }, { "ComponentListKey", value2 }, { "ComponentDetailKey", value3 } });
        }

        /// <inheritdoc />
        public void NavigateCommonCounterNotUpdatedDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("HotelDefectManager", "CommonCounterNotUpdatedDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateComponentCategorySystemAreaTree(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value, object value2, object value3, bool flag, object value4, bool isEdit, bool flag2 = default, bool flag3 = default)
        {
            NavigateToView("HotelDefectManager", "HotelDefectComponentCategorySystemAreaTreeView", navigationContext, new Dictionary<string, object> { { "SelectedVessel", userMenuItem }, { "ParentId", value }, { "CategoryId", value2 }, { "ComponentId", value3 }, { "IsParameterTabVisibleKey", flag }, { "ParentComponentIdKey", value4 }, { "IsAdd", isEdit }, { "IsComponentView", flag2 }, { "SystemAreaKey", flag3 } });
        }

        /// <inheritdoc />
        public void NavigateCopyComponent(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            NavigateToView("HotelDefectManager", "HotelDefectCopyComponentView", navigationContext, new Dictionary<string, object> { { "ParentNavigationIdKey", value }, { "SelectedVesselComponent", value2 }, { "UserMenuItemParam", userMenuItem } });
        }

        /// <inheritdoc />
        public void NavigateCopyComponentsAcrossCabinAreaDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, string text2)
        {
            NavigateToView("HotelDefectManager", "CopyComponentsAcrossCabinAreaView", navigationContext, new Dictionary<string, object> { { "ParentNavigationIdKey", value }, { "ComponentId", text }, { "VesselId", text2 } });
        }

        /// <inheritdoc />
        public void NavigateCopyDescriptionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3)
        {
            NavigateToView("HotelDefectManager", "HdmCopyDescriptionDialogView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "ParentId", text2 }, { "JobTypeId", text3 } });
        }

        /// <inheritdoc />
        public void NavigateEditReportWorkDone(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, object value, object value2, bool ShowCloseOutCommentsOnly = default)
        {
            NavigateToView("HotelDefectManager", "EditReportWorkDoneNavigationView", navigationContext, new Dictionary<string, object> { { "ParentId", text }, { "VesselId", text2 }, { "ComponentId", value }, { "WorkOrderId", value2 }, { "IsInViewMode", ShowCloseOutCommentsOnly } });
        }

        /// <inheritdoc />
        public void NavigateEditRoundReportWorkDone(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value2, object value3, object value4)
        {
            NavigateToView("HotelDefectManager", "HmmRoundsEditRwdNavigationView", navigationContext, new Dictionary<string, object> { { "ParentId", value }, { "SelectedVessel", userMenuItem }, { "ComponentId", value2 }, { "WorkOrderId", value3 }, { "WorkOrderHistoryId", value4 } });
        }

        /// <inheritdoc />
        public void NavigateHDMStandingWODialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            NavigateToView("HotelDefectManager", "HdmStandingWorkOrderNavigationView", navigationContext, new Dictionary<string, object> { { "SelectedVessel", userMenuItem } });
        }

        /// <inheritdoc />
        public void NavigateHdmHistoryWODetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value, object value2, object value3, object value4, object value5)
        {
            NavigateToView("HotelDefectManager", "HdmHistoryWODetailsNavigationView", navigationContext, new Dictionary<string, object> { { "VesselDetail", userMenuItem }, { "WorkOrderId", value }, { "WorkOrderHistoryId", value2 }, { "ScheduleTaskId", value3 }, { "ComponentId", value4 }, { "JobId", value5 } });
        }

        /// <inheritdoc />
        public void NavigateHdmJobs(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            NavigateToView("HotelDefectManager", "HdmJobsView", new Dictionary<string, object> { { "SelectedVessel", userMenuItem } });
        }

        /// <inheritdoc />
        public void NavigateHmmChangeResponsibility(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, string text2)
        {
            NavigateToView("HotelDefectManager", "HmmChangeResponsibilityDialogView", navigationContext, new Dictionary<string, object> { { "ParentId", value }, { "VesselId", text }, { "WorkOrderId", text2 } });
        }

        /// <inheritdoc />
        public void NavigateHmmCloseWorkOrderDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("HotelDefectManager", "HmmCloseWorkOrderDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateHotelDefectApproveReschedule(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, System.DateTime? dateTime, object value, string text4, int? number)
        {
            NavigateToView("HotelDefectManager", "HotelDefectApproveRescheduleNavigationView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "WorkOrderId", text2 }, { "ComponentId", text3 }, { "DueDate", dateTime }, { "ParentId", value }, { "JobIntervalTypeId", text4 }, { "RescheduleCount", number } });
        }

        /// <inheritdoc />
        public void NavigateHotelDefectReportWorkDone(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("HotelDefectManager", "ReportWorkDoneNavigationView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateHotelDefectReschedule(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, object value2)
        {
            NavigateToView("HotelDefectManager", "HotelDefectRescheduleNavigationView", navigationContext, new Dictionary<string, object> { { "ParentId", value }, { "VesselId", text }, { "WorkOrderRequest", value2 } });
        }

        /// <inheritdoc />
        public void NavigateMapComponentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("HotelDefectManager", "HdmComponentMappingTabView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateMapSparesDailogue(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("HotelDefectManager", "HdmMapSparesDailogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateReopenWOComment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("HotelDefectManager", "HMMReopenWOView", navigationContext, new Dictionary<string, object> { { "WorkOrderRequest", value } });
        }

        /// <inheritdoc />
        public void NavigateReportWorkDone(object value, object value2, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value3 = default, bool fromDashBoard = default)
        {
            NavigateToView("HotelDefectManager", "HotelReportWorkDoneWizardView", new Dictionary<string, object> { { "ParentId", value }, { "WorkOrderId", value2 }, { "VesselDetail", userMenuItem }, { "WorkOrderHistoryId", value3 }, { "EditReportWorkDone", value3 != null }, { "FromDashBoard", fromDashBoard } });
        }

        /// <inheritdoc />
        public void NavigateReschduleHistory(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, bool flag)
        {
            NavigateToView("HotelDefectManager", "RescheduleHistoryView", navigationContext, new Dictionary<string, object> { { "WorkOrderId", value }, { "WorkOrderHistoryId", value2 }, { "GetActiveLogs", flag } });
        }

        /// <inheritdoc />
        public void NavigateRoundsReportWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, string text2)
        {
            NavigateToView("HotelDefectManager", "HdmRoundsReportWorkDoneView", navigationContext, new Dictionary<string, object> { { "ParentId", value }, { "VesselId", text }, { "WorkOrderId", text2 } });
        }

        /// <inheritdoc />
        public void NavigateSearchDefectsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value)
        {
            NavigateToView("HotelDefectManager", "SearchDefectsDialogView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "ParentId", value } });
        }

        /// <inheritdoc />
        public void NavigateSelectCrewDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value)
        {
            NavigateToView("HotelDefectManager", "SelectCrewDialogView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "SelectedCrew", value } });
        }

        /// <inheritdoc />
        public void NavigateSystemAreaTreeDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, string text, string text2, bool flag, string text3, string text4, bool flag2)
        {
            NavigateToView("HotelDefectManager", "HdmSystemAreaTreeDialogView", navigationContext, new Dictionary<string, object> { { "SelectedVessel", userMenuItem }, { "ParentId", text }, { "CategoryId", text2 }, { "IsJobDetailsKey", flag }, { "JobId", text3 }, { "JobNameKey", text4 }, { "IsAdd", flag2 } });
        }

        /// <inheritdoc />
        public void NavigateToComponentView(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            NavigateToView("HotelDefectManager", "HotelDefectComponentView", new Dictionary<string, object> { { "UserMenuItemParam", userMenuItem } });
        }

        /// <inheritdoc />
        public void NavigateToCopyMultipleComponentsWizardDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value, object value2, object value3, object value4)
        {
            NavigateToView("HotelDefectManager", "CopyMultipleComponentsWizardView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "ComponentId", value }, { "ParentComponentIdKey", value2 }, { "PgrId", value3 }, { "ParentNavigationIdKey", value4 } });
        }

        /// <inheritdoc />
        public void NavigateToHeadOfDepartmentView(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, EvraTo.Framework.Common.ModuleNavigation.HotelDefectManager.HotelDefectManagerStartParameter parameter, bool flag)
        {
            NavigateToView("HotelDefectManager", "HotelDefectHeadOfDepartmentView", new Dictionary<string, object> { { "UserMenuItemParam", userMenuItem }, { "SharedObject", parameter }, { "IsFromVesselDashboard", flag } });
        }

        /// <inheritdoc />
        public void NavigateToHotelDefectCrewTaskView(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, bool flag)
        {
            NavigateToView("HotelDefectManager", "HotelDefectCrewTaskView", new Dictionary<string, object> { { "UserMenuItemParam", userMenuItem }, { "IsFromVesselDashboard", flag } });
        }

        /// <inheritdoc />
        public void NavigateToHotelDefectMaintenanceHistory(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, bool flag)
        {
            NavigateToView("HotelDefectManager", "HotelDefectMaintenanceHistoryView", new Dictionary<string, object> { { "UserMenuItemParam", userMenuItem }, { "IsFromVesselDashboard", flag } });
        }

        /// <inheritdoc />
        public void NavigateToManageHierarchyView(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            NavigateToView("HotelDefectManager", "HdmManageHierarchyStartView", new Dictionary<string, object> { { "UserMenuItemParam", userMenuItem } });
        }

        /// <inheritdoc />
        public void NavigateToMapJobDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("HotelDefectManager", "HdmMapJobsDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToRemoveComponentAcrossCabinDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value, object value2)
        {
            NavigateToView("HotelDefectManager", "RemoveComponentAcrossCabinDialogView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "ComponentId", value }, { "ParentId", value2 } });
        }

        /// <inheritdoc />
        public void NavigateToRetrieveComponentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value)
        {
            NavigateToView("HotelDefectManager", "HotelDefectRetrieveComponentView", navigationContext, new Dictionary<string, object> { { "SelectedVessel", userMenuItem }, { "ParentId", value } });
        }

        /// <inheritdoc />
        public void NavigateToRetrieveJobView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value)
        {
            NavigateToView("HotelDefectManager", "HdmRetrieveJobsView", navigationContext, new Dictionary<string, object> { { "SelectedVessel", userMenuItem }, { "ParentId", value } });
        }

        /// <inheritdoc />
        public void NavigateUpdateWorkOrderDescription(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, string text2, bool flag)
        {
            NavigateToView("HotelDefectManager", "HdmUpdateWorkOrderDescriptionView", navigationContext, new Dictionary<string, object> { { "ParentId", value }, { "JobId", text }, { "DescriptionKey", text2 }, { "IsVesselDescription", flag } });
        }

        /// <inheritdoc />
        public void NavigateVesselGuidelines(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2)
        {
            NavigateToView("HotelDefectManager", "EditVesselGuidelinesDialogView", navigationContext, new Dictionary<string, object> { { "ParentId", text }, { "VesselGuidelines", text2 } });
        }

        /// <inheritdoc />
        public void NavigateViewRoundsReportWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value, object value2, object value3)
        {
            NavigateToView("HotelDefectManager", "HdmViewRoundWODialogView", navigationContext, new Dictionary<string, object> { { "VesselDetail", userMenuItem }, { "WorkOrderId", value }, { "WorkOrderHistoryId", value2 }, { "ComponentId", value3 } });
        }

        /// <inheritdoc />
        public void NavigateWorkOrder(object value)
        {
            NavigateToView("HotelDefectManager", "HMMWorkOrderView", value);
        }

        /// <inheritdoc />
        public void NavigateWorkOrderJobDescription(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2)
        {
            NavigateToView("HotelDefectManager", "HdmWOJobDetailsView", navigationContext, new Dictionary<string, object> { { "WorkOrderRequest", value }, { "JobId", value2 } });
        }

        /// <inheritdoc />
        public void NavigateWorkOrderSpareDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("HotelDefectManager", "HdmSparesNavigationView", navigationContext, new Dictionary<string, object> { { "WorkOrderRequest", value } });
        }
    }
}
