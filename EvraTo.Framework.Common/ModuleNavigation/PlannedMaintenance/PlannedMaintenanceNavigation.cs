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
            NavigateToView("PlannedMaintenance", "JobFileAttachmentNavigationView", navigationContext, new Dictionary<string, object> { { "FilesToUpload", items == null ? null : new List<string>(items) }, { "ParentId", text }, { "MaxFileUploadCountKey", number }, { "FileUploadedCountKey", number2 } });
        }

        /// <inheritdoc />
        public void NaviagtePlannedMaintenanceAttachments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.IEnumerable<string> items, string text, int number, int number2, EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory documentCategory)
        {
            NavigateToView("PlannedMaintenance", "AttachmentsNavigationView", navigationContext, new Dictionary<string, object> { { "FilesToUpload", items == null ? null : new List<string>(items) }, { "ParentId", text }, { "MaxFileUploadCountKey", number }, { "FileUploadedCountKey", number2 }, { "DocumentCategory", documentCategory } });
        }

        /// <inheritdoc />
        public void NaviagteSupportingDocumentsAddEditView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<string> items, string text, object value, string text2, string text3, EvraTo.Framework.Common.Model.Purchasing.TechnicalDocumentEntityDetail technicalDocumentEntityDetail, object value2, string text4, object value3, string text5)
        {
            NavigateToView("PlannedMaintenance", "SupportingDocumentsAddEditView", navigationContext, new Dictionary<string, object> { { "FilesToUpload", items }, { "ParentId", text }, { "DocumentId", value }, { "SelectedDocument", technicalDocumentEntityDetail }, { "SubModule", value2 }, { "DctId", text4 }, { "SearchTag", value3 }, { "VesselId", text5 } });
        }

        /// <inheritdoc />
        public void NavigateAddComponentCreateRequisitionService(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, object value2, bool flag, string text2)
        {
            NavigateToView("PlannedMaintenance", "AddComponentView", navigationContext, new Dictionary<string, object> { { "VesselId", value }, { "VesselInventoryId", text }, { "VesselName", value2 }, { "IsNewService", flag }, { "VlkIdModule", text2 } });
        }

        /// <inheritdoc />
        public void NavigateAddComponentRotation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value)
        {
            NavigateToView("PlannedMaintenance", "AddComponentRotationView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "ParentId", value } });
        }

        /// <inheritdoc />
        public void NavigateAddComponentToLandingBasketDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "AddComponentToLandingBasketDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddEditJob(string text, string text2, string text3, string text4, object value, bool flag, bool flag2, EvraTo.Framework.Common.Services.INavigationContext navigationContext, bool flag3 = default, bool flag4 = default, bool flag5 = default, bool flag6 = default)
        {
            NavigateToView("PlannedMaintenance", "AddEditJobNavigationView", navigationContext, new Dictionary<string, object> { { "VesselName", text }, { "VesselId", text2 }, { "JobId", text3 }, { "SystemAreaKey", text4 }, { "ParentId", value }, { "CopyJobKey", flag }, { "IsInViewMode", flag2 }, { "RetrieveJob", flag3 }, { "PendingDialogParameter", flag4 }, { "ApproveRequestParameter", flag5 }, { "ApproveTechRequestParameter", flag6 } });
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
            NavigateToView("PlannedMaintenance", "AddInventoryLocationView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "ParentId", value } });
        }

        /// <inheritdoc />
        public void NavigateAddInventoryStockSearchView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, object value, object value2)
        {
            NavigateToView("PlannedMaintenance", "AddInventoryStockSearchView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "AddPartToLocationId", text2 }, { "ParentId", value }, { "SelectedSpare", value2 } });
        }

        /// <inheritdoc />
        public void NavigateAddMultipleLocations(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value)
        {
            NavigateToView("PlannedMaintenance", "AddMultipleLocationsView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "ParentId", value } });
        }

        /// <inheritdoc />
        public void NavigateAddNewPart(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("PlannedMaintenance", "AddNewPartView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateAddNewService(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("PlannedMaintenance", "AddVesselServiceNavigationView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateAddOrEditComponent(object value, string text, string text2, object value2, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem selectedVessel, object value3 = default, bool isDetailBackNavigation = default, bool isFromAddOrEdit = default, bool isViewMode = default, object value4 = default, bool isSchedulerMode = default, bool isFromMapping = default)
        {
            NavigateToView("PlannedMaintenance", "ComponentAddEditView", new Dictionary<string, object> { { "ParentNavigationIdKey", value }, { "CategoryId", text }, { "ComponentId", text2 }, { "ParentComponentIdKey", value2 }, { "UserMenuItemParam", selectedVessel }, { "CopyComponent", value3 }, { "RetrieveComponent", isFromAddOrEdit }, { "IsInViewMode", isViewMode }, { "SFICodeKey", value4 } });
        }

        /// <inheritdoc />
        public void NavigateAddOrEditSpares(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, string text, string text2 = default, object isScreenHavingMaintenanceGridView = default, bool isReadOnly = default)
        {
            NavigateToView("PlannedMaintenance", "SparesAddEditView", navigationContext, new Dictionary<string, object> { { "SelectedVesselKey", userMenuItem }, { "SelectedSpareIdKey", text }, { "ComponentId", text2 }, { "IsInViewMode", isReadOnly } });
        }

        /// <inheritdoc />
        public void NavigateAddPartToLocation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, object value2)
        {
            NavigateToView("PlannedMaintenance", "AddPartToLocationView", navigationContext, new Dictionary<string, object> { { "ParentId", value }, { "VesselId", text }, { "SelectedSpare", value2 } });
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
            NavigateToView("PlannedMaintenance", "CertificatesHistoryDialogView", navigationContext, new Dictionary<string, object> { { "VesselDetail", userMenuItem }, { "WorkOrderId", text }, { "WorkOrderHistoryId", text2 }, { "ComponentId", text4 } });
        }

        /// <inheritdoc />
        public void NavigateCertificatesReportWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, string text, string text2, string text3 = default)
        {
            NavigateToView("PlannedMaintenance", "CertificatesReportWorkDoneView", navigationContext, new Dictionary<string, object> { { "ParentId", value }, { "SelectedVessel", userMenuItem }, { "WorkOrderId", text }, { "ComponentId", text2 }, { "WorkOrderHistoryId", text3 } });
        }

        /// <inheritdoc />
        public void NavigateChangeResponsibility(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, string text2)
        {
            NavigateToView("PlannedMaintenance", "ChangeResponsibilityView", navigationContext, new Dictionary<string, object> { { "ParentId", value }, { "WorkOrderId", text }, { "WorkOrderStatusId", text2 } });
        }

        /// <inheritdoc />
        public void NavigateCloneResource(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3)
        {
            NavigateToView("PlannedMaintenance", "CloneResourceView", navigationContext, new Dictionary<string, object> { { "ParentId", value }, { "ComponentListKey", value2 }, { "ComponentDetailKey", value3 } });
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
            NavigateToView("PlannedMaintenance", "ComponentView", new Dictionary<string, object> { { "UserMenuItemParam", userMenuItem } });
        }

        /// <inheritdoc />
        public void NavigateComponentCounter(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            NavigateToView("PlannedMaintenance", "ComponentCounterView", new Dictionary<string, object> { { "UserMenuItemParam", userMenuItem }, { "VesselId", userMenuItem?.Identifier } });
        }

        /// <inheritdoc />
        public void NavigateComponentCounterEditRunningHourDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value, object value2, object value3, bool flag = default)
        {
            NavigateToView("PlannedMaintenance", "ComponentCounterEditView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "ComponentId", value }, { "ComponentRunTimeId", value2 }, { "ParentId", value3 }, { "IsViewMode", flag } });
        }

        /// <inheritdoc />
        public void NavigateComponentCounterUpdateReadings(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, object value)
        {
            NavigateToView("PlannedMaintenance", "ComponentCounterUpdateReadingsView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "IntervalTypeId", text2 }, { "ParentId", value } });
        }

        /// <inheritdoc />
        public void NavigateComponentGroup(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            NavigateToView("PlannedMaintenance", "ComponentGroupingView", userMenuItem);
        }

        /// <inheritdoc />
        public void NavigateComponentRotation(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            NavigateToView("PlannedMaintenance", "ComponentRotationListingView", new Dictionary<string, object> { { "UserMenuItemParam", userMenuItem }, { "VesselId", userMenuItem?.Identifier } });
        }

        /// <inheritdoc />
        public void NavigateConditionalTriggerDailogue(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object baseID, object componentId, object pstId)
        {
            NavigateToView("PlannedMaintenance", "ConditionalTriggerPopupView", navigationContext, new Dictionary<string, object> { { "ParentId", baseID }, { "ComponentId", componentId }, { "JobId", pstId } });
        }

        /// <inheritdoc />
        public void NavigateConfirmOrderDeliveryLocationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.ConfirmRequisitionLocationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "ConfirmOrderDeliveryLocationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateControlOfWorkDashboardOverview()
        {
            NavigateToView("PlannedMaintenance", "WorkPlanningDashboardView");
        }

        /// <inheritdoc />
        public void NavigateCopyDescriptionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value, object value2, object value3 = default, bool flag = default)
        {
            NavigateToView("PlannedMaintenance", "CopyDescriptionDialogView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "ParentId", value }, { "JobTypeId", value2 }, { "JobIdListKey", value3 }, { "IsMapJobKey", flag } });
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
            NavigateToView("PlannedMaintenance", "EditCbmStandardsView", navigationContext, new Dictionary<string, object> { { "ParentId", text }, { "ConditionStandardsList", value } });
        }

        /// <inheritdoc />
        public void NavigateEditInventoryLocation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value)
        {
            NavigateToView("PlannedMaintenance", "EditInventoryLocationView", navigationContext, new Dictionary<string, object> { { "LocationId", text }, { "ParentId", value } });
        }

        /// <inheritdoc />
        public void NavigateEditJobDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("PlannedMaintenance", "EditJobDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateFindSpare(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("PlannedMaintenance", "FindSparesView", navigationContext, new Dictionary<string, object> { { "VesselId", text } });
        }

        /// <inheritdoc />
        public void NavigateFreightMemo(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3)
        {
            NavigateToView("PlannedMaintenance", "FreightDetailView", navigationContext, new Dictionary<string, object> { { "AccountingCompanyId", text }, { "FreightOrderNumber", text2 }, { "VesselId", text3 }, { "OpenMemoTab", true } });
        }

        /// <inheritdoc />
        public void NavigateFreightOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3)
        {
            NavigateToView("PlannedMaintenance", "FreightDetailView", navigationContext, new Dictionary<string, object> { { "AccountingCompanyId", text }, { "FreightOrderNumber", text2 }, { "VesselId", text3 } });
        }

        /// <inheritdoc />
        public void NavigateGlobalPartsSearchDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "GlobalPartsSearchDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateHazardousGoodsReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            NavigateToView("PlannedMaintenance", "HazardousGoodsReportView", navigationContext, new Dictionary<string, object> { { "SelectedVesselKey", userMenuItem } });
        }

        /// <inheritdoc />
        public void NavigateHseAssessment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "HseAssessmentView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateImageEditorView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, string text2, bool flag)
        {
            NavigateToView("PlannedMaintenance", "ImageEditorView", navigationContext, new Dictionary<string, object> { { "ImageSourceKey", value }, { "ParentId", text }, { "Title", text2 }, { "IsViewMode", flag } });
        }

        /// <inheritdoc />
        public void NavigateImageViewer(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, bool flag, string text = null)
        {
            NavigateToView("PlannedMaintenance", "ImageViewerView", navigationContext, new Dictionary<string, object> { { "ImgAttachments", value }, { "ShowThumbnails", flag }, { "WorkOrderHistoryId", text } });
        }

        /// <inheritdoc />
        public void NavigateImageViewerNavigation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, int number)
        {
            NavigateToView("PlannedMaintenance", "ImageViewerNavigationView", navigationContext, new Dictionary<string, object> { { "ImgAttachments", value }, { "SelectedIndex", number } });
        }

        /// <inheritdoc />
        public void NavigateInsufficientSparesWorkOrderView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "InsufficientSpareWorkOrderView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateInventoryByComponentReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "SparePartsInventoryByComponentReportView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateInventoryByLocationReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            NavigateToView("PlannedMaintenance", "SparePartsInventoryByLocationReportView", navigationContext, new Dictionary<string, object> { { "SelectedVesselKey", userMenuItem } });
        }

        /// <inheritdoc />
        public void NavigateInventoryUpdateByComponent(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value, object value2, object value3, bool flag, object value4)
        {
            NavigateToView("PlannedMaintenance", "InventoryUpdateByComponentView", new Dictionary<string, object> { { "SelectedVesselKey", userMenuItem }, { "ComponentId", value }, { "SystemAreaKey", value2 }, { "ParentId", value3 }, { "FromSelectComponent", flag }, { "ParentComponentIdKey", value4 } });
        }

        /// <inheritdoc />
        public void NavigateInventoryUpdateSelectComponent(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value, string text)
        {
            NavigateToView("PlannedMaintenance", "InventoryUpdateSelectComponentView", navigationContext, new Dictionary<string, object> { { "SelectedVesselKey", userMenuItem }, { "ParentId", value }, { "VlkIdModule", text } });
        }

        /// <inheritdoc />
        public void NavigateInventoryValueReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("PlannedMaintenance", "InventoryValueReportDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateJobs(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            NavigateToView("PlannedMaintenance", "JobsView", new Dictionary<string, object> { { "UserMenuItemParam", userMenuItem }, { "VesselId", userMenuItem?.Identifier } });
        }

        /// <inheritdoc />
        public void NavigateLinkJobs(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("PlannedMaintenance", "LinkJobsDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateLinkSpare(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, System.Collections.Generic.List<string> items, bool flag = default, bool flag2 = default)
        {
            NavigateToView("PlannedMaintenance", "LinkSpareView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "ComponentId", text2 }, { "ParentId", text3 }, { "PartListKey", items }, { "IsStoreKey", flag }, { "IsMapSpareKey", flag2 } });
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
            NavigateToView("PlannedMaintenance", "MapComponentDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateMapFormMasterSystemTree(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value, object value2, object value3)
        {
            NavigateToView("PlannedMaintenance", "ReportFormsMasterSystemTreeView", navigationContext, new Dictionary<string, object> { { "SelectedVessel", userMenuItem }, { "ParentId", value }, { "CategoryId", value2 }, { "TopSystemAreaId", value3 }, { "ParentNavigationContext", navigationContext } });
        }

        /// <inheritdoc />
        public void NavigateMapInventoryLocation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, object value, object value2)
        {
            NavigateToView("PlannedMaintenance", "MapInventoryLocationView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "VesselName", text2 }, { "ParentId", value }, { "LocationIds", value2 } });
        }

        /// <inheritdoc />
        public void NavigateMapJsaDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("PlannedMaintenance", "MapJsaDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateMapLocation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("PlannedMaintenance", "ManageLocationView", navigationContext, value);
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
            NavigateToView("PlannedMaintenance", "VesselOrdersView");
        }

        /// <inheritdoc />
        public void NavigateParameterPerformanceDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "ParameterPerformanceDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigatePendingComponentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("PlannedMaintenance", "PendingComponentDialogView", navigationContext, new Dictionary<string, object> { { "SelectedVessel", null }, { "ParentId", value } });
        }

        /// <inheritdoc />
        public void NavigatePendingFreightOrders(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("PlannedMaintenance", "PendingFreightOrdersView", navigationContext, text);
        }

        /// <inheritdoc />
        public void NavigatePendingJobDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem = default)
        {
            NavigateToView("PlannedMaintenance", "PendingJobDialogView", navigationContext, new Dictionary<string, object> { { "SelectedVessel", userMenuItem }, { "ParentId", value } });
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
            NavigateToView("PlannedMaintenance", "PurchaseBasketNavigationView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "PurchaseBasketParameter", value } });
        }

        /// <inheritdoc />
        public void NavigateQrCodeView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, string text)
        {
            NavigateToView("PlannedMaintenance", "GenerateQRCodeView", navigationContext, new Dictionary<string, object> { { "ParentId", value }, { "QrCodeType", value2 }, { "VesselId", text } });
        }

        /// <inheritdoc />
        public void NavigateReassignReportFormsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value, object value2, object value3)
        {
            NavigateToView("PlannedMaintenance", "ReassignReportFormsView", navigationContext, new Dictionary<string, object> { { "SelectedVessel", userMenuItem }, { "PjlId", value }, { "PgrId", value2 }, { "FormName", value3 } });
        }

        /// <inheritdoc />
        public void NavigateRejectComponentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("PlannedMaintenance", "RejectComponentDialogView", navigationContext, new Dictionary<string, object> { { "ParentId", value } });
        }

        /// <inheritdoc />
        public void NavigateRejectJobDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("PlannedMaintenance", "RejectJobDialogView", navigationContext, new Dictionary<string, object> { { "ParentId", value } });
        }

        /// <inheritdoc />
        public void NavigateRelatedJobHSEAssessment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, object value, bool flag)
        {
            NavigateToView("PlannedMaintenance", "RelatedJobHseAssessmentView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "ScheduleTaskId", text2 }, { "WorkOrderId", text3 }, { "HseAssessmentKey", value }, { "IsEditMode", flag } });
        }

        /// <inheritdoc />
        public void NavigateReopenReschedule(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback, string text, string text2, object value)
        {
            NavigateToView("PlannedMaintenance", "ReopenRescheduleNavigationView", navigationContext, new Dictionary<string, object> { { "ActionDetail", callback }, { "VesselId", text }, { "WorkOrderId", text2 } });
        }

        /// <inheritdoc />
        public void NavigateReopenRescheduleWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2)
        {
            NavigateToView("PlannedMaintenance", "ReopenRescheduleDialogView", navigationContext, new Dictionary<string, object> { { "WorkOrderId", text }, { "ParentId", text2 } });
        }

        /// <inheritdoc />
        public void NavigateReportForm(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("PlannedMaintenance", "ViewReportFormNavigationView", navigationContext, new Dictionary<string, object> { { "ReportFormParameters", value } });
        }

        /// <inheritdoc />
        public void NavigateReportFormMapForm(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text)
        {
            NavigateToView("PlannedMaintenance", "MapReportFormsView", navigationContext, new Dictionary<string, object> { { "CategoryId", value }, { "VesselId", text } });
        }

        /// <inheritdoc />
        public void NavigateReportForms(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            NavigateToView("PlannedMaintenance", "ReportFormsView", new Dictionary<string, object> { { "UserMenuItemParam", userMenuItem } });
        }

        /// <inheritdoc />
        public void NavigateReportPerformanceRangeWO(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("PlannedMaintenance", "ReportPerformanceWizardView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateReportWorkDone(object value)
        {
            NavigateToView("PlannedMaintenance", "ReportWorkDoneWizardView", value);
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
            NavigateToView("PlannedMaintenance", "RevisitHistoryNavigationView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateRoundsHistoryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, string text, string text2, string text3, string text4, string text5 = default)
        {
            NavigateToView("PlannedMaintenance", "RoundsHistoryDialogView", navigationContext, new Dictionary<string, object> { { "VesselDetail", userMenuItem }, { "WorkOrderId", text }, { "WorkOrderHistoryId", text2 }, { "ScheduleTaskId", text3 }, { "ComponentId", text4 }, { "JobId", text5 } });
        }

        /// <inheritdoc />
        public void NavigateRoundsReportWorkDoneDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, string text, string text2, string text3, string text4, string text5)
        {
            NavigateToView("PlannedMaintenance", "RoundsReportWorkDoneDialogView", navigationContext, new Dictionary<string, object> { { "VesselDetail", userMenuItem }, { "WorkOrderId", text }, { "WorkOrderHistoryId", text2 }, { "ScheduleTaskId", text3 }, { "ComponentId", text4 }, { "JobId", text5 } });
        }

        /// <inheritdoc />
        public void NavigateRoundsReportWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "RoundsReportWorkDoneView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateSearchComponent(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType purchaseOrderType, bool flag)
        {
            NavigateToView("PlannedMaintenance", "SearchComponentDialogView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "OrderType", purchaseOrderType }, { "IsFromDefect", flag } });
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
            NavigateToView("PlannedMaintenance", "SelectComponentView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "VesselName", text2 }, { "ParentId", text3 }, { "VlkIdModule", text4 }, { "IsDefectWorkOrder", flag }, { "HierarchyTemplateId", text5 } });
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
            NavigateToView("PlannedMaintenance", "SpareDetailsAddToPurchaseDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateSpares(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value = default, object value2 = default)
        {
            NavigateToView("PlannedMaintenance", "SparesView", new Dictionary<string, object> { { "UserMenuItemParam", userMenuItem }, { "SpareDetail", value }, { "VesselInventoryId", value2 } });
        }

        /// <inheritdoc />
        public void NavigateSparesCategorySystemAreaTree(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("PlannedMaintenance", "SparesSystemAreaTreeView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateStandingWODialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("PlannedMaintenance", "StandingWorkOrdersDialogView", navigationContext, new Dictionary<string, object> { { "SelectedVessel", value } });
        }

        /// <inheritdoc />
        public void NavigateStart()
        {
            NavigateToView("PlannedMaintenance", "PlannedMaintenanceStartView");
        }

        /// <inheritdoc />
        public void NavigateStockAgeingReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("PlannedMaintenance", "StockAgeingReportView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateStockLocationDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value)
        {
            NavigateToView("PlannedMaintenance", "StockDetailsView", navigationContext, new Dictionary<string, object> { { "SelectedSpareIdKey", text }, { "VesselId", value } });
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
            NavigateToView("PlannedMaintenance", "SurveyScheduleView", new Dictionary<string, object> { { "VesselId", text }, { "IsComponentCounterUpdated", flag } });
        }

        /// <inheritdoc />
        public void NavigateSystemAreaTree(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, object value, bool flag, string text3, string text4, bool flag2)
        {
            NavigateToView("PlannedMaintenance", "SystemAreaTreeView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "ParentId", text2 }, { "CategoryId", value }, { "IsJobDetailsKey", flag }, { "JobNameKey", text3 }, { "JobId", text4 }, { "IsAdd", flag2 } });
        }

        /// <inheritdoc />
        public void NavigateSystemAreaTreeDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value, object value2, bool flag = false, string text = null, string text2 = null, bool flag2 = false, string text3 = null)
        {
            NavigateToView("PlannedMaintenance", "SystemAreaTreeDialogView", navigationContext, new Dictionary<string, object> { { "SelectedVessel", userMenuItem }, { "ParentId", value }, { "CategoryId", value2 }, { "IsJobDetailsKey", flag }, { "JobNameKey", text }, { "JobId", text2 }, { "IsAdd", flag2 }, { "HierarchyTemplateId", text3 } });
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
            NavigateToView("PlannedMaintenance", "AwaitingApprovalEditProccessRequestDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAwaitingApprovalHistoryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "AwaitingHistoryViewDialog", navigationContext, parameter);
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
            NavigateToView("PlannedMaintenance", "ReviewRequestCompleteDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAwaitingApprovalReviewRequestDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "ReviewRequestDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAwaitingApprovalReviewRequestLinkJobDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "ReviewRequestLinkJobDialogView", navigationContext, parameter);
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
            NavigateToView("PlannedMaintenance", "DeleteWONavigationView", navigationContext, parameter);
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
            NavigateToView("PlannedMaintenance", "LubeOilSupplyOrderLineLinkingDialogView", navigationContext, parameter);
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
            NavigateToView("PlannedMaintenance", "MapJobsDialogView", navigationContext, items);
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
            NavigateToView("PlannedMaintenance", "MeasurementStandardPopupView", navigationContext, new Dictionary<string, object> { { "ScheduleTaskId", text }, { "VesselId", value } });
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
            NavigateToView("PlannedMaintenance", "OrderDetailsReportView", navigationContext, new Dictionary<string, object> { { "AccountingCompanyId", text }, { "OrderNumber", text2 } });
        }

        /// <inheritdoc />
        public void NavigateToPendingOfficeApprovalDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "PendingOfficeApprovalDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToPendingOrdersView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3)
        {
            NavigateToView("PlannedMaintenance", "PendingOrdersView", navigationContext, new Dictionary<string, object> { { "VesselInventoryId", text }, { "VesselId", text2 }, { "ComponentId", text3 } });
        }

        /// <inheritdoc />
        public void NavigateToPlanCOWDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "PlanCOWDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToPlannedForWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "PlannedForView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToPostponeWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "PostponeDialogView", navigationContext, parameter);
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
            NavigateToView("PlannedMaintenance", "DeleteProcessRequestNavigationView", navigationContext, parameter);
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
            NavigateToView("PlannedMaintenance", "RescheduleWorkNavigationView", navigationContext, new Dictionary<string, object> { { "WorkOrderId", workOrderId }, { "WorkOrderHistoryId", pwhId }, { "GetActiveLogs", isFromReport }, { "IsRunningHoursKey", isReadOnly } });
        }

        /// <inheritdoc />
        public void NavigateToRescheduleViaMOC(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "RescheduleViaMocView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToRetrieveComponentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value)
        {
            NavigateToView("PlannedMaintenance", "RetrieveComponentView", navigationContext, new Dictionary<string, object> { { "SelectedVessel", userMenuItem }, { "ParentId", value } });
        }

        /// <inheritdoc />
        public void NavigateToRetrieveJobView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value)
        {
            NavigateToView("PlannedMaintenance", "RetrieveJobsView", navigationContext, new Dictionary<string, object> { { "SelectedVessel", userMenuItem }, { "ParentId", value } });
        }

        /// <inheritdoc />
        public void NavigateToRetrieveSparesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value)
        {
            NavigateToView("PlannedMaintenance", "RetrieveSparesView", navigationContext, new Dictionary<string, object> { { "SelectedVessel", userMenuItem }, { "ParentId", value } });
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
            NavigateToView("PlannedMaintenance", "ShipWorkOrderReportWorkDoneDialogView", navigationContext, parameter);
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
            NavigateToView("PlannedMaintenance", "ViewMeterBrokenDataView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToViewCounterMeterCalibrationDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "ViewMeterCalibrationDataView", navigationContext, parameter);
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
            NavigateToView("PlannedMaintenance", "WorkHistoryDetailsView", navigationContext, parameter);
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
            NavigateToView("PlannedMaintenance", "UnassignedPartsDialogView", navigationContext, userMenuItem);
        }

        /// <inheritdoc />
        public void NavigateUnmapComponentFromVesselDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, bool flag)
        {
            NavigateToView("PlannedMaintenance", "ViewUnmapComponentsForJobsView", navigationContext, new Dictionary<string, object> { { "SelectedVessel", value }, { "IsUnmapDialog", flag } });
        }

        /// <inheritdoc />
        public void NavigateUnplannedWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("PlannedMaintenance", "UnplannedWorkOrderView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateUpdateCertificate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("PlannedMaintenance", "UpdateCertificateNavigationView", navigationContext, new Dictionary<string, object> { { "VesselId", text } });
        }

        /// <inheritdoc />
        public void NavigateUpdateInventoryByLocationView(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value, object value2)
        {
            NavigateToView("PlannedMaintenance", "InventoryUpdateLocationView", new Dictionary<string, object> { { "SelectedVesselKey", userMenuItem } });
        }

        /// <inheritdoc />
        public void NavigateUpdateJobDescription(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2)
        {
            NavigateToView("PlannedMaintenance", "UpdateJobDescriptionView", navigationContext, new Dictionary<string, object> { { "JobDescription", text }, { "JobKey", text2 } });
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
            NavigateToView("PlannedMaintenance", "ValidateMarketPlaceCatalogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateValidateSparesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, bool flag = default, bool flag2 = default, object value3 = default, bool flag3 = default, bool flag4 = default, bool flag5 = default)
        {
            NavigateToView("PlannedMaintenance", "ValidateSparesView", navigationContext, new Dictionary<string, object> { { "PotentialMatchRequest", value }, { "PartList", value2 }, { "IsFromSpare", flag }, { "IsConsumable", flag2 }, { "OrderLineNumbers", value3 }, { "IsOrderLineViewClosing", flag3 }, { "IsFromEditSpares", flag4 }, { "IsEditSparesPopup", flag5 } });
        }

        /// <inheritdoc />
        public void NavigateVesselGuidelines(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("PlannedMaintenance", "VesselGuidelinesDialogView", navigationContext, text);
        }

        /// <inheritdoc />
        public void NavigateVesselOrderConfirmationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, bool isClosing, string itemID)
        {
            NavigateToView("PlannedMaintenance", "OrderConfirmationView", navigationContext, new Dictionary<string, object> { { "ParentId", itemID }, { "IsFromOrderRequisitionKey", isClosing } });
        }

        /// <inheritdoc />
        public void NavigateVesselOrders(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value = default)
        {
            NavigateToView("PlannedMaintenance", "VesselOrdersView", new Dictionary<string, object> { { "UserMenuItemParam", userMenuItem }, { "VesselOrderDetail", value } });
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
            NavigateToView("PlannedMaintenance", "ViewJobsNavigationView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateViewDuplicateSparePartDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("PlannedMaintenance", "DuplicateSpareView", navigationContext, new Dictionary<string, object> { { "SelectedSpareIdKey", text } });
        }

        /// <inheritdoc />
        public void NavigateViewGuidelines(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("PlannedMaintenance", "ViewGuidelinesNavigationView", navigationContext, text);
        }

        /// <inheritdoc />
        public void NavigateViewHSEAssessment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object wpoId, string pstId, object jobName = default, object model = default)
        {
            NavigateToView("PlannedMaintenance", "HseAssessmentView", navigationContext, new PMSNavigationParameter { WorkOrderId = wpoId as string, ScheduleTaskId = pstId, ComponentId = jobName as string, VesselId = model as string });
        }

        /// <inheritdoc />
        public void NavigateViewOrderHistory(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, string text2)
        {
            NavigateToView("PlannedMaintenance", "OrderHistoryView", navigationContext, new Dictionary<string, object> { { "SelectedSpare", value }, { "VesselId", text }, { "CurrencyName", text2 } });
        }

        /// <inheritdoc />
        public void NavigateViewUniqueIdentifierDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "ViewUniqueIdentifierDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateViewVesselOrderDetails(string text, string text2, string text3, object value, string text4, string text5)
        {
            NavigateToView("PlannedMaintenance", "VesselViewOrderDetailsView", new Dictionary<string, object> { { "VesselId", text }, { "OrderNumber", text2 }, { "AccountingCompanyId", text3 }, { "ComponentId", text4 }, { "CategoryId", text5 } });
        }

        /// <inheritdoc />
        public void NavigateViewVesselOrderMemo(string text, string text2, string text3, object value, string text4, string text5)
        {
            NavigateToView("PlannedMaintenance", "VesselViewOrderDetailsView", new Dictionary<string, object> { { "VesselId", text }, { "OrderNumber", text2 }, { "AccountingCompanyId", text3 }, { "ComponentId", text4 }, { "CategoryId", text5 }, { "OpenMemoTab", true } });
        }

        /// <inheritdoc />
        public void NavigateWorkBasket(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value = default, string text = default, bool flag = default, bool flag2 = default)
        {
            NavigateToView("PlannedMaintenance", "WorkBasketView", new Dictionary<string, object> { { "UserMenuItemParam", userMenuItem }, { "WorkOrderRequest", value }, { "WorkOrderId", text }, { "IsFromVesselDashboard", flag }, { "LocateComponent", flag2 } });
        }

        /// <inheritdoc />
        public void NavigateWorkHistory(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object value = default)
        {
            NavigateToView("PlannedMaintenance", "WorkHistoryView", new Dictionary<string, object> { { "UserMenuItemParam", userMenuItem }, { "VesselId", userMenuItem?.Identifier }, { "Parameters", value } });
        }

        /// <inheritdoc />
        public void NavigateWorkHistoryDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, string text2, string text3, string text4, string text5 = default, bool flag = default, string text6 = default, bool flag2 = default, bool flag3 = default)
        {
            NavigateToView("PlannedMaintenance", "WorkHistoryDetailsView", navigationContext, new PMSNavigationParameter { SelectedVessel = value as EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem, WorkOrderId = text, WorkOrderHistoryId = text2, ScheduleTaskId = text3, ComponentId = text4, JobId = text5, ParentId = text6, IsRejectRWDView = flag, IsRWDRejected = flag2, IsFromBreakInPassage = flag3 });
        }

        /// <inheritdoc />
        public void NavigateWorkOrder(EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "WorkOrderView", parameter);
        }

        /// <inheritdoc />
        public void NavigateWorkOrderJobDescription(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2)
        {
            NavigateToView("PlannedMaintenance", "WorkBasketJobDetailsView", navigationContext, new Dictionary<string, object> { { "WorkOrderRequest", value }, { "JobId", value2 } });
        }

        /// <inheritdoc />
        public void NavigateWorkOrderPlannerView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("PlannedMaintenance", "WorkOrderPlanningNavigationView", navigationContext, new Dictionary<string, object> { { "VesselId", value } });
        }

        /// <inheritdoc />
        public void NavigateWorkOrderRequiredSpares(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            NavigateToView("PlannedMaintenance", "RequiredSparesDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void ReportWorkDoneNavigateAddAttachments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, System.Collections.Generic.IEnumerable<string> items)
        {
            NavigateToView("PlannedMaintenance", "DocumentsAddView", navigationContext, new Dictionary<string, object> { { "FilesToUpload", items == null ? null : new List<string>(items) }, { "VesselId", text }, { "WorkOrderId", text2 } });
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
            NavigateToView("PlannedMaintenance", "UpdateComponentRequestView", navigationContext, parameter);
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
