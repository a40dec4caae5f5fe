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
            NavigateToView("PlannedMaintenance", "ConsumptionApprovalConfirmationDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void LubeOilMappedConsumablesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "LubeOilMappedConsumablesDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NaviagteFileAttachments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.IEnumerable<string> items, string text, int? number, int number2)
        {
            NavigateToView("PlannedMaintenance", "FileAttachmentsView", navigationContext, items, text, number, number2);
        }

        /// <inheritdoc />
        public void NaviagtePlannedMaintenanceAttachments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.IEnumerable<string> items, string text, int number, int number2, EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory documentCategory)
        {
            NavigateToView("PlannedMaintenance", "PlannedMaintenanceAttachmentsView", navigationContext, items, text, number, number2, documentCategory);
        }

        /// <inheritdoc />
        public void NaviagteSupportingDocumentsAddEditView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<string> items, string text, object value, string text2, string text3, EvraTo.Framework.Common.Model.Purchasing.TechnicalDocumentEntityDetail technicalDocumentEntityDetail, object value2, string text4, object value3, string text5)
        {
            NavigateToView("PlannedMaintenance", "SupportingDocumentsAddView", navigationContext, items, text, value, text2, text3, technicalDocumentEntityDetail, value2, text4, value3, text5);
        }

        /// <inheritdoc />
        public void NavigateAddComponentCreateRequisitionService(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, object value2, bool flag, string text2)
        {
            NavigateToView("PlannedMaintenance", "AddComponentCreateRequisitionServiceView", navigationContext, value, text, value2, flag, text2);
        }

        /// <inheritdoc />
        public void NavigateAddComponentRotation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value)
        {
            NavigateToView("PlannedMaintenance", "AddComponentRotationView", navigationContext, text, value);
        }

        /// <inheritdoc />
        public void NavigateAddComponentToLandingBasketDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "AddComponentToLandingBasketDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddEditJob(string text, string text2, string text3, string text4, object value, bool flag, bool flag2, EvraTo.Framework.Common.Services.INavigationContext navigationContext, bool flag3 = default, bool flag4 = default, bool flag5 = default, bool flag6 = default)
        {
            NavigateToView("PlannedMaintenance", "AddEditJobNavigationView", text, text2, text3, text4, value, flag, flag2, navigationContext, flag3, flag4, flag5, flag6);
        }

        /// <inheritdoc />
        public void NavigateAddEditUniqueIdentifierView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "AddEditUniqueIdentifierDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddFromCatalogueView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("PlannedMaintenance", "AddFromCatalogueView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateAddGoodsReceipt(object value)
        {
            NavigateToView("PlannedMaintenance", "AddGoodsReceiptWizardView", value);
        }

        /// <inheritdoc />
        public void NavigateAddInventoryLocation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value = null)
        {
            NavigateToView("PlannedMaintenance", "AddInventoryLocationView", navigationContext, text, value);
        }

        /// <inheritdoc />
        public void NavigateAddInventoryStockSearchView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, object value, object value2)
        {
            NavigateToView("PlannedMaintenance", "AddInventoryStockSearchView", navigationContext, text, text2, value, value2);
        }

        /// <inheritdoc />
        public void NavigateAddMultipleLocations(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value)
        {
            NavigateToView("PlannedMaintenance", "AddMultipleLocationsView", navigationContext, text, value);
        }

        /// <inheritdoc />
        public void NavigateAddNewPart(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("PlannedMaintenance", "AddNewPartView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateAddNewService(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("PlannedMaintenance", "AddNewServiceView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateAddOrEditComponent(object value, string text, string text2, object value2, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem selectedVessel, object value3 = default, bool isDetailBackNavigation = default, bool isFromAddOrEdit = default, bool isViewMode = default, object value4 = default, bool isSchedulerMode = default, bool isFromMapping = default)
        {
            NavigateToView("PlannedMaintenance", "AddOrEditComponentView", value, text, text2, value2, selectedVessel, value3, isDetailBackNavigation, isFromAddOrEdit, isViewMode, value4, isSchedulerMode, isFromMapping);
        }

        /// <inheritdoc />
        public void NavigateAddOrEditSpares(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, string text, string text2 = default, object isScreenHavingMaintenanceGridView = default, bool isReadOnly = default)
        {
            NavigateToView("PlannedMaintenance", "AddOrEditSparesView", navigationContext, userMenuItem, text, text2, isScreenHavingMaintenanceGridView, isReadOnly);
        }

        /// <inheritdoc />
        public void NavigateAddPartToLocation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, object value2)
        {
            NavigateToView("PlannedMaintenance", "AddPartToLocationView", navigationContext, value, text, value2);
        }

        /// <inheritdoc />
        public void NavigateAddToPurchaseBasket(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("PlannedMaintenance", "AddToPurchaseBasketDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateAddUniqueIdentifierDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "AddUniqueIdentifierDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddVesselEPermitDetail(EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "AddVesselEPermitDetailView", parameter);
        }

        /// <inheritdoc />
        public void NavigateAddVesselEPermitDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "AddVesselEPermitView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAdjustStock(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "AdjustStockView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateApproveRescheduleWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("PlannedMaintenance", "ApproveRescheduleWorkOrderView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateAwaitingApprovalPopup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "WOAwaitingApprovalNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateBulkImport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("PlannedMaintenance", "BulkImportView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateBulkImportSummaryView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "BulkImportSummaryView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateBulkSpareImportBeyondMaxLengthView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.BulkImportSparesNavigationParameters parameter)
        {
            NavigateToView("PlannedMaintenance", "BulkSpareImportBeyondMaxLengthView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCatalogueMappedComponentDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("PlannedMaintenance", "CatalogueMappedComponentDetailsView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateCertificatesHistoryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, string text, string text2, string text3, string text4, string text5)
        {
            NavigateToView("PlannedMaintenance", "CertificatesHistoryDialogView", navigationContext, userMenuItem, text, text2, text3, text4, text5);
        }

        /// <inheritdoc />
        public void NavigateCertificatesReportWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, string text, string text2, string text3 = default)
        {
            NavigateToView("PlannedMaintenance", "CertificatesReportWorkOrderView", navigationContext, value, userMenuItem, text, text2, text3);
        }

        /// <inheritdoc />
        public void NavigateChangeResponsibility(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, string text2)
        {
            NavigateToView("PlannedMaintenance", "ChangeResponsibilityView", navigationContext, value, text, text2);
        }

        /// <inheritdoc />
        public void NavigateCloneResource(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3)
        {
            NavigateToView("PlannedMaintenance", "CloneResourceView", navigationContext, value, value2, value3);
        }

        /// <inheritdoc />
        public void NavigateCloseOrderWizardViewDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("PlannedMaintenance", "CloseOrderWizardView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateCloseWorkOrderDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "CloseWorkOrderDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateComponent(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            NavigateToView("PlannedMaintenance", "ComponentView", userMenuItem);
        }

        /// <inheritdoc />
        public void NavigateComponentCounter(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            NavigateToView("PlannedMaintenance", "ComponentCounterView", userMenuItem);
        }

        /// <inheritdoc />
        public void NavigateComponentCounterEditRunningHourDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value, object value2, object value3, bool flag = default)
        {
            NavigateToView("PlannedMaintenance", "ComponentCounterEditRunningHourDetailsView", navigationContext, text, value, value2, value3, flag);
        }

        /// <inheritdoc />
        public void NavigateComponentCounterUpdateReadings(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, object value)
        {
            NavigateToView("PlannedMaintenance", "ComponentCounterUpdateReadingsView", navigationContext, text, text2, value);
        }

        /// <inheritdoc />
        public void NavigateComponentGroup(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            NavigateToView("PlannedMaintenance", "ComponentGroupingView", userMenuItem);
        }

        /// <inheritdoc />
        public void NavigateComponentRotation(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            NavigateToView("PlannedMaintenance", "ComponentRotationListingView", userMenuItem);
        }

        /// <inheritdoc />
        public void NavigateConditionalTriggerDailogue(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object baseID, object componentId, object pstId)
        {
            NavigateToView("PlannedMaintenance", "ConditionalTriggerPopupView", navigationContext, baseID, componentId, pstId);
        }

        /// <inheritdoc />
        public void NavigateConfirmOrderDeliveryLocationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.ConfirmRequisitionLocationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "ConfirmOrderDeliveryLocationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateControlOfWorkDashboardOverview()
        {
            NavigateToView("PlannedMaintenance", "ControlOfWorkDashboardOverviewView");
        }

        /// <inheritdoc />
        public void NavigateCopyDescriptionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value, object value2, object value3 = default, bool flag = default)
        {
            NavigateToView("PlannedMaintenance", "CopyDescriptionView", navigationContext, text, value, value2, value3, flag);
        }

        /// <inheritdoc />
        public void NavigateCopySparesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "CopySparesDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCreateRequisition(object value)
        {
            NavigateToView("PlannedMaintenance", "CreateRequisitionWizardView", value);
        }

        /// <inheritdoc />
        public void NavigateEPermitLinkedDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "EPermitLinkedDetailsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateEditCBMStandards(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value)
        {
            NavigateToView("PlannedMaintenance", "EditCbmStandardsView", navigationContext, text, value);
        }

        /// <inheritdoc />
        public void NavigateEditInventoryLocation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value)
        {
            NavigateToView("PlannedMaintenance", "EditInventoryLocationView", navigationContext, text, value);
        }

        /// <inheritdoc />
        public void NavigateEditJobDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("PlannedMaintenance", "EditJobDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateFindSpare(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("PlannedMaintenance", "FindSparesView", navigationContext, text);
        }

        /// <inheritdoc />
        public void NavigateFreightMemo(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3)
        {
            NavigateToView("PlannedMaintenance", "FreightMemoView", navigationContext, text, text2, text3);
        }

        /// <inheritdoc />
        public void NavigateFreightOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3)
        {
            NavigateToView("PlannedMaintenance", "PendingFreightOrdersView", navigationContext, text, text2, text3);
        }

        /// <inheritdoc />
        public void NavigateGlobalPartsSearchDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "GlobalPartsSearchDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateHazardousGoodsReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            NavigateToView("PlannedMaintenance", "HazardousGoodsReportView", navigationContext, userMenuItem);
        }

        /// <inheritdoc />
        public void NavigateHseAssessment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "HseAssessmentView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateImageEditorView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, string text2, bool flag)
        {
            NavigateToView("PlannedMaintenance", "ImageEditorView", navigationContext, value, text, text2, flag);
        }

        /// <inheritdoc />
        public void NavigateImageViewer(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, bool flag, string text = null)
        {
            NavigateToView("PlannedMaintenance", "ImageViewerNavigationView", navigationContext, value, flag, text);
        }

        /// <inheritdoc />
        public void NavigateImageViewerNavigation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, int number)
        {
            NavigateToView("PlannedMaintenance", "ImageViewerNavigationView", navigationContext, value, number);
        }

        /// <inheritdoc />
        public void NavigateInsufficientSparesWorkOrderView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "InsufficientSparesWorkOrderView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateInventoryByComponentReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "SparePartsInventoryByComponentReportView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateInventoryByLocationReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            NavigateToView("PlannedMaintenance", "SparePartsInventoryByLocationReportView", navigationContext, userMenuItem);
        }

        /// <inheritdoc />
        public void NavigateInventoryUpdateByComponent(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value, object value2, object value3, bool flag, object value4)
        {
            NavigateToView("PlannedMaintenance", "InventoryUpdateByComponentView", userMenuItem, value, value2, value3, flag, value4);
        }

        /// <inheritdoc />
        public void NavigateInventoryUpdateSelectComponent(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value, string text)
        {
            NavigateToView("PlannedMaintenance", "InventoryUpdateSelectComponentView", navigationContext, userMenuItem, value, text);
        }

        /// <inheritdoc />
        public void NavigateInventoryValueReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("PlannedMaintenance", "InventoryValueReportDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateJobs(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            NavigateToView("PlannedMaintenance", "JobsView", userMenuItem);
        }

        /// <inheritdoc />
        public void NavigateLinkJobs(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("PlannedMaintenance", "LinkJobsDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateLinkSpare(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, System.Collections.Generic.List<string> items, bool flag = default, bool flag2 = default)
        {
            NavigateToView("PlannedMaintenance", "LinkSpareView", navigationContext, text, text2, text3, items, flag, flag2);
        }

        /// <inheritdoc />
        public void NavigateManageBarcodeDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("PlannedMaintenance", "ManageBarcodeDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateManifestReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("PlannedMaintenance", "ManifestReportView", navigationContext, text);
        }

        /// <inheritdoc />
        public void NavigateMapComponent(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "MapComponentView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateMapComponentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("PlannedMaintenance", "MapComponentView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateMapFormMasterSystemTree(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value, object value2, object value3)
        {
            NavigateToView("PlannedMaintenance", "MapFormMasterSystemTreeView", navigationContext, userMenuItem, value, value2, value3);
        }

        /// <inheritdoc />
        public void NavigateMapInventoryLocation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, object value, object value2)
        {
            NavigateToView("PlannedMaintenance", "MapInventoryLocationView", navigationContext, text, text2, value, value2);
        }

        /// <inheritdoc />
        public void NavigateMapJsaDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("PlannedMaintenance", "MapJsaDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateMapLocation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Common", "VesselLocationMapView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateMapSparesDailogue(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("PlannedMaintenance", "MapSparesDailogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateMoveSparesPartialQuantityDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("PlannedMaintenance", "MoveSparesPartialQuantityDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateMoveSparesView(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            NavigateToView("PlannedMaintenance", "MoveSparesNavigationView", userMenuItem);
        }

        /// <inheritdoc />
        public void NavigateNoCatalogOrderLineReasonView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("PlannedMaintenance", "NoCatalogOrderLineReasonView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateOrderLinesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "OrderLinesDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateOrdersForVesselView()
        {
            NavigateToView("PlannedMaintenance", "OrdersForVesselView");
        }

        /// <inheritdoc />
        public void NavigateParameterPerformanceDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "ParameterPerformanceDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigatePendingComponentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("PlannedMaintenance", "PendingComponentDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigatePendingFreightOrders(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("PlannedMaintenance", "PendingFreightOrdersView", navigationContext, text);
        }

        /// <inheritdoc />
        public void NavigatePendingJobDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem = default)
        {
            NavigateToView("PlannedMaintenance", "PendingJobDialogView", navigationContext, value, userMenuItem);
        }

        /// <inheritdoc />
        public void NavigatePendingRequestPopup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "WOPendingRequestsNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigatePmsOverviewReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "PmsOverviewSummaryReportView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigatePostponeBulkWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "PostponeBulkWorkOrderView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateProcessRequest(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("PlannedMaintenance", "ProcessRequestDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigatePurchaseBasket(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value = default)
        {
            NavigateToView("PlannedMaintenance", "PurchaseBasketNavigationView", navigationContext, text, value);
        }

        /// <inheritdoc />
        public void NavigateQrCodeView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, string text)
        {
            NavigateToView("PlannedMaintenance", "GenerateQRCodeView", navigationContext, value, value2, text);
        }

        /// <inheritdoc />
        public void NavigateReassignReportFormsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value, object value2, object value3)
        {
            NavigateToView("PlannedMaintenance", "ReassignReportFormsView", navigationContext, userMenuItem, value, value2, value3);
        }

        /// <inheritdoc />
        public void NavigateRejectComponentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("PlannedMaintenance", "RejectComponentDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateRejectJobDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("PlannedMaintenance", "RejectJobDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateRelatedJobHSEAssessment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, object value, bool flag)
        {
            NavigateToView("PlannedMaintenance", "RelatedJobHseAssessmentView", navigationContext, text, text2, text3, value, flag);
        }

        /// <inheritdoc />
        public void NavigateReopenReschedule(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback, string text, string text2, object value)
        {
            NavigateToView("PlannedMaintenance", "ReopenRescheduleDialogView", navigationContext, callback, text, text2, value);
        }

        /// <inheritdoc />
        public void NavigateReopenRescheduleWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2)
        {
            NavigateToView("PlannedMaintenance", "ReopenRescheduleDialogView", navigationContext, text, text2);
        }

        /// <inheritdoc />
        public void NavigateReportForm(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("PlannedMaintenance", "ViewReportFormNavigationView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateReportFormMapForm(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text)
        {
            NavigateToView("PlannedMaintenance", "ReportFormMapFormView", navigationContext, value, text);
        }

        /// <inheritdoc />
        public void NavigateReportForms(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            NavigateToView("PlannedMaintenance", "ReportFormsView", userMenuItem);
        }

        /// <inheritdoc />
        public void NavigateReportPerformanceRangeWO(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("PlannedMaintenance", "ReportPerformanceRangeWOView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateReportWorkDone(object value)
        {
            NavigateToView("HotelDefectManager", "ReportWorkDoneNavigationView", value);
        }

        /// <inheritdoc />
        public void NavigateRescheduleWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("PlannedMaintenance", "RescheduleWorkOrderNavigationView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateRescheduleWorkOrderPopup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("PlannedMaintenance", "RescheduleWorkOrderNavigationView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateRevisitRescheduleHistory(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("HotelDefectManager", "RescheduleHistoryView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateRoundsHistoryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, string text, string text2, string text3, string text4, string text5 = default)
        {
            NavigateToView("PlannedMaintenance", "RoundsHistoryDialogView", navigationContext, userMenuItem, text, text2, text3, text4, text5);
        }

        /// <inheritdoc />
        public void NavigateRoundsReportWorkDoneDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, string text, string text2, string text3, string text4, string text5)
        {
            NavigateToView("PlannedMaintenance", "RoundsReportWorkDoneView", navigationContext, userMenuItem, text, text2, text3, text4, text5);
        }

        /// <inheritdoc />
        public void NavigateRoundsReportWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "RoundsReportWorkOrderView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateSearchComponent(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType purchaseOrderType, bool flag)
        {
            NavigateToView("PlannedMaintenance", "SearchComponentDialogView", navigationContext, text, purchaseOrderType, flag);
        }

        /// <inheritdoc />
        public void NavigateSearchSpareComponentTreeDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "SearchSpareComponentTreeDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateSelectCatalogueView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("PlannedMaintenance", "SelectCatalogueView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateSelectComponent(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, string text4, bool flag, string text5 = default)
        {
            NavigateToView("PlannedMaintenance", "SelectComponentView", navigationContext, text, text2, text3, text4, flag, text5);
        }

        /// <inheritdoc />
        public void NavigateSelectHazardousGoodsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "SelectHazardousGoodsView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateSetDefaultLocation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("PlannedMaintenance", "SetDefaultLocationView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateSpareAttributesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("PlannedMaintenance", "SpareAttributesNavigationView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateSpareDetailsAddToPurchaseBasket(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("PlannedMaintenance", "AddToPurchaseBasketDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateSpares(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value = default, object value2 = default)
        {
            NavigateToView("PlannedMaintenance", "SparesView", userMenuItem, value, value2);
        }

        /// <inheritdoc />
        public void NavigateSparesCategorySystemAreaTree(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("PlannedMaintenance", "SparesCategorySystemAreaTreeView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateStandingWODialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("PlannedMaintenance", "StandingWorkOrdersDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateStart()
        {
            NavigateToView("OfficeAnalyticsDashboard", "StartView");
        }

        /// <inheritdoc />
        public void NavigateStockAgeingReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("PlannedMaintenance", "StockAgeingReportView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateStockLocationDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value)
        {
            NavigateToView("PlannedMaintenance", "LocationDetailsView", navigationContext, text, value);
        }

        /// <inheritdoc />
        public void NavigateSuggestedOrderLine(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("PlannedMaintenance", "SuggestedOrderLineView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateSupplierPreferredReasonView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("PlannedMaintenance", "SupplierPreferredReasonView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateSurveyScheduleView(string text, bool flag)
        {
            NavigateToView("PlannedMaintenance", "SurveyScheduleView", text, flag);
        }

        /// <inheritdoc />
        public void NavigateSystemAreaTree(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, object value, bool flag, string text3, string text4, bool flag2)
        {
            NavigateToView("PlannedMaintenance", "SystemAreaTreeView", navigationContext, text, text2, value, flag, text3, text4, flag2);
        }

        /// <inheritdoc />
        public void NavigateSystemAreaTreeDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value, object value2, bool flag = false, string text = null, string text2 = null, bool flag2 = false, string text3 = null)
        {
            NavigateToView("PlannedMaintenance", "SystemAreaTreeView", navigationContext, userMenuItem, value, value2, flag, text, text2, flag2, text3);
        }

        /// <inheritdoc />
        public void NavigateToAcknowledgeCrewDetailsViewDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "AcknowledgeCrewDetailsView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditAdhocJobNavigationViewDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "AddEditAdhocJobNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditAdhocJobView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "AddEditAdhocJobNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditStaff(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("PlannedMaintenance", "AddEditStaffDailogueView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToAddThirdParty(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "AddThirdPartyDetailsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAdhocjobsForCopyDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "AdhocJobsForCopyDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAwaitingApprovalEditProcessRequestDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "AwaitingApprovalEditProcessRequestDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAwaitingApprovalHistoryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "AwaitingApprovalHistoryDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAwaitingApprovalJobDescriptionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "AwaitingApprovalJobDescriptionDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAwaitingApprovalReviewCommentDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "AwaitingApprovalReviewCommentDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAwaitingApprovalReviewRequestCompleteDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "AwaitingApprovalReviewRequestCompleteDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAwaitingApprovalReviewRequestDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "AwaitingApprovalReviewRequestDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAwaitingApprovalReviewRequestLinkJobDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "AwaitingApprovalReviewRequestLinkJobDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCancelWorkPlanningJobDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "CancelWorkPlanningJobView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToChangePerformingAuthorityDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "ChangePerformingAuthorityDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCompleteAdhocJobNavigationViewDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "CompleteAdhocJobView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCompleteFluidAnalysisWorkOrderView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "CompleteFluidAnalysisWorkOrderView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToComponentCounterReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("PlannedMaintenance", "ComponentCounterReportView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToComponentCounterResetMeter(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "ComponentCounterResetMeterView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToConfirmMapCatalogueItemToInventoryView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "ConfirmMapCatalogueItemToInventoryView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCrewMeetingGuidelinesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("PlannedMaintenance", "CrewMeetingGuidelinesDialogView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateToDailyPlanningReportDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "DailyPlanningReportDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToDeleteWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "WorkOrderView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToEditComponentDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "EditComponentCodeDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToFluidAnalysisReportWorkDoneView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "FluidAnalysisReportWorkDoneView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToImportJobView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "BulkImportJobsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToInactiveComponentWorkOrdersView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "InactiveComponentWorkOrdersView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLinkOrderLinesWizardDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.LubeOilNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "LinkOrderLinesWizardDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLocationDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("PlannedMaintenance", "LocationDetailsView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToLubeOilConsumptionPrintReportDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.LubeOilNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "LubeOilConsumptionPrintReportDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLubeOilConsumptionStartView(EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PlannedMaintenanceStartParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "LubeOilConsumptionStartView", parameter);
        }

        /// <inheritdoc />
        public void NavigateToLubeOilCurrentRobSetupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.LubeOilNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "LubeOilCurrentRobSetupView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLubeOilMapGradesWizardViewDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "LubeOilMapGradesWizardView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLubeOilOpeningStockView(EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.LubeOilNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "LubeOilOpeningStockView", parameter);
        }

        /// <inheritdoc />
        public void NavigateToLubeOilSetupMapGradesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "LubeOilSetupMapGradesDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLubeOilSetupPendingAlertView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "LubeOilSetupPendingAlertView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLubeOilVesselSetup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "LubeOilVesselSetupView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLubeOilViewGradesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "LubeOilViewGradesDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToManageParameters(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "ManageParametersView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMapAuthoritiesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PlannedMaintenanceStartParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "MapAuthoritiesDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMapComponentsToJobsWizard(EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "MapComponentsToJobsWizardView", parameter);
        }

        /// <inheritdoc />
        public void NavigateToMapCrewDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PlannedMaintenanceStartParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "MapCrewDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMapCrewWithoutCertificateDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PlannedMaintenanceStartParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "MapCrewWithoutCertificateDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMapJobDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("PlannedMaintenance", "MapJobView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToMapReportEform(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.EformNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "MapReportEformView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMapToInventory(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("PlannedMaintenance", "MapToInventoryView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToMappedCertificatesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "MappedCertificatesWithScheduleTaskDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMappedCrewListDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PlannedMaintenanceStartParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "MappedCrewListDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMappedCrewWithoutCertificateDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PlannedMaintenanceStartParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "MappedCrewWithoutCertificateDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMappedToolsAndJigsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "MappedToolsAndJigsWithScheduleTaskDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMeasurementStandardPopup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value)
        {
            NavigateToView("PlannedMaintenance", "MeasurementStandardPopupView", navigationContext, text, value);
        }

        /// <inheritdoc />
        public void NavigateToMergePurchaseBasketItemView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "MergePurchaseBasketItemView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToOfficeJobDescription(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("PlannedMaintenance", "OfficeJobDescriptionView", navigationContext, text);
        }

        /// <inheritdoc />
        public void NavigateToOpenViewSSLinkDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "ViewSSLinkDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToOrderDetailsReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2)
        {
            NavigateToView("PlannedMaintenance", "OrderDetailsReportView", navigationContext, text, text2);
        }

        /// <inheritdoc />
        public void NavigateToPendingOfficeApprovalDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "PendingOfficeApprovalDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToPendingOrdersView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3)
        {
            NavigateToView("PlannedMaintenance", "PendingOrdersView", navigationContext, text, text2, text3);
        }

        /// <inheritdoc />
        public void NavigateToPlanCOWDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "PlanCOWDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToPlannedForWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "PlannedForWorkOrderView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToPostponeWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "PostponeBulkWorkOrderView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToPreviouslyServicedView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("PlannedMaintenance", "PreviouslyServicedView", navigationContext, text);
        }

        /// <inheritdoc />
        public void NavigateToPrintVesselEPermitDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "PrintVesselEPermitDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToProcessDeleteWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "ProcessDeleteWorkOrderView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToReactivationWODialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("PlannedMaintenance", "ReactivationWODialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToRejectedRWDDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "RejectedRWDDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToRescheduleDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string workOrderId, object pwhId, bool isFromReport = default, bool isReadOnly = default, string text = default)
        {
            NavigateToView("PlannedMaintenance", "RescheduleDetailView", navigationContext, workOrderId, pwhId, isFromReport, isReadOnly, text);
        }

        /// <inheritdoc />
        public void NavigateToRescheduleViaMOC(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "RescheduleViaMocView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToRetrieveComponentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value)
        {
            NavigateToView("PlannedMaintenance", "RetrieveComponentView", navigationContext, userMenuItem, value);
        }

        /// <inheritdoc />
        public void NavigateToRetrieveJobView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value)
        {
            NavigateToView("PlannedMaintenance", "RetrieveJobsView", navigationContext, userMenuItem, value);
        }

        /// <inheritdoc />
        public void NavigateToRetrieveSparesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value)
        {
            NavigateToView("PlannedMaintenance", "RetrieveSparesView", navigationContext, userMenuItem, value);
        }

        /// <inheritdoc />
        public void NavigateToReviewWorkOrderDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "ReviewWorkOrderDetailsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToRoundWOPlannedForDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "RoundWOPlannedForView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToRoundsPostponeDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "RoundsPostponeDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToSelectRelatedJobsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "SelectRelatedJobsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToShipWorkOrderRWDDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "ShipWorkOrderRWDDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToSimultaneousOperationsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "SimultaneousOperationsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToSpareForecastView(EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "SpareForecastStartView", parameter);
        }

        /// <inheritdoc />
        public void NavigateToSpareUsageListReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "SpareUsageListReportView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToSpareUsedListReportDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "SpareUsedListReportDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToStartAdhocJobNavigationViewDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", " StartAdhocJobView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToStopAdhocJobNavigationViewDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "StopAdhocJobView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToSupportingWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("PlannedMaintenance", "SupportingWorkOrderView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToUnlinkRelatedJobsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "UnlinkRelatedJobsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToUpdateComponentProcessRequestDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "UpdateComponentProcessRequestView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToUpdatePreviousReadingView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "UpdatePreviousReadingWizardView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToViewCounterMeterBrokenDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "ViewCounterMeterBrokenDetailView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToViewCounterMeterCalibrationDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "ViewCounterMeterCalibrationDetailView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToViewHSEAssessment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "HseAssessmentView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToViewHistoryOfRemarksAndFindings(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("PlannedMaintenance", "ViewHistoryOfRemarksAndFindingsView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToViewJobDescription(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "ViewJobDescription", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToViewLubeOilSupplyOrderLinesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.LubeOilNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "ViewLubeOilSupplyOrderLinesDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToViewReportEform(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.EformNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "ViewReportEformView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToViewWorkHistoryDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "ViewWorkHistoryDetailView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToWorkBasketAwaitingApprovalView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "WorkBasketAwaitingApprovalView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToWorkPlanningHistoryView(EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PlannedMaintenanceStartParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "WorkPlanningHistoryView", parameter);
        }

        /// <inheritdoc />
        public void NavigateToWorkPlanningLinksNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "WorkPlanningLinksNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToWorkPlanningStartView(EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PlannedMaintenanceStartParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "WorkPlanningStartView", parameter);
        }

        /// <inheritdoc />
        public void NavigateToWorkPlanningView(EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PlannedMaintenanceStartParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "WorkPlanningView", parameter);
        }

        /// <inheritdoc />
        public void NavigateUnassignedSparesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            NavigateToView("PlannedMaintenance", "UnassignedSparesView", navigationContext, userMenuItem);
        }

        /// <inheritdoc />
        public void NavigateUnmapComponentFromVesselDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, bool flag)
        {
            NavigateToView("PlannedMaintenance", "UnmapComponentFromVesselDialogView", navigationContext, value, flag);
        }

        /// <inheritdoc />
        public void NavigateUnplannedWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("PlannedMaintenance", "UnplannedWorkOrderView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateUpdateCertificate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("PlannedMaintenance", "UpdateCertificateNavigationView", navigationContext, text);
        }

        /// <inheritdoc />
        public void NavigateUpdateInventoryByLocationView(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value, object value2)
        {
            NavigateToView("PlannedMaintenance", "UpdateInventoryByLocationView", userMenuItem, value, value2);
        }

        /// <inheritdoc />
        public void NavigateUpdateJobDescription(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2)
        {
            NavigateToView("PlannedMaintenance", "UpdateJobDescriptionView", navigationContext, text, text2);
        }

        /// <inheritdoc />
        public void NavigateUpdateWorkOrderDescription(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, string text2, bool isVesselJobDescription = default)
        {
            NavigateToView("PlannedMaintenance", "UpdateWorkOrderDescriptionView", navigationContext, new Dictionary<string, object> { { "ParentId", value }, { "JobId", text }, { "DescriptionKey", text2 }, { "IsVesselDescription", isVesselJobDescription } });
        }

        /// <inheritdoc />
        public void NavigateUsageHistory(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("PlannedMaintenance", "SparesUsageHistoryView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateValidateFromMarketPlaceView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("PlannedMaintenance", "ValidateFromMarketPlaceView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateValidateSparesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, bool flag = default, bool flag2 = default, object value3 = default, bool flag3 = default, bool flag4 = default, bool flag5 = default)
        {
            NavigateToView("PlannedMaintenance", "ValidateSparesView", navigationContext, value, value2, flag, flag2, value3, flag3, flag4, flag5);
        }

        /// <inheritdoc />
        public void NavigateVesselGuidelines(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("PlannedMaintenance", "VesselGuidelinesDialogView", navigationContext, text);
        }

        /// <inheritdoc />
        public void NavigateVesselOrderConfirmationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, bool isClosing, string itemID)
        {
            NavigateToView("PlannedMaintenance", "OrderConfirmationView", navigationContext, isClosing, itemID);
        }

        /// <inheritdoc />
        public void NavigateVesselOrders(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value = default)
        {
            NavigateToView("PlannedMaintenance", "VesselOrdersView", userMenuItem, value);
        }

        /// <inheritdoc />
        public void NavigateVesselServiceListingTreeView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("PlannedMaintenance", "VesselServiceListingTreeView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateVesselServiceListingView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("PlannedMaintenance", "VesselServiceListingView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateViewAssociatedJobs(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("PlannedMaintenance", "ViewAssociatedJobsView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateViewDuplicateSparePartDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("PlannedMaintenance", "ViewDuplicateSparePartDetailsView", navigationContext, text);
        }

        /// <inheritdoc />
        public void NavigateViewGuidelines(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("PlannedMaintenance", "ViewGuidelinesNavigationView", navigationContext, text);
        }

        /// <inheritdoc />
        public void NavigateViewHSEAssessment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object wpoId, string pstId, object jobName = default, object model = default)
        {
            NavigateToView("PlannedMaintenance", "HseAssessmentView", navigationContext, wpoId, pstId, jobName, model);
        }

        /// <inheritdoc />
        public void NavigateViewOrderHistory(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, string text2)
        {
            NavigateToView("PlannedMaintenance", "OrderHistoryView", navigationContext, value, text, text2);
        }

        /// <inheritdoc />
        public void NavigateViewUniqueIdentifierDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "ViewUniqueIdentifierDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateViewVesselOrderDetails(string text, string text2, string text3, object value, string text4, string text5)
        {
            NavigateToView("PlannedMaintenance", "VesselViewOrderDetailsView", text, text2, text3, value, text4, text5);
        }

        /// <inheritdoc />
        public void NavigateViewVesselOrderMemo(string text, string text2, string text3, object value, string text4, string text5)
        {
            NavigateToView("PlannedMaintenance", "ViewVesselOrderMemoView", text, text2, text3, value, text4, text5);
        }

        /// <inheritdoc />
        public void NavigateWorkBasket(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value = default, string text = default, bool flag = default, bool flag2 = default)
        {
            NavigateToView("PlannedMaintenance", "WorkBasketView", userMenuItem, value, text, flag, flag2);
        }

        /// <inheritdoc />
        public void NavigateWorkHistory(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value = default)
        {
            NavigateToView("PlannedMaintenance", "WorkHistoryView", userMenuItem, value);
        }

        /// <inheritdoc />
        public void NavigateWorkHistoryDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, string text2, string text3, string text4, string text5 = default, bool flag = default, string text6 = default, bool flag2 = default, bool flag3 = default)
        {
            NavigateToView("PlannedMaintenance", "WorkHistoryDetailsView", navigationContext, value, text, text2, text3, text4, text5, flag, text6, flag2, flag3);
        }

        /// <inheritdoc />
        public void NavigateWorkOrder(EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "WorkOrderView", parameter);
        }

        /// <inheritdoc />
        public void NavigateWorkOrderJobDescription(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2)
        {
            NavigateToView("PlannedMaintenance", "WorkOrderJobDescriptionView", navigationContext, value, value2);
        }

        /// <inheritdoc />
        public void NavigateWorkOrderPlannerView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("PlannedMaintenance", "WorkOrderPlannerView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateWorkOrderRequiredSpares(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "RequiredSparesDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void ReportWorkDoneNavigateAddAttachments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, System.Collections.Generic.IEnumerable<string> items)
        {
            NavigateToView("Common", "AddAttachmentsNavigationView", navigationContext, text, text2, items);
        }

        /// <inheritdoc />
        public void NavigateAddEditLinkedHDMComponentDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "LinkedHDMComponentDetailsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAssignedComponentsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "AssignedComponentsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToUpdateComponentNameRequestDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "UpdateComponentNameRequestDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToUpdateInheritParentCounter(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "UpdateInheritParentCounterView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateComponentCategorySystemAreaTree(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("PlannedMaintenance", "ComponentCategorySystemAreaTreeView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateAddEditDefaultSupplierViewModel(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("PlannedMaintenance", "AddEditDefaultSupplierView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToUpdateLubeOilConsumptionAndSupplyView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.LubeOilNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "UpdateLubeOilConsumptionAndSupplyView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLubeOilUpdateAdjustmentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.LubeOilNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "LubeOilUpdateAdjustmentView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToSubmitLubeOilMonthlyReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.LubeOilNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "SubmitLubeOilMonthlyReportView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToApproveLubeOilMonthlyReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.LubeOilNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "ApproveLubeOilMonthlyReportView", navigationContext, parameter);
        }
    }
}
