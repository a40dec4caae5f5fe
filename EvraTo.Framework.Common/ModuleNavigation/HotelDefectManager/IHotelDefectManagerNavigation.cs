namespace EvraTo.Framework.Common.ModuleNavigation.HotelDefectManager
{
    /// <summary>
    /// Opens the views of the HotelDefectManager area.
    /// </summary>
    public interface IHotelDefectManagerNavigation
    {
        /// <summary>
        /// Opens the view NavigateAddDeleteRejectComment stands for.
        /// </summary>
        void NavigateAddDeleteRejectComment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string defectWorkOrderId, string parentId, bool isDeleteDefect);

        /// <summary>
        /// Opens the view NavigateAddEditHotelDefectMapSparesNavigationView stands for.
        /// </summary>
        void NavigateAddEditHotelDefectMapSparesNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string componentId, string parentId, System.Collections.Generic.List<string> partList, bool isFromScheduledTask);

        /// <summary>
        /// Opens the view NavigateAddEditHotelDefectNavigationView stands for.
        /// </summary>
        void NavigateAddEditHotelDefectNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object selectedComponent, string parentId, EvraTo.Framework.Common.ModuleNavigation.HotelDefectManager.HotelDefectManagerStartParameter parameter, bool isEdit = default, bool isViewMode = default);

        /// <summary>
        /// Opens the view NavigateAddEditJobs stands for.
        /// </summary>
        void NavigateAddEditJobs(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object systemArea, object jobId, string parentId, bool copyJob = default, bool isInViewMode = default);

        /// <summary>
        /// Opens the view NavigateAddInventoryLocation stands for.
        /// </summary>
        void NavigateAddInventoryLocation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselId, object parentId);

        /// <summary>
        /// Opens the view NavigateAddOrEditComponent stands for.
        /// </summary>
        void NavigateAddOrEditComponent(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object id, string systemAreaId, string selectedPTRId, object componentId, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem selectedMenu, object selectedComponent, bool isReadOnly = default, bool isChildToSystemArea = default, bool isEditMode = default, bool isMarine = default, bool isShoreAdd = default, bool isFromShore = default);

        /// <summary>
        /// Opens the view NavigateAssignMultipleResponsibilityView stands for.
        /// </summary>
        void NavigateAssignMultipleResponsibilityView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<EvraTo.Framework.Common.Model.Marine.HDM.HotelDefectWorkBasketResponse> defectTaskId, string vesselId, object crewRankDetail);

        /// <summary>
        /// Opens the view NavigateAssignResponsibilityView stands for.
        /// </summary>
        void NavigateAssignResponsibilityView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object defectTaskId, string vesselId, object crewRankDetail);

        /// <summary>
        /// Opens the view NavigateCloneResource stands for.
        /// </summary>
        void NavigateCloneResource(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parentId, object componentList, object componentDetail);

        /// <summary>
        /// Opens the view NavigateCommonCounterNotUpdatedDialog stands for.
        /// </summary>
        void NavigateCommonCounterNotUpdatedDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object componentList);

        /// <summary>
        /// Opens the view NavigateComponentCategorySystemAreaTree stands for.
        /// </summary>
        void NavigateComponentCategorySystemAreaTree(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object parentId, object categoryId, object componentId, bool isParameterTabVisible, object parentComponentId, bool isEdit, bool isComponentView = default, bool systemArea = default);

        /// <summary>
        /// Opens the view NavigateCopyComponent stands for.
        /// </summary>
        void NavigateCopyComponent(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parentNavigationId, object selectedVesselComponent, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem);

        /// <summary>
        /// Opens the view NavigateCopyComponentsAcrossCabinAreaDialog stands for.
        /// </summary>
        void NavigateCopyComponentsAcrossCabinAreaDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parentNavigationId, string componentId, string vesselId);

        /// <summary>
        /// Opens the view NavigateCopyDescriptionDialog stands for.
        /// </summary>
        void NavigateCopyDescriptionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string parentId, string jobTypeId);

        /// <summary>
        /// Opens the view NavigateEditReportWorkDone stands for.
        /// </summary>
        void NavigateEditReportWorkDone(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string parentId, string vesselId, object componentId, object workOrderId, bool ShowCloseOutCommentsOnly = default);

        /// <summary>
        /// Opens the view NavigateEditRoundReportWorkDone stands for.
        /// </summary>
        void NavigateEditRoundReportWorkDone(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parentId, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object componentId, object workOrderId, object workOrderHistoryId);

        /// <summary>
        /// Opens the view NavigateHDMStandingWODialog stands for.
        /// </summary>
        void NavigateHDMStandingWODialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem);

        /// <summary>
        /// Opens the view NavigateHdmHistoryWODetail stands for.
        /// </summary>
        void NavigateHdmHistoryWODetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object workOrderId, object workOrderHistoryId, object scheduleTaskId, object componentId, object jobId);

        /// <summary>
        /// Opens the view NavigateHdmJobs stands for.
        /// </summary>
        void NavigateHdmJobs(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem);

        /// <summary>
        /// Opens the view NavigateHmmChangeResponsibility stands for.
        /// </summary>
        void NavigateHmmChangeResponsibility(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parentId, string vesselId, string workOrderId);

        /// <summary>
        /// Opens the view NavigateHmmCloseWorkOrderDialog stands for.
        /// </summary>
        void NavigateHmmCloseWorkOrderDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateHotelDefectApproveReschedule stands for.
        /// </summary>
        void NavigateHotelDefectApproveReschedule(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string workOrderId, string componentId, System.DateTime? dueDate, object parentId, string jobIntervalTypeId, int? rescheduleCount);

        /// <summary>
        /// Opens the view NavigateHotelDefectReportWorkDone stands for.
        /// </summary>
        void NavigateHotelDefectReportWorkDone(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateHotelDefectReschedule stands for.
        /// </summary>
        void NavigateHotelDefectReschedule(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parentId, string vesselId, object workOrderRequest);

        /// <summary>
        /// Opens the view NavigateMapComponentDialog stands for.
        /// </summary>
        void NavigateMapComponentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateMapSparesDailogue stands for.
        /// </summary>
        void NavigateMapSparesDailogue(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateReopenWOComment stands for.
        /// </summary>
        void NavigateReopenWOComment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object workOrderRequest);

        /// <summary>
        /// Opens the view NavigateReportWorkDone stands for.
        /// </summary>
        void NavigateReportWorkDone(object parentId, object workOrderId, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object workOrderHistoryId = default, bool fromDashBoard = default);

        /// <summary>
        /// Opens the view NavigateReschduleHistory stands for.
        /// </summary>
        void NavigateReschduleHistory(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object workOrderId, object workOrderHistoryId, bool getActiveLogs);

        /// <summary>
        /// Opens the view NavigateRoundsReportWorkOrder stands for.
        /// </summary>
        void NavigateRoundsReportWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parentId, string vesselId, string workOrderId);

        /// <summary>
        /// Opens the view NavigateSearchDefectsDialog stands for.
        /// </summary>
        void NavigateSearchDefectsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object parentId);

        /// <summary>
        /// Opens the view NavigateSelectCrewDialog stands for.
        /// </summary>
        void NavigateSelectCrewDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object selectedCrew);

        /// <summary>
        /// Opens the view NavigateSystemAreaTreeDialog stands for.
        /// </summary>
        void NavigateSystemAreaTreeDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, string parentId, string categoryId, bool isJobDetails, string jobId, string jobName, bool isAdd);

        /// <summary>
        /// Opens the view NavigateToComponentView stands for.
        /// </summary>
        void NavigateToComponentView(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem);

        /// <summary>
        /// Opens the view NavigateToCopyMultipleComponentsWizardDialog stands for.
        /// </summary>
        void NavigateToCopyMultipleComponentsWizardDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object componentId, object parentComponentId, object pgrId, object parentNavigationId);

        /// <summary>
        /// Opens the view NavigateToHeadOfDepartmentView stands for.
        /// </summary>
        void NavigateToHeadOfDepartmentView(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, EvraTo.Framework.Common.ModuleNavigation.HotelDefectManager.HotelDefectManagerStartParameter parameter, bool isFromVesselDashboard);

        /// <summary>
        /// Opens the view NavigateToHotelDefectCrewTaskView stands for.
        /// </summary>
        void NavigateToHotelDefectCrewTaskView(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, bool isFromVesselDashboard);

        /// <summary>
        /// Opens the view NavigateToHotelDefectMaintenanceHistory stands for.
        /// </summary>
        void NavigateToHotelDefectMaintenanceHistory(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, bool isFromVesselDashboard);

        /// <summary>
        /// Opens the view NavigateToManageHierarchyView stands for.
        /// </summary>
        void NavigateToManageHierarchyView(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem);

        /// <summary>
        /// Opens the view NavigateToMapJobDialog stands for.
        /// </summary>
        void NavigateToMapJobDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToRemoveComponentAcrossCabinDialogView stands for.
        /// </summary>
        void NavigateToRemoveComponentAcrossCabinDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object componentId, object parentId);

        /// <summary>
        /// Opens the view NavigateToRetrieveComponentView stands for.
        /// </summary>
        void NavigateToRetrieveComponentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object parentId);

        /// <summary>
        /// Opens the view NavigateToRetrieveJobView stands for.
        /// </summary>
        void NavigateToRetrieveJobView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object parentId);

        /// <summary>
        /// Opens the view NavigateUpdateWorkOrderDescription stands for.
        /// </summary>
        void NavigateUpdateWorkOrderDescription(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parentId, string jobId, string description, bool isVesselDescription);

        /// <summary>
        /// Opens the view NavigateVesselGuidelines stands for.
        /// </summary>
        void NavigateVesselGuidelines(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string parentId, string vesselGuidelines);

        /// <summary>
        /// Opens the view NavigateViewRoundsReportWorkOrder stands for.
        /// </summary>
        void NavigateViewRoundsReportWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object workOrderId, object workOrderHistoryId, object componentId);

        /// <summary>
        /// Opens the view NavigateWorkOrder stands for.
        /// </summary>
        void NavigateWorkOrder(object parameter);

        /// <summary>
        /// Opens the view NavigateWorkOrderJobDescription stands for.
        /// </summary>
        void NavigateWorkOrderJobDescription(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object workOrderRequest, object jobId);

        /// <summary>
        /// Opens the view NavigateWorkOrderSpareDetails stands for.
        /// </summary>
        void NavigateWorkOrderSpareDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object workOrderRequest);
    }
}
