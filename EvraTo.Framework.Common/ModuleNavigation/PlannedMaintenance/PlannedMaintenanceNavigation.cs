using System.Collections.Generic;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance
{
    /// <summary>
    /// The navigation of the PlannedMaintenance area: each method opens the registered view its name stands for.
    /// </summary>
    public class PlannedMaintenanceNavigation : BaseModuleNavigation, IPlannedMaintenanceNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public PlannedMaintenanceNavigation(IModuleService moduleService)
            : base("PlannedMaintenance", moduleService)
        {
        }

        /// <inheritdoc />
        public void ConsumptionApprovalConfirmationDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.LubeOilNavigationParameter parameter)
        {
            Navigate(nameof(ConsumptionApprovalConfirmationDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void LubeOilMappedConsumablesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(LubeOilMappedConsumablesDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NaviagteFileAttachments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.IEnumerable<string> items, string text, int? number, int number2)
        {
            Navigate(nameof(NaviagteFileAttachments), navigationContext, items, text, number, number2);
        }

        /// <inheritdoc />
        public void NaviagtePlannedMaintenanceAttachments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.IEnumerable<string> items, string text, int number, int number2, EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory documentCategory)
        {
            Navigate(nameof(NaviagtePlannedMaintenanceAttachments), navigationContext, items, text, number, number2, documentCategory);
        }

        /// <inheritdoc />
        public void NaviagteSupportingDocumentsAddEditView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<string> items, string text, object value, string text2, string text3, EvraTo.Framework.Common.Model.Purchasing.TechnicalDocumentEntityDetail technicalDocumentEntityDetail, object value2, string text4, object value3, string text5)
        {
            Navigate(nameof(NaviagteSupportingDocumentsAddEditView), navigationContext, items, text, value, text2, text3, technicalDocumentEntityDetail, value2, text4, value3, text5);
        }

        /// <inheritdoc />
        public void NavigateAddComponentCreateRequisitionService(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, object value2, bool flag, string text2)
        {
            Navigate(nameof(NavigateAddComponentCreateRequisitionService), navigationContext, value, text, value2, flag, text2);
        }

        /// <inheritdoc />
        public void NavigateAddComponentRotation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value)
        {
            Navigate(nameof(NavigateAddComponentRotation), navigationContext, text, value);
        }

        /// <inheritdoc />
        public void NavigateAddComponentToLandingBasketDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateAddComponentToLandingBasketDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddEditJob(string text, string text2, string text3, string text4, object value, bool flag, bool flag2, EvraTo.Framework.Common.Services.INavigationContext navigationContext, bool flag3 = default, bool flag4 = default, bool flag5 = default, bool flag6 = default)
        {
            Navigate(nameof(NavigateAddEditJob), text, text2, text3, text4, value, flag, flag2, navigationContext, flag3, flag4, flag5, flag6);
        }

        /// <inheritdoc />
        public void NavigateAddEditUniqueIdentifierView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateAddEditUniqueIdentifierView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddFromCatalogueView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateAddFromCatalogueView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateAddGoodsReceipt(object value)
        {
            Navigate(nameof(NavigateAddGoodsReceipt), value);
        }

        /// <inheritdoc />
        public void NavigateAddInventoryLocation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value = null)
        {
            Navigate(nameof(NavigateAddInventoryLocation), navigationContext, text, value);
        }

        /// <inheritdoc />
        public void NavigateAddInventoryStockSearchView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, object value, object value2)
        {
            Navigate(nameof(NavigateAddInventoryStockSearchView), navigationContext, text, text2, value, value2);
        }

        /// <inheritdoc />
        public void NavigateAddMultipleLocations(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value)
        {
            Navigate(nameof(NavigateAddMultipleLocations), navigationContext, text, value);
        }

        /// <inheritdoc />
        public void NavigateAddNewPart(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateAddNewPart), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateAddNewService(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateAddNewService), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateAddOrEditComponent(object value, string text, string text2, object value2, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem selectedVessel, object value3 = default, bool isDetailBackNavigation = default, bool isFromAddOrEdit = default, bool isViewMode = default, object value4 = default, bool isSchedulerMode = default, bool isFromMapping = default)
        {
            Navigate(nameof(NavigateAddOrEditComponent), value, text, text2, value2, selectedVessel, value3, isDetailBackNavigation, isFromAddOrEdit, isViewMode, value4, isSchedulerMode, isFromMapping);
        }

        /// <inheritdoc />
        public void NavigateAddOrEditSpares(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, string text, string text2 = default, object isScreenHavingMaintenanceGridView = default, bool isReadOnly = default)
        {
            Navigate(nameof(NavigateAddOrEditSpares), navigationContext, userMenuItem, text, text2, isScreenHavingMaintenanceGridView, isReadOnly);
        }

        /// <inheritdoc />
        public void NavigateAddPartToLocation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, object value2)
        {
            Navigate(nameof(NavigateAddPartToLocation), navigationContext, value, text, value2);
        }

        /// <inheritdoc />
        public void NavigateAddToPurchaseBasket(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateAddToPurchaseBasket), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateAddUniqueIdentifierDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateAddUniqueIdentifierDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddVesselEPermitDetail(EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateAddVesselEPermitDetail), parameter);
        }

        /// <inheritdoc />
        public void NavigateAddVesselEPermitDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateAddVesselEPermitDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAdjustStock(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateAdjustStock), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateApproveRescheduleWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateApproveRescheduleWorkOrder), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateAwaitingApprovalPopup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateAwaitingApprovalPopup), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateBulkImport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateBulkImport), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateBulkImportSummaryView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateBulkImportSummaryView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateBulkSpareImportBeyondMaxLengthView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.BulkImportSparesNavigationParameters parameter)
        {
            Navigate(nameof(NavigateBulkSpareImportBeyondMaxLengthView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCatalogueMappedComponentDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateCatalogueMappedComponentDetailsView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateCertificatesHistoryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, string text, string text2, string text3, string text4, string text5)
        {
            Navigate(nameof(NavigateCertificatesHistoryDialog), navigationContext, userMenuItem, text, text2, text3, text4, text5);
        }

        /// <inheritdoc />
        public void NavigateCertificatesReportWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, string text, string text2, string text3 = default)
        {
            Navigate(nameof(NavigateCertificatesReportWorkOrder), navigationContext, value, userMenuItem, text, text2, text3);
        }

        /// <inheritdoc />
        public void NavigateChangeResponsibility(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, string text2)
        {
            Navigate(nameof(NavigateChangeResponsibility), navigationContext, value, text, text2);
        }

        /// <inheritdoc />
        public void NavigateCloneResource(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3)
        {
            Navigate(nameof(NavigateCloneResource), navigationContext, value, value2, value3);
        }

        /// <inheritdoc />
        public void NavigateCloseOrderWizardViewDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateCloseOrderWizardViewDialog), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateCloseWorkOrderDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateCloseWorkOrderDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateComponent(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            Navigate(nameof(NavigateComponent), userMenuItem);
        }

        /// <inheritdoc />
        public void NavigateComponentCounter(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            Navigate(nameof(NavigateComponentCounter), userMenuItem);
        }

        /// <inheritdoc />
        public void NavigateComponentCounterEditRunningHourDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value, object value2, object value3, bool flag = default)
        {
            Navigate(nameof(NavigateComponentCounterEditRunningHourDetails), navigationContext, text, value, value2, value3, flag);
        }

        /// <inheritdoc />
        public void NavigateComponentCounterUpdateReadings(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, object value)
        {
            Navigate(nameof(NavigateComponentCounterUpdateReadings), navigationContext, text, text2, value);
        }

        /// <inheritdoc />
        public void NavigateComponentGroup(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            Navigate(nameof(NavigateComponentGroup), userMenuItem);
        }

        /// <inheritdoc />
        public void NavigateComponentRotation(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            Navigate(nameof(NavigateComponentRotation), userMenuItem);
        }

        /// <inheritdoc />
        public void NavigateConditionalTriggerDailogue(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object baseID, object componentId, object pstId)
        {
            Navigate(nameof(NavigateConditionalTriggerDailogue), navigationContext, baseID, componentId, pstId);
        }

        /// <inheritdoc />
        public void NavigateConfirmOrderDeliveryLocationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.ConfirmRequisitionLocationParameter parameter)
        {
            Navigate(nameof(NavigateConfirmOrderDeliveryLocationView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateControlOfWorkDashboardOverview()
        {
            Navigate(nameof(NavigateControlOfWorkDashboardOverview));
        }

        /// <inheritdoc />
        public void NavigateCopyDescriptionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value, object value2, object value3 = default, bool flag = default)
        {
            Navigate(nameof(NavigateCopyDescriptionDialog), navigationContext, text, value, value2, value3, flag);
        }

        /// <inheritdoc />
        public void NavigateCopySparesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateCopySparesDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCreateRequisition(object value)
        {
            Navigate(nameof(NavigateCreateRequisition), value);
        }

        /// <inheritdoc />
        public void NavigateEPermitLinkedDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateEPermitLinkedDetailsDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateEditCBMStandards(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value)
        {
            Navigate(nameof(NavigateEditCBMStandards), navigationContext, text, value);
        }

        /// <inheritdoc />
        public void NavigateEditInventoryLocation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value)
        {
            Navigate(nameof(NavigateEditInventoryLocation), navigationContext, text, value);
        }

        /// <inheritdoc />
        public void NavigateEditJobDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateEditJobDialog), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateFindSpare(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate(nameof(NavigateFindSpare), navigationContext, text);
        }

        /// <inheritdoc />
        public void NavigateFreightMemo(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3)
        {
            Navigate(nameof(NavigateFreightMemo), navigationContext, text, text2, text3);
        }

        /// <inheritdoc />
        public void NavigateFreightOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3)
        {
            Navigate(nameof(NavigateFreightOrder), navigationContext, text, text2, text3);
        }

        /// <inheritdoc />
        public void NavigateGlobalPartsSearchDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateGlobalPartsSearchDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateHazardousGoodsReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            Navigate(nameof(NavigateHazardousGoodsReport), navigationContext, userMenuItem);
        }

        /// <inheritdoc />
        public void NavigateHseAssessment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateHseAssessment), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateImageEditorView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, string text2, bool flag)
        {
            Navigate(nameof(NavigateImageEditorView), navigationContext, value, text, text2, flag);
        }

        /// <inheritdoc />
        public void NavigateImageViewer(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, bool flag, string text = null)
        {
            Navigate(nameof(NavigateImageViewer), navigationContext, value, flag, text);
        }

        /// <inheritdoc />
        public void NavigateImageViewerNavigation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, int number)
        {
            Navigate(nameof(NavigateImageViewerNavigation), navigationContext, value, number);
        }

        /// <inheritdoc />
        public void NavigateInsufficientSparesWorkOrderView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateInsufficientSparesWorkOrderView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateInventoryByComponentReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateInventoryByComponentReport), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateInventoryByLocationReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            Navigate(nameof(NavigateInventoryByLocationReport), navigationContext, userMenuItem);
        }

        /// <inheritdoc />
        public void NavigateInventoryUpdateByComponent(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value, object value2, object value3, bool flag, object value4)
        {
            Navigate(nameof(NavigateInventoryUpdateByComponent), userMenuItem, value, value2, value3, flag, value4);
        }

        /// <inheritdoc />
        public void NavigateInventoryUpdateSelectComponent(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value, string text)
        {
            Navigate(nameof(NavigateInventoryUpdateSelectComponent), navigationContext, userMenuItem, value, text);
        }

        /// <inheritdoc />
        public void NavigateInventoryValueReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateInventoryValueReport), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateJobs(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            Navigate(nameof(NavigateJobs), userMenuItem);
        }

        /// <inheritdoc />
        public void NavigateLinkJobs(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateLinkJobs), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateLinkSpare(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, System.Collections.Generic.List<string> items, bool flag = default, bool flag2 = default)
        {
            Navigate(nameof(NavigateLinkSpare), navigationContext, text, text2, text3, items, flag, flag2);
        }

        /// <inheritdoc />
        public void NavigateManageBarcodeDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateManageBarcodeDialog), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateManifestReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate(nameof(NavigateManifestReport), navigationContext, text);
        }

        /// <inheritdoc />
        public void NavigateMapComponent(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateMapComponent), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateMapComponentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateMapComponentDialog), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateMapFormMasterSystemTree(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value, object value2, object value3)
        {
            Navigate(nameof(NavigateMapFormMasterSystemTree), navigationContext, userMenuItem, value, value2, value3);
        }

        /// <inheritdoc />
        public void NavigateMapInventoryLocation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, object value, object value2)
        {
            Navigate(nameof(NavigateMapInventoryLocation), navigationContext, text, text2, value, value2);
        }

        /// <inheritdoc />
        public void NavigateMapJsaDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateMapJsaDialog), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateMapLocation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateMapLocation), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateMapSparesDailogue(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateMapSparesDailogue), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateMoveSparesPartialQuantityDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateMoveSparesPartialQuantityDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateMoveSparesView(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            Navigate(nameof(NavigateMoveSparesView), userMenuItem);
        }

        /// <inheritdoc />
        public void NavigateNoCatalogOrderLineReasonView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateNoCatalogOrderLineReasonView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateOrderLinesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateOrderLinesDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateOrdersForVesselView()
        {
            Navigate(nameof(NavigateOrdersForVesselView));
        }

        /// <inheritdoc />
        public void NavigateParameterPerformanceDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateParameterPerformanceDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigatePendingComponentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigatePendingComponentDialog), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigatePendingFreightOrders(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate(nameof(NavigatePendingFreightOrders), navigationContext, text);
        }

        /// <inheritdoc />
        public void NavigatePendingJobDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem = default)
        {
            Navigate(nameof(NavigatePendingJobDialog), navigationContext, value, userMenuItem);
        }

        /// <inheritdoc />
        public void NavigatePendingRequestPopup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigatePendingRequestPopup), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigatePmsOverviewReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigatePmsOverviewReport), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigatePostponeBulkWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigatePostponeBulkWorkOrder), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateProcessRequest(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateProcessRequest), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigatePurchaseBasket(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value = default)
        {
            Navigate(nameof(NavigatePurchaseBasket), navigationContext, text, value);
        }

        /// <inheritdoc />
        public void NavigateQrCodeView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, string text)
        {
            Navigate(nameof(NavigateQrCodeView), navigationContext, value, value2, text);
        }

        /// <inheritdoc />
        public void NavigateReassignReportFormsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value, object value2, object value3)
        {
            Navigate(nameof(NavigateReassignReportFormsView), navigationContext, userMenuItem, value, value2, value3);
        }

        /// <inheritdoc />
        public void NavigateRejectComponentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateRejectComponentDialog), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateRejectJobDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateRejectJobDialog), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateRelatedJobHSEAssessment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, object value, bool flag)
        {
            Navigate(nameof(NavigateRelatedJobHSEAssessment), navigationContext, text, text2, text3, value, flag);
        }

        /// <inheritdoc />
        public void NavigateReopenReschedule(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback, string text, string text2, object value)
        {
            Navigate(nameof(NavigateReopenReschedule), navigationContext, callback, text, text2, value);
        }

        /// <inheritdoc />
        public void NavigateReopenRescheduleWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2)
        {
            Navigate(nameof(NavigateReopenRescheduleWorkOrder), navigationContext, text, text2);
        }

        /// <inheritdoc />
        public void NavigateReportForm(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateReportForm), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateReportFormMapForm(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text)
        {
            Navigate(nameof(NavigateReportFormMapForm), navigationContext, value, text);
        }

        /// <inheritdoc />
        public void NavigateReportForms(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            Navigate(nameof(NavigateReportForms), userMenuItem);
        }

        /// <inheritdoc />
        public void NavigateReportPerformanceRangeWO(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateReportPerformanceRangeWO), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateReportWorkDone(object value)
        {
            Navigate(nameof(NavigateReportWorkDone), value);
        }

        /// <inheritdoc />
        public void NavigateRescheduleWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateRescheduleWorkOrder), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateRescheduleWorkOrderPopup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateRescheduleWorkOrderPopup), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateRevisitRescheduleHistory(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateRevisitRescheduleHistory), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateRoundsHistoryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, string text, string text2, string text3, string text4, string text5 = default)
        {
            Navigate(nameof(NavigateRoundsHistoryDialog), navigationContext, userMenuItem, text, text2, text3, text4, text5);
        }

        /// <inheritdoc />
        public void NavigateRoundsReportWorkDoneDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, string text, string text2, string text3, string text4, string text5)
        {
            Navigate(nameof(NavigateRoundsReportWorkDoneDialog), navigationContext, userMenuItem, text, text2, text3, text4, text5);
        }

        /// <inheritdoc />
        public void NavigateRoundsReportWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateRoundsReportWorkOrder), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateSearchComponent(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType purchaseOrderType, bool flag)
        {
            Navigate(nameof(NavigateSearchComponent), navigationContext, text, purchaseOrderType, flag);
        }

        /// <inheritdoc />
        public void NavigateSearchSpareComponentTreeDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateSearchSpareComponentTreeDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateSelectCatalogueView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateSelectCatalogueView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateSelectComponent(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, string text4, bool flag, string text5 = default)
        {
            Navigate(nameof(NavigateSelectComponent), navigationContext, text, text2, text3, text4, flag, text5);
        }

        /// <inheritdoc />
        public void NavigateSelectHazardousGoodsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateSelectHazardousGoodsView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateSetDefaultLocation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateSetDefaultLocation), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateSpareAttributesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateSpareAttributesView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateSpareDetailsAddToPurchaseBasket(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateSpareDetailsAddToPurchaseBasket), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateSpares(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value = default, object value2 = default)
        {
            Navigate(nameof(NavigateSpares), userMenuItem, value, value2);
        }

        /// <inheritdoc />
        public void NavigateSparesCategorySystemAreaTree(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateSparesCategorySystemAreaTree), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateStandingWODialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateStandingWODialog), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateStart()
        {
            Navigate(nameof(NavigateStart));
        }

        /// <inheritdoc />
        public void NavigateStockAgeingReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateStockAgeingReport), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateStockLocationDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value)
        {
            Navigate(nameof(NavigateStockLocationDetails), navigationContext, text, value);
        }

        /// <inheritdoc />
        public void NavigateSuggestedOrderLine(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateSuggestedOrderLine), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateSupplierPreferredReasonView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateSupplierPreferredReasonView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateSurveyScheduleView(string text, bool flag)
        {
            Navigate(nameof(NavigateSurveyScheduleView), text, flag);
        }

        /// <inheritdoc />
        public void NavigateSystemAreaTree(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, object value, bool flag, string text3, string text4, bool flag2)
        {
            Navigate(nameof(NavigateSystemAreaTree), navigationContext, text, text2, value, flag, text3, text4, flag2);
        }

        /// <inheritdoc />
        public void NavigateSystemAreaTreeDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value, object value2, bool flag = false, string text = null, string text2 = null, bool flag2 = false, string text3 = null)
        {
            Navigate(nameof(NavigateSystemAreaTreeDialog), navigationContext, userMenuItem, value, value2, flag, text, text2, flag2, text3);
        }

        /// <inheritdoc />
        public void NavigateToAcknowledgeCrewDetailsViewDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToAcknowledgeCrewDetailsViewDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditAdhocJobNavigationViewDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToAddEditAdhocJobNavigationViewDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditAdhocJobView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToAddEditAdhocJobView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditStaff(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToAddEditStaff), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToAddThirdParty(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToAddThirdParty), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAdhocjobsForCopyDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToAdhocjobsForCopyDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAwaitingApprovalEditProcessRequestDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToAwaitingApprovalEditProcessRequestDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAwaitingApprovalHistoryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToAwaitingApprovalHistoryDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAwaitingApprovalJobDescriptionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToAwaitingApprovalJobDescriptionDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAwaitingApprovalReviewCommentDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToAwaitingApprovalReviewCommentDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAwaitingApprovalReviewRequestCompleteDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToAwaitingApprovalReviewRequestCompleteDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAwaitingApprovalReviewRequestDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToAwaitingApprovalReviewRequestDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAwaitingApprovalReviewRequestLinkJobDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToAwaitingApprovalReviewRequestLinkJobDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCancelWorkPlanningJobDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToCancelWorkPlanningJobDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToChangePerformingAuthorityDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToChangePerformingAuthorityDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCompleteAdhocJobNavigationViewDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToCompleteAdhocJobNavigationViewDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCompleteFluidAnalysisWorkOrderView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToCompleteFluidAnalysisWorkOrderView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToComponentCounterReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToComponentCounterReport), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToComponentCounterResetMeter(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToComponentCounterResetMeter), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToConfirmMapCatalogueItemToInventoryView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToConfirmMapCatalogueItemToInventoryView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCrewMeetingGuidelinesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateToCrewMeetingGuidelinesDialogView), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateToDailyPlanningReportDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToDailyPlanningReportDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToDeleteWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToDeleteWorkOrder), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToEditComponentDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToEditComponentDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToFluidAnalysisReportWorkDoneView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToFluidAnalysisReportWorkDoneView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToImportJobView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToImportJobView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToInactiveComponentWorkOrdersView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToInactiveComponentWorkOrdersView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLinkOrderLinesWizardDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.LubeOilNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToLinkOrderLinesWizardDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLocationDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToLocationDetailsView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToLubeOilConsumptionPrintReportDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.LubeOilNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToLubeOilConsumptionPrintReportDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLubeOilConsumptionStartView(EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PlannedMaintenanceStartParameter parameter)
        {
            Navigate(nameof(NavigateToLubeOilConsumptionStartView), parameter);
        }

        /// <inheritdoc />
        public void NavigateToLubeOilCurrentRobSetupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.LubeOilNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToLubeOilCurrentRobSetupView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLubeOilMapGradesWizardViewDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToLubeOilMapGradesWizardViewDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLubeOilOpeningStockView(EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.LubeOilNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToLubeOilOpeningStockView), parameter);
        }

        /// <inheritdoc />
        public void NavigateToLubeOilSetupMapGradesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToLubeOilSetupMapGradesDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLubeOilSetupPendingAlertView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToLubeOilSetupPendingAlertView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLubeOilVesselSetup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToLubeOilVesselSetup), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLubeOilViewGradesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToLubeOilViewGradesDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToManageParameters(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToManageParameters), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMapAuthoritiesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PlannedMaintenanceStartParameter parameter)
        {
            Navigate(nameof(NavigateToMapAuthoritiesDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMapComponentsToJobsWizard(EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToMapComponentsToJobsWizard), parameter);
        }

        /// <inheritdoc />
        public void NavigateToMapCrewDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PlannedMaintenanceStartParameter parameter)
        {
            Navigate(nameof(NavigateToMapCrewDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMapCrewWithoutCertificateDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PlannedMaintenanceStartParameter parameter)
        {
            Navigate(nameof(NavigateToMapCrewWithoutCertificateDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMapJobDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToMapJobDialog), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToMapReportEform(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.EformNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToMapReportEform), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMapToInventory(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToMapToInventory), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToMappedCertificatesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToMappedCertificatesDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMappedCrewListDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PlannedMaintenanceStartParameter parameter)
        {
            Navigate(nameof(NavigateToMappedCrewListDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMappedCrewWithoutCertificateDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PlannedMaintenanceStartParameter parameter)
        {
            Navigate(nameof(NavigateToMappedCrewWithoutCertificateDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMappedToolsAndJigsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToMappedToolsAndJigsDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMeasurementStandardPopup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value)
        {
            Navigate(nameof(NavigateToMeasurementStandardPopup), navigationContext, text, value);
        }

        /// <inheritdoc />
        public void NavigateToMergePurchaseBasketItemView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToMergePurchaseBasketItemView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToOfficeJobDescription(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate(nameof(NavigateToOfficeJobDescription), navigationContext, text);
        }

        /// <inheritdoc />
        public void NavigateToOpenViewSSLinkDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToOpenViewSSLinkDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToOrderDetailsReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2)
        {
            Navigate(nameof(NavigateToOrderDetailsReport), navigationContext, text, text2);
        }

        /// <inheritdoc />
        public void NavigateToPendingOfficeApprovalDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToPendingOfficeApprovalDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToPendingOrdersView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3)
        {
            Navigate(nameof(NavigateToPendingOrdersView), navigationContext, text, text2, text3);
        }

        /// <inheritdoc />
        public void NavigateToPlanCOWDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToPlanCOWDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToPlannedForWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToPlannedForWorkOrder), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToPostponeWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToPostponeWorkOrder), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToPreviouslyServicedView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate(nameof(NavigateToPreviouslyServicedView), navigationContext, text);
        }

        /// <inheritdoc />
        public void NavigateToPrintVesselEPermitDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToPrintVesselEPermitDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToProcessDeleteWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToProcessDeleteWorkOrder), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToReactivationWODialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToReactivationWODialog), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToRejectedRWDDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToRejectedRWDDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToRescheduleDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string workOrderId, object pwhId, bool isFromReport = default, bool isReadOnly = default, string text = default)
        {
            Navigate(nameof(NavigateToRescheduleDetail), navigationContext, workOrderId, pwhId, isFromReport, isReadOnly, text);
        }

        /// <inheritdoc />
        public void NavigateToRescheduleViaMOC(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToRescheduleViaMOC), navigationContext, parameter);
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
        public void NavigateToRetrieveSparesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value)
        {
            Navigate(nameof(NavigateToRetrieveSparesView), navigationContext, userMenuItem, value);
        }

        /// <inheritdoc />
        public void NavigateToReviewWorkOrderDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToReviewWorkOrderDetailsView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToRoundWOPlannedForDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToRoundWOPlannedForDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToRoundsPostponeDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToRoundsPostponeDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToSelectRelatedJobsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToSelectRelatedJobsDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToShipWorkOrderRWDDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToShipWorkOrderRWDDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToSimultaneousOperationsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToSimultaneousOperationsDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToSpareForecastView(EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToSpareForecastView), parameter);
        }

        /// <inheritdoc />
        public void NavigateToSpareUsageListReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToSpareUsageListReportView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToSpareUsedListReportDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToSpareUsedListReportDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToStartAdhocJobNavigationViewDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToStartAdhocJobNavigationViewDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToStopAdhocJobNavigationViewDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToStopAdhocJobNavigationViewDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToSupportingWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToSupportingWorkOrder), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToUnlinkRelatedJobsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToUnlinkRelatedJobsDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToUpdateComponentProcessRequestDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToUpdateComponentProcessRequestDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToUpdatePreviousReadingView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToUpdatePreviousReadingView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToViewCounterMeterBrokenDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToViewCounterMeterBrokenDetail), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToViewCounterMeterCalibrationDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToViewCounterMeterCalibrationDetail), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToViewHSEAssessment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToViewHSEAssessment), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToViewHistoryOfRemarksAndFindings(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToViewHistoryOfRemarksAndFindings), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToViewJobDescription(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToViewJobDescription), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToViewLubeOilSupplyOrderLinesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.LubeOilNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToViewLubeOilSupplyOrderLinesDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToViewReportEform(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.EformNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToViewReportEform), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToViewWorkHistoryDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToViewWorkHistoryDetail), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToWorkBasketAwaitingApprovalView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToWorkBasketAwaitingApprovalView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToWorkPlanningHistoryView(EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PlannedMaintenanceStartParameter parameter)
        {
            Navigate(nameof(NavigateToWorkPlanningHistoryView), parameter);
        }

        /// <inheritdoc />
        public void NavigateToWorkPlanningLinksNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToWorkPlanningLinksNavigationView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToWorkPlanningStartView(EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PlannedMaintenanceStartParameter parameter)
        {
            Navigate(nameof(NavigateToWorkPlanningStartView), parameter);
        }

        /// <inheritdoc />
        public void NavigateToWorkPlanningView(EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PlannedMaintenanceStartParameter parameter)
        {
            Navigate(nameof(NavigateToWorkPlanningView), parameter);
        }

        /// <inheritdoc />
        public void NavigateUnassignedSparesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            Navigate(nameof(NavigateUnassignedSparesView), navigationContext, userMenuItem);
        }

        /// <inheritdoc />
        public void NavigateUnmapComponentFromVesselDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, bool flag)
        {
            Navigate(nameof(NavigateUnmapComponentFromVesselDialog), navigationContext, value, flag);
        }

        /// <inheritdoc />
        public void NavigateUnplannedWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateUnplannedWorkOrder), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateUpdateCertificate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate(nameof(NavigateUpdateCertificate), navigationContext, text);
        }

        /// <inheritdoc />
        public void NavigateUpdateInventoryByLocationView(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value, object value2)
        {
            Navigate(nameof(NavigateUpdateInventoryByLocationView), userMenuItem, value, value2);
        }

        /// <inheritdoc />
        public void NavigateUpdateJobDescription(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2)
        {
            Navigate(nameof(NavigateUpdateJobDescription), navigationContext, text, text2);
        }

        /// <inheritdoc />
        public void NavigateUpdateWorkOrderDescription(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, string text2, bool isVesselJobDescription = default)
        {
            Navigate(nameof(NavigateUpdateWorkOrderDescription), navigationContext, new Dictionary<string, object> { { "ParentId", value }, { "JobId", text }, { "DescriptionKey", text2 }, { "IsVesselDescription", isVesselJobDescription } });
        }

        /// <inheritdoc />
        public void NavigateUsageHistory(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateUsageHistory), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateValidateFromMarketPlaceView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateValidateFromMarketPlaceView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateValidateSparesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, bool flag = default, bool flag2 = default, object value3 = default, bool flag3 = default, bool flag4 = default, bool flag5 = default)
        {
            Navigate(nameof(NavigateValidateSparesView), navigationContext, value, value2, flag, flag2, value3, flag3, flag4, flag5);
        }

        /// <inheritdoc />
        public void NavigateVesselGuidelines(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate(nameof(NavigateVesselGuidelines), navigationContext, text);
        }

        /// <inheritdoc />
        public void NavigateVesselOrderConfirmationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, bool isClosing, string itemID)
        {
            Navigate(nameof(NavigateVesselOrderConfirmationView), navigationContext, isClosing, itemID);
        }

        /// <inheritdoc />
        public void NavigateVesselOrders(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value = default)
        {
            Navigate(nameof(NavigateVesselOrders), userMenuItem, value);
        }

        /// <inheritdoc />
        public void NavigateVesselServiceListingTreeView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateVesselServiceListingTreeView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateVesselServiceListingView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateVesselServiceListingView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateViewAssociatedJobs(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateViewAssociatedJobs), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateViewDuplicateSparePartDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate(nameof(NavigateViewDuplicateSparePartDetails), navigationContext, text);
        }

        /// <inheritdoc />
        public void NavigateViewGuidelines(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate(nameof(NavigateViewGuidelines), navigationContext, text);
        }

        /// <inheritdoc />
        public void NavigateViewHSEAssessment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object wpoId, string pstId, object jobName = default, object model = default)
        {
            Navigate(nameof(NavigateViewHSEAssessment), navigationContext, wpoId, pstId, jobName, model);
        }

        /// <inheritdoc />
        public void NavigateViewOrderHistory(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, string text2)
        {
            Navigate(nameof(NavigateViewOrderHistory), navigationContext, value, text, text2);
        }

        /// <inheritdoc />
        public void NavigateViewUniqueIdentifierDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateViewUniqueIdentifierDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateViewVesselOrderDetails(string text, string text2, string text3, object value, string text4, string text5)
        {
            Navigate(nameof(NavigateViewVesselOrderDetails), text, text2, text3, value, text4, text5);
        }

        /// <inheritdoc />
        public void NavigateViewVesselOrderMemo(string text, string text2, string text3, object value, string text4, string text5)
        {
            Navigate(nameof(NavigateViewVesselOrderMemo), text, text2, text3, value, text4, text5);
        }

        /// <inheritdoc />
        public void NavigateWorkBasket(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value = default, string text = default, bool flag = default, bool flag2 = default)
        {
            Navigate(nameof(NavigateWorkBasket), userMenuItem, value, text, flag, flag2);
        }

        /// <inheritdoc />
        public void NavigateWorkHistory(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value = default)
        {
            Navigate(nameof(NavigateWorkHistory), userMenuItem, value);
        }

        /// <inheritdoc />
        public void NavigateWorkHistoryDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, string text2, string text3, string text4, string text5 = default, bool flag = default, string text6 = default, bool flag2 = default, bool flag3 = default)
        {
            Navigate(nameof(NavigateWorkHistoryDetail), navigationContext, value, text, text2, text3, text4, text5, flag, text6, flag2, flag3);
        }

        /// <inheritdoc />
        public void NavigateWorkOrder(EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateWorkOrder), parameter);
        }

        /// <inheritdoc />
        public void NavigateWorkOrderJobDescription(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2)
        {
            Navigate(nameof(NavigateWorkOrderJobDescription), navigationContext, value, value2);
        }

        /// <inheritdoc />
        public void NavigateWorkOrderPlannerView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateWorkOrderPlannerView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateWorkOrderRequiredSpares(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateWorkOrderRequiredSpares), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void ReportWorkDoneNavigateAddAttachments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, System.Collections.Generic.IEnumerable<string> items)
        {
            Navigate(nameof(ReportWorkDoneNavigateAddAttachments), navigationContext, text, text2, items);
        }

        /// <inheritdoc />
        public void NavigateAddEditLinkedHDMComponentDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateAddEditLinkedHDMComponentDetailsDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAssignedComponentsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToAssignedComponentsDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToUpdateComponentNameRequestDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToUpdateComponentNameRequestDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToUpdateInheritParentCounter(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToUpdateInheritParentCounter), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateComponentCategorySystemAreaTree(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateComponentCategorySystemAreaTree), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateAddEditDefaultSupplierViewModel(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateAddEditDefaultSupplierViewModel), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToUpdateLubeOilConsumptionAndSupplyView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.LubeOilNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToUpdateLubeOilConsumptionAndSupplyView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLubeOilUpdateAdjustmentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.LubeOilNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToLubeOilUpdateAdjustmentView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToSubmitLubeOilMonthlyReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.LubeOilNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToSubmitLubeOilMonthlyReportView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToApproveLubeOilMonthlyReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.LubeOilNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToApproveLubeOilMonthlyReportView), navigationContext, parameter);
        }
    }
}
