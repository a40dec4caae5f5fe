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
            Navigate(nameof(NavigateAddDeleteRejectComment), navigationContext, new Dictionary<string, object> { { "DefectWorkOrderId", text }, { "ParentId", text2 }, { "IsDeleteDefect", flag } });
        }

        /// <inheritdoc />
        public void NavigateAddEditHotelDefectMapSparesNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, System.Collections.Generic.List<string> items, bool flag)
        {
            Navigate(nameof(NavigateAddEditHotelDefectMapSparesNavigationView), navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "ComponentId", text2 }, { "ParentId", text3 }, { "PartListKey", items }, { "IsFromScheduledTask", flag } });
        }

        /// <inheritdoc />
        public void NavigateAddEditHotelDefectNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value, string text2, EvraTo.Framework.Common.ModuleNavigation.HotelDefectManager.HotelDefectManagerStartParameter parameter, bool isEdit = default, bool isViewMode = default)
        {
            Navigate(nameof(NavigateAddEditHotelDefectNavigationView), navigationContext, text, value, text2, parameter, isEdit, isViewMode);
        }

        /// <inheritdoc />
        public void NavigateAddEditJobs(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value, object value2, string text, bool flag = default, bool flag2 = default)
        {
            Navigate("HdmAddEditJobNavigationView", new Dictionary<string, object> { { "SelectedVessel", userMenuItem }, { "SystemAreaKey", value }, { "JobId", value2 }, { "ParentId", text }, { "CopyJobKey", flag }, { "IsInViewMode", flag2 } });
        }

        /// <inheritdoc />
        public void NavigateAddInventoryLocation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2)
        {
            Navigate(nameof(NavigateAddInventoryLocation), navigationContext, value, value2);
        }

        /// <inheritdoc />
        public void NavigateAddOrEditComponent(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object id, string systemAreaId, string selectedPTRId, object componentId, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem selectedMenu, object selectedComponent, bool isReadOnly = default, bool isChildToSystemArea = default, bool isEditMode = default, bool isMarine = default, bool isShoreAdd = default, bool isFromShore = default)
        {
            Navigate("AddEditHotelDefectComponentNavigationView", navigationContext, id, systemAreaId, selectedPTRId, componentId, selectedMenu, selectedComponent, isReadOnly, isChildToSystemArea, isEditMode, isMarine, isShoreAdd, isFromShore);
        }

        /// <inheritdoc />
        public void NavigateAssignMultipleResponsibilityView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<EvraTo.Framework.Common.Model.Marine.HDM.HotelDefectWorkBasketResponse> items, string text, object value)
        {
            Navigate(nameof(NavigateAssignMultipleResponsibilityView), navigationContext, items, text, value);
        }

        /// <inheritdoc />
        public void NavigateAssignResponsibilityView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, object value2)
        {
            Navigate(nameof(NavigateAssignResponsibilityView), navigationContext, value, text, value2);
        }

        /// <inheritdoc />
        public void NavigateCloneResource(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3)
        {
            Navigate(nameof(NavigateCloneResource), navigationContext, value, value2, value3);
        }

        /// <inheritdoc />
        public void NavigateCommonCounterNotUpdatedDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateCommonCounterNotUpdatedDialog), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateComponentCategorySystemAreaTree(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value, object value2, object value3, bool flag, object value4, bool isEdit, bool flag2 = default, bool flag3 = default)
        {
            Navigate(nameof(NavigateComponentCategorySystemAreaTree), navigationContext, userMenuItem, value, value2, value3, flag, value4, isEdit, flag2, flag3);
        }

        /// <inheritdoc />
        public void NavigateCopyComponent(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            Navigate(nameof(NavigateCopyComponent), navigationContext, value, value2, userMenuItem);
        }

        /// <inheritdoc />
        public void NavigateCopyComponentsAcrossCabinAreaDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, string text2)
        {
            Navigate(nameof(NavigateCopyComponentsAcrossCabinAreaDialog), navigationContext, value, text, text2);
        }

        /// <inheritdoc />
        public void NavigateCopyDescriptionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3)
        {
            Navigate(nameof(NavigateCopyDescriptionDialog), navigationContext, text, text2, text3);
        }

        /// <inheritdoc />
        public void NavigateEditReportWorkDone(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, object value, object value2, bool ShowCloseOutCommentsOnly = default)
        {
            Navigate(nameof(NavigateEditReportWorkDone), navigationContext, text, text2, value, value2, ShowCloseOutCommentsOnly);
        }

        /// <inheritdoc />
        public void NavigateEditRoundReportWorkDone(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value2, object value3, object value4)
        {
            Navigate("HmmRoundsEditRwdNavigationView", navigationContext, value, userMenuItem, value2, value3, value4);
        }

        /// <inheritdoc />
        public void NavigateHDMStandingWODialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            Navigate(nameof(NavigateHDMStandingWODialog), navigationContext, userMenuItem);
        }

        /// <inheritdoc />
        public void NavigateHdmHistoryWODetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value, object value2, object value3, object value4, object value5)
        {
            Navigate(nameof(NavigateHdmHistoryWODetail), navigationContext, new Dictionary<string, object> { { "VesselDetail", userMenuItem }, { "WorkOrderId", value }, { "WorkOrderHistoryId", value2 }, { "ScheduleTaskId", value3 }, { "ComponentId", value4 }, { "JobId", value5 } });
        }

        /// <inheritdoc />
        public void NavigateHdmJobs(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            Navigate(nameof(NavigateHdmJobs), userMenuItem);
        }

        /// <inheritdoc />
        public void NavigateHmmChangeResponsibility(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, string text2)
        {
            Navigate(nameof(NavigateHmmChangeResponsibility), navigationContext, value, text, text2);
        }

        /// <inheritdoc />
        public void NavigateHmmCloseWorkOrderDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateHmmCloseWorkOrderDialog), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateHotelDefectApproveReschedule(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, System.DateTime? dateTime, object value, string text4, int? number)
        {
            Navigate(nameof(NavigateHotelDefectApproveReschedule), navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "WorkOrderId", text2 }, { "ComponentId", text3 }, { "DueDate", dateTime }, { "ParentId", value }, { "JobIntervalTypeId", text4 }, { "RescheduleCount", number } });
        }

        /// <inheritdoc />
        public void NavigateHotelDefectReportWorkDone(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("ReportWorkDoneNavigationView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateHotelDefectReschedule(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, object value2)
        {
            Navigate(nameof(NavigateHotelDefectReschedule), navigationContext, new Dictionary<string, object> { { "ParentId", value }, { "VesselId", text }, { "WorkOrderRequest", value2 } });
        }

        /// <inheritdoc />
        public void NavigateMapComponentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateMapComponentDialog), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateMapSparesDailogue(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate("HdmMapSparesDailogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateReopenWOComment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate("HMMReopenWOView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateReportWorkDone(object value, object value2, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value3 = default, bool fromDashBoard = default)
        {
            Navigate("HotelReportWorkDoneWizardView", new Dictionary<string, object> { { "ParentId", value }, { "WorkOrderId", value2 }, { "VesselDetail", userMenuItem }, { "WorkOrderHistoryId", value3 }, { "EditReportWorkDone", value3 != null }, { "FromDashBoard", fromDashBoard } });
        }

        /// <inheritdoc />
        public void NavigateReschduleHistory(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, bool flag)
        {
            Navigate("RescheduleHistoryView", navigationContext, new Dictionary<string, object> { { "WorkOrderId", value }, { "WorkOrderHistoryId", value2 }, { "GetActiveLogs", flag } });
        }

        /// <inheritdoc />
        public void NavigateRoundsReportWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, string text2)
        {
            Navigate("HdmRoundsReportWorkDoneView", navigationContext, new Dictionary<string, object> { { "ParentId", value }, { "VesselId", text }, { "WorkOrderId", text2 } });
        }

        /// <inheritdoc />
        public void NavigateSearchDefectsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value)
        {
            Navigate(nameof(NavigateSearchDefectsDialog), navigationContext, text, value);
        }

        /// <inheritdoc />
        public void NavigateSelectCrewDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value)
        {
            Navigate(nameof(NavigateSelectCrewDialog), navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "SelectedCrew", value } });
        }

        /// <inheritdoc />
        public void NavigateSystemAreaTreeDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, string text, string text2, bool flag, string text3, string text4, bool flag2)
        {
            Navigate("HdmSystemAreaTreeDialogView", navigationContext, new Dictionary<string, object> { { "SelectedVessel", userMenuItem }, { "ParentId", text }, { "CategoryId", text2 }, { "IsJobDetailsKey", flag }, { "JobId", text3 }, { "JobNameKey", text4 }, { "IsAdd", flag2 } });
        }

        /// <inheritdoc />
        public void NavigateToComponentView(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            Navigate(nameof(NavigateToComponentView), new Dictionary<string, object> { { "UserMenuItemParam", userMenuItem } });
        }

        /// <inheritdoc />
        public void NavigateToCopyMultipleComponentsWizardDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value, object value2, object value3, object value4)
        {
            Navigate(nameof(NavigateToCopyMultipleComponentsWizardDialog), navigationContext, text, value, value2, value3, value4);
        }

        /// <inheritdoc />
        public void NavigateToHeadOfDepartmentView(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, EvraTo.Framework.Common.ModuleNavigation.HotelDefectManager.HotelDefectManagerStartParameter parameter, bool flag)
        {
            Navigate(nameof(NavigateToHeadOfDepartmentView), userMenuItem, parameter, flag);
        }

        /// <inheritdoc />
        public void NavigateToHotelDefectCrewTaskView(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, bool flag)
        {
            Navigate(nameof(NavigateToHotelDefectCrewTaskView), userMenuItem, flag);
        }

        /// <inheritdoc />
        public void NavigateToHotelDefectMaintenanceHistory(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, bool flag)
        {
            Navigate(nameof(NavigateToHotelDefectMaintenanceHistory), userMenuItem, flag);
        }

        /// <inheritdoc />
        public void NavigateToManageHierarchyView(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            Navigate(nameof(NavigateToManageHierarchyView), new Dictionary<string, object> { { "UserMenuItemParam", userMenuItem } });
        }

        /// <inheritdoc />
        public void NavigateToMapJobDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToMapJobDialog), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToRemoveComponentAcrossCabinDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value, object value2)
        {
            Navigate(nameof(NavigateToRemoveComponentAcrossCabinDialogView), navigationContext, text, value, value2);
        }

        /// <inheritdoc />
        public void NavigateToRetrieveComponentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value)
        {
            Navigate(nameof(NavigateToRetrieveComponentView), navigationContext, userMenuItem, value);
        }

        /// <inheritdoc />
        public void NavigateToRetrieveJobView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value)
        {
            Navigate(nameof(NavigateToRetrieveJobView), navigationContext, userMenuItem, value);
        }

        /// <inheritdoc />
        public void NavigateUpdateWorkOrderDescription(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, string text2, bool flag)
        {
            Navigate(nameof(NavigateUpdateWorkOrderDescription), navigationContext, new Dictionary<string, object> { { "ParentId", value }, { "JobId", text }, { "DescriptionKey", text2 }, { "IsVesselDescription", flag } });
        }

        /// <inheritdoc />
        public void NavigateVesselGuidelines(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2)
        {
            Navigate(nameof(NavigateVesselGuidelines), navigationContext, text, text2);
        }

        /// <inheritdoc />
        public void NavigateViewRoundsReportWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value, object value2, object value3)
        {
            Navigate("HdmViewRoundWODialogView", navigationContext, userMenuItem, value, value2, value3);
        }

        /// <inheritdoc />
        public void NavigateWorkOrder(object value)
        {
            Navigate("HMMWorkOrderView", value);
        }

        /// <inheritdoc />
        public void NavigateWorkOrderJobDescription(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2)
        {
            Navigate("HdmWOJobDetailsView", navigationContext, value, value2);
        }

        /// <inheritdoc />
        public void NavigateWorkOrderSpareDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate("HdmSparesNavigationView", navigationContext, value);
        }
    }
}
