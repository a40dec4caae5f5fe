/*
 * Opens views of the planned maintenance area by calling the inherited NavigateToView, always with
 * the module name "PlannedMaintenance" and a fixed view name per method. Some callers hand over a
 * ready parameter: a typed navigation parameter, a dictionary, a string or any object. That value
 * is passed on without being copied or checked. Other callers pass loose arguments, which are
 * packed into a new string-keyed dictionary, or in two methods into a PMSNavigationParameter built
 * in place. Methods that take an INavigationContext forward it to the overload that accepts one,
 * and the rest use an overload without it. The class adds no fields of its own, so its methods
 * need no particular order of calls.
 */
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
            // The typed lube oil parameter goes to the context-taking overload as received. This
            // method adds no keys and makes no checks, so a null parameter is forwarded as null.
            NavigateToView("PlannedMaintenance", "ConsumptionApprovalConfirmationDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void LubeOilMappedConsumablesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Follows the same pass-through pattern as the confirmation dialog above, but takes
            // the general PMS parameter type. The dialog is opened against the navigation context
            // the caller supplies.
            NavigateToView("PlannedMaintenance", "LubeOilMappedConsumablesDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NaviagteFileAttachments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.IEnumerable<string> filesToUpload, string parentId, int? maxFileUploadCount, int fileUploadedCount)
        {
            // Builds four entries. The file sequence is copied into a new List once, here, so a
            // lazy query is enumerated at navigation time, and later changes to the caller's
            // collection do not reach this list; a null sequence stays null. A null maximum is
            // stored as a null value, and a maximum of 3 is boxed as an int. Example: two file
            // names, parent "p1", maximum null and uploaded count 1 give FilesToUpload with 2
            // items, ParentId "p1", MaxFileUploadCountKey null and FileUploadedCountKey 1.
            NavigateToView("PlannedMaintenance", "JobFileAttachmentNavigationView", navigationContext, new Dictionary<string, object> { { "FilesToUpload", filesToUpload == null ? null : new List<string>(filesToUpload) }, { "ParentId", parentId }, { "MaxFileUploadCountKey", maxFileUploadCount }, { "FileUploadedCountKey", fileUploadedCount } });
        }

        /// <inheritdoc />
        public void NaviagtePlannedMaintenanceAttachments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.IEnumerable<string> filesToUpload, string parentId, int maxFileUploadCount, int fileUploadedCount, EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory documentCategory)
        {
            // Packs the files the same way as the job file attachment method, with the same copy
            // and the same null handling, and adds a fifth entry: the DocumentCategory enum value,
            // boxed as its enum type. Here the maximum count is a plain int, so
            // MaxFileUploadCountKey always holds a number and is never null; a caller passing 0
            // stores 0.
            NavigateToView("PlannedMaintenance", "AttachmentsNavigationView", navigationContext, new Dictionary<string, object> { { "FilesToUpload", filesToUpload == null ? null : new List<string>(filesToUpload) }, { "ParentId", parentId }, { "MaxFileUploadCountKey", maxFileUploadCount }, { "FileUploadedCountKey", fileUploadedCount }, { "DocumentCategory", documentCategory } });
        }

        /// <inheritdoc />
        public void NaviagteSupportingDocumentsAddEditView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.List<string> filesToUpload, string parentId, object documentId, string accountingCompanyId, string orderNumber, EvraTo.Framework.Common.Model.Purchasing.TechnicalDocumentEntityDetail technicalDocumentEntityDetail, object subModule, string dctId, object searchTag, string vesselId)
        {
            // Unlike the two attachment methods above, this one stores the caller's own List
            // instance, not a copy. Edits the caller makes to that list afterwards are therefore
            // seen through the FilesToUpload entry. The technical document detail goes under
            // SelectedDocument. Keys are plain strings that the compiler cannot check against
            // whoever reads them, so a misspelt key simply becomes a different entry.
            NavigateToView("PlannedMaintenance", "SupportingDocumentsAddEditView", navigationContext, new Dictionary<string, object> { { "FilesToUpload", filesToUpload }, { "ParentId", parentId }, { "DocumentId", documentId }, { "SelectedDocument", technicalDocumentEntityDetail }, { "SubModule", subModule }, { "DctId", dctId }, { "SearchTag", searchTag }, { "VesselId", vesselId } });
        }

        /// <inheritdoc />
        public void NavigateAddComponentCreateRequisitionService(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselId, string vesselInventoryId, object vesselName, bool isNewService, string vlkIdModule)
        {
            // vesselId and vesselName are typed object, so whatever value the caller holds is
            // stored without conversion. isNewService is boxed as a bool even when it is false, so
            // the IsNewService key is present on every call.
            NavigateToView("PlannedMaintenance", "AddComponentView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "VesselInventoryId", vesselInventoryId }, { "VesselName", vesselName }, { "IsNewService", isNewService }, { "VlkIdModule", vlkIdModule } });
        }

        /// <inheritdoc />
        public void NavigateAddComponentRotation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object parentId)
        {
            // Builds a two-entry dictionary. A null parentId still creates the ParentId key with a
            // null value, so a lookup by that key succeeds and returns null rather than failing.
            NavigateToView("PlannedMaintenance", "AddComponentRotationView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "ParentId", parentId } });
        }

        /// <inheritdoc />
        public void NavigateAddComponentToLandingBasketDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter unchanged to the dialog for adding a component to the
            // landing basket, against the caller's context.
            NavigateToView("PlannedMaintenance", "AddComponentToLandingBasketDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddEditJob(string vesselName, string vesselId, string jobId, string systemArea, object parentId, bool copyJob, bool isInViewMode, EvraTo.Framework.Common.Services.INavigationContext navigationContext, bool retrieveJob = default, bool pendingDialog = default, bool approveRequest = default, bool approveTechRequest = default)
        {
            // Packs eleven entries. The four trailing flags default to false, so callers that omit
            // them still send RetrieveJob, PendingDialogParameter, ApproveRequestParameter and
            // ApproveTechRequestParameter as false rather than leaving the keys out. The
            // navigation context comes eighth in this signature rather than first, so positional
            // callers must follow that order. A collection initializer calls Add for each pair, so
            // adding a second entry with an existing key would throw ArgumentException when this
            // line runs.
            NavigateToView("PlannedMaintenance", "AddEditJobNavigationView", navigationContext, new Dictionary<string, object> { { "VesselName", vesselName }, { "VesselId", vesselId }, { "JobId", jobId }, { "SystemAreaKey", systemArea }, { "ParentId", parentId }, { "CopyJobKey", copyJob }, { "IsInViewMode", isInViewMode }, { "RetrieveJob", retrieveJob }, { "PendingDialogParameter", pendingDialog }, { "ApproveRequestParameter", approveRequest }, { "ApproveTechRequestParameter", approveTechRequest } });
        }

        /// <inheritdoc />
        public void NavigateAddEditUniqueIdentifierView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Opens the add-edit dialog for unique identifiers with the PMS parameter as given.
            // The add-only and view-only identifier dialogs further down open views with other
            // names.
            NavigateToView("PlannedMaintenance", "AddEditUniqueIdentifierDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddFromCatalogueView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // The parameter is typed object, so a dictionary, a model or any other value is
            // accepted and passed on unchanged to the catalogue view.
            NavigateToView("PlannedMaintenance", "AddFromCatalogueView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddGoodsReceipt(object parameter)
        {
            // Takes no navigation context, so the call uses the overload that has only module,
            // view and parameter. The goods receipt wizard view receives the caller's object
            // exactly as given.
            NavigateToView("PlannedMaintenance", "AddGoodsReceiptWizardView", parameter);
        }

        /// <inheritdoc />
        public void NavigateAddInventoryLocation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object parentId = null)
        {
            // parentId is optional and defaults to null. Omitting it still writes the ParentId
            // key, with a null value, next to VesselId.
            NavigateToView("PlannedMaintenance", "AddInventoryLocationView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "ParentId", parentId } });
        }

        /// <inheritdoc />
        public void NavigateAddInventoryStockSearchView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string addPartToLocationId, object parentId, object selectedSpare)
        {
            // Writes four entries. addPartToLocationId is a string, while parentId and
            // selectedSpare are objects stored without conversion or checks.
            NavigateToView("PlannedMaintenance", "AddInventoryStockSearchView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "AddPartToLocationId", addPartToLocationId }, { "ParentId", parentId }, { "SelectedSpare", selectedSpare } });
        }

        /// <inheritdoc />
        public void NavigateAddMultipleLocations(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object parentId)
        {
            // Uses the same two keys, VesselId and ParentId, as the single-location add method,
            // but targets the view for adding several locations at once.
            NavigateToView("PlannedMaintenance", "AddMultipleLocationsView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "ParentId", parentId } });
        }

        /// <inheritdoc />
        public void NavigateAddNewPart(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Passes an untyped parameter unchanged to the view for adding a new part, against the
            // caller's context.
            NavigateToView("PlannedMaintenance", "AddNewPartView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddNewService(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // The untyped parameter goes on to the vessel service navigation view with nothing
            // checked or wrapped. A null value is forwarded as null.
            NavigateToView("PlannedMaintenance", "AddVesselServiceNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddOrEditComponent(object parentNavigationId, string categoryId, string componentId, object parentComponentId, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem selectedVessel, object copyComponent = default, bool isDetailBackNavigation = default, bool isFromAddOrEdit = default, bool isViewMode = default, object sfiCode = default, bool isSchedulerMode = default, bool isFromMapping = default)
        {
            // Takes no navigation context, so the component add-edit view opens through the
            // overload without one. Nine entries are written, some under names that differ from
            // their arguments: isFromAddOrEdit is stored as RetrieveComponent, isViewMode as
            // IsInViewMode and sfiCode as SFICodeKey. copyComponent defaults to null and the flags
            // default to false, so those keys are present even when the caller omits the
            // arguments.
            NavigateToView("PlannedMaintenance", "ComponentAddEditView", new Dictionary<string, object> { { "ParentNavigationIdKey", parentNavigationId }, { "CategoryId", categoryId }, { "ComponentId", componentId }, { "ParentComponentIdKey", parentComponentId }, { "UserMenuItemParam", selectedVessel }, { "CopyComponent", copyComponent }, { "RetrieveComponent", isFromAddOrEdit }, { "IsInViewMode", isViewMode }, { "SFICodeKey", sfiCode } });
        }

        /// <inheritdoc />
        public void NavigateAddOrEditSpares(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, string selectedSpareId, string componentId = default, object isScreenHavingMaintenanceGridView = default, bool isReadOnly = default)
        {
            // The vessel item and the spare id use the Key-suffixed names SelectedVesselKey and
            // SelectedSpareIdKey. componentId defaults to null, and isReadOnly is stored as
            // IsInViewMode with a default of false.
            NavigateToView("PlannedMaintenance", "SparesAddEditView", navigationContext, new Dictionary<string, object> { { "SelectedVesselKey", userMenuItem }, { "SelectedSpareIdKey", selectedSpareId }, { "ComponentId", componentId }, { "IsInViewMode", isReadOnly } });
        }

        /// <inheritdoc />
        public void NavigateAddPartToLocation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parentId, string vesselId, object selectedSpare)
        {
            // Writes three entries. parentId comes first in this signature, while the add-location
            // methods take vesselId first. A string parentId also fits the object parameter, so a
            // swapped pair of strings still compiles and must be watched for at call sites.
            NavigateToView("PlannedMaintenance", "AddPartToLocationView", navigationContext, new Dictionary<string, object> { { "ParentId", parentId }, { "VesselId", vesselId }, { "SelectedSpare", selectedSpare } });
        }

        /// <inheritdoc />
        public void NavigateAddToPurchaseBasket(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object sparesList)
        {
            // The spares list is passed as the whole parameter, not placed under a key, so the
            // purchase basket dialog receives the list object itself.
            NavigateToView("PlannedMaintenance", "AddToPurchaseBasketDialogView", navigationContext, sparesList);
        }

        /// <inheritdoc />
        public void NavigateAddUniqueIdentifierDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Opens the add-only unique identifier dialog with the PMS parameter unchanged,
            // against the caller's context.
            NavigateToView("PlannedMaintenance", "AddUniqueIdentifierDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddVesselEPermitDetail(EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Has no navigation context argument, so it uses the context-free overload. The
            // e-permit dialog method just below targets a different view and passes a context.
            NavigateToView("PlannedMaintenance", "AddVesselEPermitDetailView", parameter);
        }

        /// <inheritdoc />
        public void NavigateAddVesselEPermitDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // The e-permit dialog opens against the caller's context, with the PMS parameter
            // handed on as received.
            NavigateToView("PlannedMaintenance", "AddVesselEPermitView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAdjustStock(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter unchanged to the stock adjustment view. This method does not
            // check it for null.
            NavigateToView("PlannedMaintenance", "AdjustStockView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateApproveRescheduleWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Passes the untyped parameter unchanged to the view for approving a rescheduled work
            // order.
            NavigateToView("PlannedMaintenance", "ApproveRescheduleWorkOrderView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAwaitingApprovalPopup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // The awaiting approval popup maps to a navigation view whose name carries the WO
            // prefix. The PMS parameter is not altered on the way.
            NavigateToView("PlannedMaintenance", "WOAwaitingApprovalNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateBulkImport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The caller builds the dictionary for the bulk import view. This method neither
            // copies it nor adds keys to it before handing it on.
            NavigateToView("PlannedMaintenance", "BulkImportView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateBulkImportSummaryView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter to the summary view shown after a bulk import.
            NavigateToView("PlannedMaintenance", "BulkImportSummaryView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateBulkSpareImportBeyondMaxLengthView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.BulkImportSparesNavigationParameters parameter)
        {
            // The only method here that takes the bulk spare import parameter type. It is
            // forwarded as received to the view that lists entries beyond the maximum length.
            NavigateToView("PlannedMaintenance", "BulkSpareImportBeyondMaxLengthView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCatalogueMappedComponentDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedCatalogue)
        {
            // The selected catalogue object becomes the whole navigation parameter, with no
            // wrapping dictionary.
            NavigateToView("PlannedMaintenance", "CatalogueMappedComponentDetailsView", navigationContext, selectedCatalogue);
        }

        /// <inheritdoc />
        public void NavigateCertificatesHistoryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, string workOrderId, string workOrderHistoryId, string scheduleTaskId, string componentId, string jobId)
        {
            // Writes four entries. The vessel item travels under VesselDetail, the same key the
            // rounds history and rounds report dialogs use.
            NavigateToView("PlannedMaintenance", "CertificatesHistoryDialogView", navigationContext, new Dictionary<string, object> { { "VesselDetail", userMenuItem }, { "WorkOrderId", workOrderId }, { "WorkOrderHistoryId", workOrderHistoryId }, { "ComponentId", componentId } });
        }

        /// <inheritdoc />
        public void NavigateCertificatesReportWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parentId, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, string workOrderId, string componentId, string workOrderHistoryId = default)
        {
            // workOrderHistoryId is optional; when omitted it defaults to null and the
            // WorkOrderHistoryId key holds null. The vessel goes under SelectedVessel here, not
            // under VesselDetail as in the certificates history dialog.
            NavigateToView("PlannedMaintenance", "CertificatesReportWorkDoneView", navigationContext, new Dictionary<string, object> { { "ParentId", parentId }, { "SelectedVessel", userMenuItem }, { "WorkOrderId", workOrderId }, { "ComponentId", componentId }, { "WorkOrderHistoryId", workOrderHistoryId } });
        }

        /// <inheritdoc />
        public void NavigateChangeResponsibility(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parentId, string workOrderId, string workOrderStatusId)
        {
            // Builds three entries: ParentId, WorkOrderId and WorkOrderStatusId. All values go in
            // as given, with no checks on empty or null strings.
            NavigateToView("PlannedMaintenance", "ChangeResponsibilityView", navigationContext, new Dictionary<string, object> { { "ParentId", parentId }, { "WorkOrderId", workOrderId }, { "WorkOrderStatusId", workOrderStatusId } });
        }

        /// <inheritdoc />
        public void NavigateCloneResource(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parentId, object componentList, object componentDetail)
        {
            // The component list and detail objects use the key names ComponentListKey and
            // ComponentDetailKey, next to ParentId.
            NavigateToView("PlannedMaintenance", "CloneResourceView", navigationContext, new Dictionary<string, object> { { "ParentId", parentId }, { "ComponentListKey", componentList }, { "ComponentDetailKey", componentDetail } });
        }

        /// <inheritdoc />
        public void NavigateCloseOrderWizardViewDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Passes the untyped parameter to the close order wizard view, against the caller's
            // context.
            NavigateToView("PlannedMaintenance", "CloseOrderWizardView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCloseWorkOrderDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter unchanged to the dialog for closing a work order.
            NavigateToView("PlannedMaintenance", "CloseWorkOrderDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateComponent(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            // Makes a context-free call with one entry, UserMenuItemParam. Unlike the counter,
            // rotation, jobs and work history listings, this listing derives no separate VesselId
            // entry.
            NavigateToView("PlannedMaintenance", "ComponentView", new Dictionary<string, object> { { "UserMenuItemParam", userMenuItem } });
        }

        /// <inheritdoc />
        public void NavigateComponentCounter(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            // VesselId is read through ?. so a null menu item gives null for both entries instead
            // of a NullReferenceException. Example: an item whose Identifier is "V1" yields
            // UserMenuItemParam set to the item and VesselId set to "V1".
            NavigateToView("PlannedMaintenance", "ComponentCounterView", new Dictionary<string, object> { { "UserMenuItemParam", userMenuItem }, { "VesselId", userMenuItem?.Identifier } });
        }

        /// <inheritdoc />
        public void NavigateComponentCounterEditRunningHourDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object componentId, object componentRunTimeId, object parentId, bool isViewMode = default)
        {
            // isViewMode defaults to false and is stored under IsViewMode. The add-edit methods
            // above use IsInViewMode instead. Dictionary keys compare case-sensitively and in
            // full, so the two names are separate entries.
            NavigateToView("PlannedMaintenance", "ComponentCounterEditView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "ComponentId", componentId }, { "ComponentRunTimeId", componentRunTimeId }, { "ParentId", parentId }, { "IsViewMode", isViewMode } });
        }

        /// <inheritdoc />
        public void NavigateComponentCounterUpdateReadings(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string intervalTypeId, object parentId)
        {
            // Writes three entries for the reading update view. intervalTypeId is a string passed
            // as is, without checks.
            NavigateToView("PlannedMaintenance", "ComponentCounterUpdateReadingsView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "IntervalTypeId", intervalTypeId }, { "ParentId", parentId } });
        }

        /// <inheritdoc />
        public void NavigateComponentGroup(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            // The menu item itself is the parameter, not wrapped in a dictionary. The component
            // and rotation listings store it under UserMenuItemParam instead.
            NavigateToView("PlannedMaintenance", "ComponentGroupingView", userMenuItem);
        }

        /// <inheritdoc />
        public void NavigateComponentRotation(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            // Writes the same two entries as the counter listing and reads Identifier the same
            // null-safe way, so a null item sends null for both.
            NavigateToView("PlannedMaintenance", "ComponentRotationListingView", new Dictionary<string, object> { { "UserMenuItemParam", userMenuItem }, { "VesselId", userMenuItem?.Identifier } });
        }

        /// <inheritdoc />
        public void NavigateConditionalTriggerDailogue(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object baseID, object componentId, object pstId)
        {
            // The arguments are stored under other names: baseID as ParentId and pstId as JobId,
            // with componentId kept as ComponentId.
            NavigateToView("PlannedMaintenance", "ConditionalTriggerPopupView", navigationContext, new Dictionary<string, object> { { "ParentId", baseID }, { "ComponentId", componentId }, { "JobId", pstId } });
        }

        /// <inheritdoc />
        public void NavigateConfirmOrderDeliveryLocationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.ConfirmRequisitionLocationParameter parameter)
        {
            // The typed requisition location parameter goes on unchanged to the delivery location
            // confirmation view.
            NavigateToView("PlannedMaintenance", "ConfirmOrderDeliveryLocationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateControlOfWorkDashboardOverview()
        {
            // Passes neither a context nor a parameter, so the overload with only module and view
            // names is used. It opens the work planning dashboard view.
            NavigateToView("PlannedMaintenance", "WorkPlanningDashboardView");
        }

        /// <inheritdoc />
        public void NavigateCopyDescriptionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object parentId, object jobTypeId, object jobIdList = default, bool isMapJob = default)
        {
            // jobIdList defaults to null and isMapJob to false. Both keys are written with their
            // Key suffix on every call, whether or not the caller passes them.
            NavigateToView("PlannedMaintenance", "CopyDescriptionDialogView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "ParentId", parentId }, { "JobTypeId", jobTypeId }, { "JobIdListKey", jobIdList }, { "IsMapJobKey", isMapJob } });
        }

        /// <inheritdoc />
        public void NavigateCopySparesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter unchanged to the dialog for copying spares.
            NavigateToView("PlannedMaintenance", "CopySparesDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCreateRequisition(object parameter)
        {
            // Context-free, like the goods receipt and report work done wizards. The untyped
            // parameter is forwarded to the requisition wizard view.
            NavigateToView("PlannedMaintenance", "CreateRequisitionWizardView", parameter);
        }

        /// <inheritdoc />
        public void NavigateEPermitLinkedDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter unchanged to the dialog that shows details linked to an
            // e-permit.
            NavigateToView("PlannedMaintenance", "EPermitLinkedDetailsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateEditCBMStandards(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string parentId, object conditionStandardsList)
        {
            // parentId is a string here, while many sibling methods take it as object.
            // ConditionStandardsList holds the caller's object as given.
            NavigateToView("PlannedMaintenance", "EditCbmStandardsView", navigationContext, new Dictionary<string, object> { { "ParentId", parentId }, { "ConditionStandardsList", conditionStandardsList } });
        }

        /// <inheritdoc />
        public void NavigateEditInventoryLocation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string locationId, object parentId)
        {
            // Writes two entries, LocationId and ParentId, for the location edit view.
            NavigateToView("PlannedMaintenance", "EditInventoryLocationView", navigationContext, new Dictionary<string, object> { { "LocationId", locationId }, { "ParentId", parentId } });
        }

        /// <inheritdoc />
        public void NavigateEditJobDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Passes the untyped parameter unchanged to the edit job dialog.
            NavigateToView("PlannedMaintenance", "EditJobDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateFindSpare(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId)
        {
            // Builds a one-entry dictionary with VesselId. A null id still creates the key with a
            // null value.
            NavigateToView("PlannedMaintenance", "FindSparesView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId } });
        }

        /// <inheritdoc />
        public void NavigateFreightMemo(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string accountingCompanyId, string freightOrderNumber, string vesselId)
        {
            // Opens the same freight detail view as the freight order method below, with a fourth
            // entry, OpenMemoTab, set to true. The order method leaves this key out, so the two
            // calls differ only by its presence.
            NavigateToView("PlannedMaintenance", "FreightDetailView", navigationContext, new Dictionary<string, object> { { "AccountingCompanyId", accountingCompanyId }, { "FreightOrderNumber", freightOrderNumber }, { "VesselId", vesselId }, { "OpenMemoTab", true } });
        }

        /// <inheritdoc />
        public void NavigateFreightOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string accountingCompanyId, string freightOrderNumber, string vesselId)
        {
            // Writes three entries and no OpenMemoTab. The memo method above is the variant that
            // adds it.
            NavigateToView("PlannedMaintenance", "FreightDetailView", navigationContext, new Dictionary<string, object> { { "AccountingCompanyId", accountingCompanyId }, { "FreightOrderNumber", freightOrderNumber }, { "VesselId", vesselId } });
        }

        /// <inheritdoc />
        public void NavigateGlobalPartsSearchDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter unchanged to the global parts search dialog.
            NavigateToView("PlannedMaintenance", "GlobalPartsSearchDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateHazardousGoodsReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            // The vessel item is wrapped under SelectedVesselKey, the same key that the
            // inventory-by-location report uses.
            NavigateToView("PlannedMaintenance", "HazardousGoodsReportView", navigationContext, new Dictionary<string, object> { { "SelectedVesselKey", userMenuItem } });
        }

        /// <inheritdoc />
        public void NavigateHseAssessment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // HseAssessmentView is also the target of NavigateToViewHSEAssessment and
            // NavigateViewHSEAssessment below. Each builds or passes the parameter in its own way;
            // this one passes the PMS parameter as received.
            NavigateToView("PlannedMaintenance", "HseAssessmentView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateImageEditorView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object imageSource, string parentId, string title, bool isViewMode)
        {
            // Writes four entries. imageSource is stored under ImageSourceKey without conversion,
            // and isViewMode is always written, whether true or false.
            NavigateToView("PlannedMaintenance", "ImageEditorView", navigationContext, new Dictionary<string, object> { { "ImageSourceKey", imageSource }, { "ParentId", parentId }, { "Title", title }, { "IsViewMode", isViewMode } });
        }

        /// <inheritdoc />
        public void NavigateImageViewer(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object imgAttachments, bool showThumbnails, string workOrderHistoryId = null)
        {
            // workOrderHistoryId defaults to null and its key is written regardless.
            // showThumbnails is boxed as a bool.
            NavigateToView("PlannedMaintenance", "ImageViewerView", navigationContext, new Dictionary<string, object> { { "ImgAttachments", imgAttachments }, { "ShowThumbnails", showThumbnails }, { "WorkOrderHistoryId", workOrderHistoryId } });
        }

        /// <inheritdoc />
        public void NavigateImageViewerNavigation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object imgAttachments, int selectedIndex)
        {
            // selectedIndex is an int boxed into the dictionary. This method does not compare it
            // with the size of imgAttachments, so for three images an index of 5 goes on
            // unchanged.
            NavigateToView("PlannedMaintenance", "ImageViewerNavigationView", navigationContext, new Dictionary<string, object> { { "ImgAttachments", imgAttachments }, { "SelectedIndex", selectedIndex } });
        }

        /// <inheritdoc />
        public void NavigateInsufficientSparesWorkOrderView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter unchanged to the view for work orders with insufficient
            // spares.
            NavigateToView("PlannedMaintenance", "InsufficientSpareWorkOrderView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateInventoryByComponentReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // The by-component inventory report receives a PMS parameter, while the by-location
            // report below wraps a menu item instead.
            NavigateToView("PlannedMaintenance", "SparePartsInventoryByComponentReportView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateInventoryByLocationReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            // Writes a single entry, SelectedVesselKey, as the hazardous goods report above does.
            NavigateToView("PlannedMaintenance", "SparePartsInventoryByLocationReportView", navigationContext, new Dictionary<string, object> { { "SelectedVesselKey", userMenuItem } });
        }

        /// <inheritdoc />
        public void NavigateInventoryUpdateByComponent(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object componentId, object systemArea, object parentId, bool fromSelectComponent, object parentComponentId)
        {
            // Takes no navigation context, so the six values go through the context-free overload.
            // fromSelectComponent is boxed as a bool, and the other object arguments are stored as
            // given.
            NavigateToView("PlannedMaintenance", "InventoryUpdateByComponentView", new Dictionary<string, object> { { "SelectedVesselKey", userMenuItem }, { "ComponentId", componentId }, { "SystemAreaKey", systemArea }, { "ParentId", parentId }, { "FromSelectComponent", fromSelectComponent }, { "ParentComponentIdKey", parentComponentId } });
        }

        /// <inheritdoc />
        public void NavigateInventoryUpdateSelectComponent(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object parentId, string vlkIdModule)
        {
            // Writes three entries including VlkIdModule, a key that the component selection and
            // add component methods also write.
            NavigateToView("PlannedMaintenance", "InventoryUpdateSelectComponentView", navigationContext, new Dictionary<string, object> { { "SelectedVesselKey", userMenuItem }, { "ParentId", parentId }, { "VlkIdModule", vlkIdModule } });
        }

        /// <inheritdoc />
        public void NavigateInventoryValueReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The caller-built dictionary goes on unchanged to the inventory value report dialog.
            NavigateToView("PlannedMaintenance", "InventoryValueReportDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateJobs(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            // Follows the counter listing's pattern: the menu item plus its Identifier, read
            // null-safely, so a null item gives two null entries.
            NavigateToView("PlannedMaintenance", "JobsView", new Dictionary<string, object> { { "UserMenuItemParam", userMenuItem }, { "VesselId", userMenuItem?.Identifier } });
        }

        /// <inheritdoc />
        public void NavigateLinkJobs(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the caller's dictionary to the link jobs dialog without copying it here.
            NavigateToView("PlannedMaintenance", "LinkJobsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateLinkSpare(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string componentId, string parentId, System.Collections.Generic.List<string> partList, bool isStore = default, bool isMapSpare = default)
        {
            // partList is the caller's List, stored by reference, not copied. isStore and
            // isMapSpare default to false and go under IsStoreKey and IsMapSpareKey.
            NavigateToView("PlannedMaintenance", "LinkSpareView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "ComponentId", componentId }, { "ParentId", parentId }, { "PartListKey", partList }, { "IsStoreKey", isStore }, { "IsMapSpareKey", isMapSpare } });
        }

        /// <inheritdoc />
        public void NavigateManageBarcodeDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Hands the caller's dictionary to the barcode management dialog, unchanged.
            NavigateToView("PlannedMaintenance", "ManageBarcodeDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateManifestReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselIdentifier)
        {
            // The vessel identifier string itself is the parameter, not a dictionary entry. A null
            // identifier is forwarded as null.
            NavigateToView("PlannedMaintenance", "ManifestReportView", navigationContext, vesselIdentifier);
        }

        /// <inheritdoc />
        public void NavigateMapComponent(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter to the map component view. The dialog variant below takes a
            // dictionary instead.
            NavigateToView("PlannedMaintenance", "MapComponentView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateMapComponentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the caller's dictionary to the map component dialog view.
            NavigateToView("PlannedMaintenance", "MapComponentDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateMapFormMasterSystemTree(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object parentId, object categoryId, object topSystemAreaId)
        {
            // The caller's navigation context is used twice: as the context of the call and as the
            // ParentNavigationContext entry. The parameter set therefore holds a reference to the
            // same context object.
            NavigateToView("PlannedMaintenance", "ReportFormsMasterSystemTreeView", navigationContext, new Dictionary<string, object> { { "SelectedVessel", userMenuItem }, { "ParentId", parentId }, { "CategoryId", categoryId }, { "TopSystemAreaId", topSystemAreaId }, { "ParentNavigationContext", navigationContext } });
        }

        /// <inheritdoc />
        public void NavigateMapInventoryLocation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string vesselName, object parentId, object locationIds)
        {
            // Writes four entries. locationIds is stored as the caller's object, without being
            // copied or enumerated.
            NavigateToView("PlannedMaintenance", "MapInventoryLocationView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "VesselName", vesselName }, { "ParentId", parentId }, { "LocationIds", locationIds } });
        }

        /// <inheritdoc />
        public void NavigateMapJsaDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the caller's dictionary unchanged to the MapJsa dialog view.
            NavigateToView("PlannedMaintenance", "MapJsaDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateMapLocation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselId)
        {
            // The vessel id object is the whole parameter of the manage location view, with no
            // wrapping dictionary.
            NavigateToView("PlannedMaintenance", "ManageLocationView", navigationContext, vesselId);
        }

        /// <inheritdoc />
        public void NavigateMapSparesDailogue(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Passes the untyped parameter unchanged to the spares mapping dialog view.
            NavigateToView("PlannedMaintenance", "MapSparesDailogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateMoveSparesPartialQuantityDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the caller's dictionary to the dialog for moving part of a spare quantity.
            NavigateToView("PlannedMaintenance", "MoveSparesPartialQuantityDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateMoveSparesView(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            // Makes a context-free call in which the menu item itself is the parameter of the move
            // spares navigation view.
            NavigateToView("PlannedMaintenance", "MoveSparesNavigationView", userMenuItem);
        }

        /// <inheritdoc />
        public void NavigateNoCatalogOrderLineReasonView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Passes the untyped parameter to the view asking for a reason on order lines without
            // a catalogue entry.
            NavigateToView("PlannedMaintenance", "NoCatalogOrderLineReasonView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateOrderLinesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter unchanged to the order lines dialog.
            NavigateToView("PlannedMaintenance", "OrderLinesDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateOrdersForVesselView()
        {
            // Passes only module and view names, so the vessel orders view opens with no
            // parameter. NavigateVesselOrders further down opens the same view with a dictionary.
            NavigateToView("PlannedMaintenance", "VesselOrdersView");
        }

        /// <inheritdoc />
        public void NavigateParameterPerformanceDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter unchanged to the parameter performance dialog.
            NavigateToView("PlannedMaintenance", "ParameterPerformanceDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigatePendingComponentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parentId)
        {
            // SelectedVessel is written explicitly as null, so the key exists with a null value.
            // ContainsKey on it returns true, which is not the same as leaving the key out.
            NavigateToView("PlannedMaintenance", "PendingComponentDialogView", navigationContext, new Dictionary<string, object> { { "SelectedVessel", null }, { "ParentId", parentId } });
        }

        /// <inheritdoc />
        public void NavigatePendingFreightOrders(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselIdentifier)
        {
            // The vessel identifier string is the whole parameter of the pending freight orders
            // view.
            NavigateToView("PlannedMaintenance", "PendingFreightOrdersView", navigationContext, vesselIdentifier);
        }

        /// <inheritdoc />
        public void NavigatePendingJobDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parentId, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem = default)
        {
            // userMenuItem defaults to null. When it is omitted, the dictionary has the same shape
            // as in the pending component dialog: SelectedVessel null plus ParentId.
            NavigateToView("PlannedMaintenance", "PendingJobDialogView", navigationContext, new Dictionary<string, object> { { "SelectedVessel", userMenuItem }, { "ParentId", parentId } });
        }

        /// <inheritdoc />
        public void NavigatePendingRequestPopup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter unchanged to the pending requests popup view, whose name
            // carries the WO prefix.
            NavigateToView("PlannedMaintenance", "WOPendingRequestsNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigatePmsOverviewReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter unchanged to the overview summary report view.
            NavigateToView("PlannedMaintenance", "PmsOverviewSummaryReportView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigatePostponeBulkWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter to the view for postponing work orders in bulk.
            NavigateToView("PlannedMaintenance", "PostponeBulkWorkOrderView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateProcessRequest(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the caller's dictionary to the process request dialog without adding keys.
            NavigateToView("PlannedMaintenance", "ProcessRequestDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigatePurchaseBasket(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object purchaseBasket = default)
        {
            // purchaseBasket defaults to null and is stored under PurchaseBasketParameter.
            // vesselId goes in as given.
            NavigateToView("PlannedMaintenance", "PurchaseBasketNavigationView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "PurchaseBasketParameter", purchaseBasket } });
        }

        /// <inheritdoc />
        public void NavigateQrCodeView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parentId, object qrCodeType, string vesselId)
        {
            // Writes three entries. qrCodeType is an object stored as given, next to ParentId and
            // VesselId.
            NavigateToView("PlannedMaintenance", "GenerateQRCodeView", navigationContext, new Dictionary<string, object> { { "ParentId", parentId }, { "QrCodeType", qrCodeType }, { "VesselId", vesselId } });
        }

        /// <inheritdoc />
        public void NavigateReassignReportFormsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object pjlId, object pgrId, object formName)
        {
            // Writes four entries. PjlId, PgrId and FormName hold the caller's objects unchanged,
            // and the vessel goes under SelectedVessel.
            NavigateToView("PlannedMaintenance", "ReassignReportFormsView", navigationContext, new Dictionary<string, object> { { "SelectedVessel", userMenuItem }, { "PjlId", pjlId }, { "PgrId", pgrId }, { "FormName", formName } });
        }

        /// <inheritdoc />
        public void NavigateRejectComponentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parentId)
        {
            // Builds a one-entry dictionary holding only ParentId.
            NavigateToView("PlannedMaintenance", "RejectComponentDialogView", navigationContext, new Dictionary<string, object> { { "ParentId", parentId } });
        }

        /// <inheritdoc />
        public void NavigateRejectJobDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parentId)
        {
            // Uses the same one-entry shape as the reject component dialog, targeting the reject
            // job dialog view.
            NavigateToView("PlannedMaintenance", "RejectJobDialogView", navigationContext, new Dictionary<string, object> { { "ParentId", parentId } });
        }

        /// <inheritdoc />
        public void NavigateRelatedJobHSEAssessment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string scheduleTaskId, string workOrderId, object hseAssessment, bool isEditMode)
        {
            // Writes five entries. The assessment object goes under HseAssessmentKey, and
            // isEditMode is boxed as a bool.
            NavigateToView("PlannedMaintenance", "RelatedJobHseAssessmentView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "ScheduleTaskId", scheduleTaskId }, { "WorkOrderId", workOrderId }, { "HseAssessmentKey", hseAssessment }, { "IsEditMode", isEditMode } });
        }

        /// <inheritdoc />
        public void NavigateReopenReschedule(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback, string vesselId, string workOrderId, object dueDate)
        {
            // The callback delegate is stored under ActionDetail. This method does not invoke it;
            // it only travels with the other entries.
            NavigateToView("PlannedMaintenance", "ReopenRescheduleNavigationView", navigationContext, new Dictionary<string, object> { { "ActionDetail", callback }, { "VesselId", vesselId }, { "WorkOrderId", workOrderId } });
        }

        /// <inheritdoc />
        public void NavigateReopenRescheduleWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string workOrderId, string parentId)
        {
            // Writes two string entries, WorkOrderId and ParentId, for the reopen reschedule
            // dialog view.
            NavigateToView("PlannedMaintenance", "ReopenRescheduleDialogView", navigationContext, new Dictionary<string, object> { { "WorkOrderId", workOrderId }, { "ParentId", parentId } });
        }

        /// <inheritdoc />
        public void NavigateReportForm(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object reportFormParameters)
        {
            // The report form parameters object is wrapped in a one-entry dictionary rather than
            // being passed directly.
            NavigateToView("PlannedMaintenance", "ViewReportFormNavigationView", navigationContext, new Dictionary<string, object> { { "ReportFormParameters", reportFormParameters } });
        }

        /// <inheritdoc />
        public void NavigateReportFormMapForm(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object categoryId, string vesselId)
        {
            // Writes two entries, CategoryId and VesselId, for the report form mapping view.
            NavigateToView("PlannedMaintenance", "MapReportFormsView", navigationContext, new Dictionary<string, object> { { "CategoryId", categoryId }, { "VesselId", vesselId } });
        }

        /// <inheritdoc />
        public void NavigateReportForms(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            // Makes a context-free call with a single entry under UserMenuItemParam.
            NavigateToView("PlannedMaintenance", "ReportFormsView", new Dictionary<string, object> { { "UserMenuItemParam", userMenuItem } });
        }

        /// <inheritdoc />
        public void NavigateReportPerformanceRangeWO(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Passes the untyped parameter unchanged to the report performance wizard view.
            NavigateToView("PlannedMaintenance", "ReportPerformanceWizardView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateReportWorkDone(object parameter)
        {
            // Makes a context-free call to the report work done wizard with the caller's object as
            // given.
            NavigateToView("PlannedMaintenance", "ReportWorkDoneWizardView", parameter);
        }

        /// <inheritdoc />
        public void NavigateRescheduleWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Passes the untyped parameter to the reschedule navigation view, against the caller's
            // context.
            NavigateToView("PlannedMaintenance", "RescheduleWorkOrderNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateRescheduleWorkOrderPopup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Targets the same view with the same arguments as the reschedule method just above.
            NavigateToView("PlannedMaintenance", "RescheduleWorkOrderNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateRevisitRescheduleHistory(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object reviseRescheduleHistory)
        {
            // The revise history object itself is passed as the parameter.
            NavigateToView("PlannedMaintenance", "RevisitHistoryNavigationView", navigationContext, reviseRescheduleHistory);
        }

        /// <inheritdoc />
        public void NavigateRoundsHistoryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, string workOrderId, string workOrderHistoryId, string scheduleTaskId, string componentId, string jobId = default)
        {
            // Writes six entries, with the vessel under VesselDetail. jobId defaults to null, and
            // the JobId key is still written.
            NavigateToView("PlannedMaintenance", "RoundsHistoryDialogView", navigationContext, new Dictionary<string, object> { { "VesselDetail", userMenuItem }, { "WorkOrderId", workOrderId }, { "WorkOrderHistoryId", workOrderHistoryId }, { "ScheduleTaskId", scheduleTaskId }, { "ComponentId", componentId }, { "JobId", jobId } });
        }

        /// <inheritdoc />
        public void NavigateRoundsReportWorkDoneDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, string workOrderId, string workOrderHistoryId, string scheduleTaskId, string componentId, string jobId)
        {
            // Writes the same six keys as the rounds history dialog, but here jobId has no default
            // and must be passed.
            NavigateToView("PlannedMaintenance", "RoundsReportWorkDoneDialogView", navigationContext, new Dictionary<string, object> { { "VesselDetail", userMenuItem }, { "WorkOrderId", workOrderId }, { "WorkOrderHistoryId", workOrderHistoryId }, { "ScheduleTaskId", scheduleTaskId }, { "ComponentId", componentId }, { "JobId", jobId } });
        }

        /// <inheritdoc />
        public void NavigateRoundsReportWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter unchanged to the rounds report work done view.
            NavigateToView("PlannedMaintenance", "RoundsReportWorkDoneView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateSearchComponent(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType purchaseOrderType, bool isFromDefect)
        {
            // The purchase order type enum is stored under OrderType, boxed as its enum type, with
            // the defect flag stored as a bool.
            NavigateToView("PlannedMaintenance", "SearchComponentDialogView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "OrderType", purchaseOrderType }, { "IsFromDefect", isFromDefect } });
        }

        /// <inheritdoc />
        public void NavigateSearchSpareComponentTreeDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter unchanged to the dialog that searches spares through the
            // component tree.
            NavigateToView("PlannedMaintenance", "SearchSpareComponentTreeDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateSelectCatalogueView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Passes the untyped parameter unchanged to the select catalogue view.
            NavigateToView("PlannedMaintenance", "SelectCatalogueView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateSelectComponent(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string vesselName, string parentId, string vlkIdModule, bool isDefectWorkOrder, string hierarchyTemplateId = default)
        {
            // Writes six entries. hierarchyTemplateId defaults to null, and isDefectWorkOrder is
            // always written.
            NavigateToView("PlannedMaintenance", "SelectComponentView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "VesselName", vesselName }, { "ParentId", parentId }, { "VlkIdModule", vlkIdModule }, { "IsDefectWorkOrder", isDefectWorkOrder }, { "HierarchyTemplateId", hierarchyTemplateId } });
        }

        /// <inheritdoc />
        public void NavigateSelectHazardousGoodsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter unchanged to the hazardous goods selection view.
            NavigateToView("PlannedMaintenance", "SelectHazardousGoodsView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateSetDefaultLocation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselId)
        {
            // The vessel id object is the whole parameter of the default location view.
            NavigateToView("PlannedMaintenance", "SetDefaultLocationView", navigationContext, vesselId);
        }

        /// <inheritdoc />
        public void NavigateSpareAttributesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object attributeList)
        {
            // The attribute list object is the whole parameter, not wrapped in a dictionary.
            NavigateToView("PlannedMaintenance", "SpareAttributesNavigationView", navigationContext, attributeList);
        }

        /// <inheritdoc />
        public void NavigateSpareDetailsAddToPurchaseBasket(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object spare)
        {
            // The spare object is the whole parameter of the dialog for adding spare details to
            // the purchase basket.
            NavigateToView("PlannedMaintenance", "SpareDetailsAddToPurchaseDialogView", navigationContext, spare);
        }

        /// <inheritdoc />
        public void NavigateSpares(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object spareDetail = default, object vesselInventoryId = default)
        {
            // Context-free. spareDetail and vesselInventoryId default to null, so a plain listing
            // call sends both keys with null values.
            NavigateToView("PlannedMaintenance", "SparesView", new Dictionary<string, object> { { "UserMenuItemParam", userMenuItem }, { "SpareDetail", spareDetail }, { "VesselInventoryId", vesselInventoryId } });
        }

        /// <inheritdoc />
        public void NavigateSparesCategorySystemAreaTree(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the caller's dictionary to the system area tree view for spares.
            NavigateToView("PlannedMaintenance", "SparesSystemAreaTreeView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateStandingWODialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedVessel)
        {
            // The selected vessel is wrapped under SelectedVessel even though it is typed object
            // rather than a menu item.
            NavigateToView("PlannedMaintenance", "StandingWorkOrdersDialogView", navigationContext, new Dictionary<string, object> { { "SelectedVessel", selectedVessel } });
        }

        /// <inheritdoc />
        public void NavigateStart()
        {
            // Passes only module and view names, opening the start view of the area without a
            // parameter.
            NavigateToView("PlannedMaintenance", "PlannedMaintenanceStartView");
        }

        /// <inheritdoc />
        public void NavigateStockAgeingReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the caller's dictionary unchanged to the stock ageing report.
            NavigateToView("PlannedMaintenance", "StockAgeingReportView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateStockLocationDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string selectedSpareId, object vesselId)
        {
            // selectedSpareId goes under SelectedSpareIdKey, the key that the spare add-edit and
            // duplicate spare methods use too. vesselId is an object here.
            NavigateToView("PlannedMaintenance", "StockDetailsView", navigationContext, new Dictionary<string, object> { { "SelectedSpareIdKey", selectedSpareId }, { "VesselId", vesselId } });
        }

        /// <inheritdoc />
        public void NavigateSuggestedOrderLine(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Passes the untyped parameter unchanged to the suggested order line view.
            NavigateToView("PlannedMaintenance", "SuggestedOrderLineView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateSupplierPreferredReasonView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the caller's dictionary to the preferred supplier reason view.
            NavigateToView("PlannedMaintenance", "SupplierPreferredReasonView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateSurveyScheduleView(string vesselId, bool isComponentCounterUpdated)
        {
            // Builds a context-free two-entry dictionary. IsComponentCounterUpdated is boxed as a
            // bool.
            NavigateToView("PlannedMaintenance", "SurveyScheduleView", new Dictionary<string, object> { { "VesselId", vesselId }, { "IsComponentCounterUpdated", isComponentCounterUpdated } });
        }

        /// <inheritdoc />
        public void NavigateSystemAreaTree(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string parentId, object categoryId, bool isJobDetails, string jobName, string jobId, bool isAdd)
        {
            // Writes seven entries. parentId is a string here, while the dialog variant below
            // takes it as an object and adds SelectedVessel and HierarchyTemplateId.
            NavigateToView("PlannedMaintenance", "SystemAreaTreeView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "ParentId", parentId }, { "CategoryId", categoryId }, { "IsJobDetailsKey", isJobDetails }, { "JobNameKey", jobName }, { "JobId", jobId }, { "IsAdd", isAdd } });
        }

        /// <inheritdoc />
        public void NavigateSystemAreaTreeDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object parentId, object categoryId, bool isJobDetails = false, string jobName = null, string jobId = null, bool isAdd = false, string hierarchyTemplateId = null)
        {
            // The optional arguments default to false or null, so a call with only vessel, parent
            // and category still writes all eight keys. Example: omitting everything optional
            // gives IsJobDetailsKey false, JobNameKey null, JobId null, IsAdd false and
            // HierarchyTemplateId null.
            NavigateToView("PlannedMaintenance", "SystemAreaTreeDialogView", navigationContext, new Dictionary<string, object> { { "SelectedVessel", userMenuItem }, { "ParentId", parentId }, { "CategoryId", categoryId }, { "IsJobDetailsKey", isJobDetails }, { "JobNameKey", jobName }, { "JobId", jobId }, { "IsAdd", isAdd }, { "HierarchyTemplateId", hierarchyTemplateId } });
        }

        /// <inheritdoc />
        public void NavigateToAcknowledgeCrewDetailsViewDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter unchanged to the crew acknowledgement details view.
            NavigateToView("PlannedMaintenance", "AcknowledgeCrewDetailsView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditAdhocJobNavigationViewDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Opens the ad hoc job add-edit navigation view with the PMS parameter as received.
            NavigateToView("PlannedMaintenance", "AddEditAdhocJobNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditAdhocJobView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Targets the same view with the same arguments as the dialog method just above.
            NavigateToView("PlannedMaintenance", "AddEditAdhocJobNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditStaff(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the caller's dictionary to the staff add-edit dialog view.
            NavigateToView("PlannedMaintenance", "AddEditStaffDailogueView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddThirdParty(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter unchanged to the third party details dialog.
            NavigateToView("PlannedMaintenance", "AddThirdPartyDetailsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAdhocjobsForCopyDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter to the dialog that lists ad hoc jobs for copying.
            NavigateToView("PlannedMaintenance", "AdhocJobsForCopyDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAwaitingApprovalEditProcessRequestDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter unchanged to the awaiting approval dialog for editing a
            // process request.
            NavigateToView("PlannedMaintenance", "AwaitingApprovalEditProccessRequestDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAwaitingApprovalHistoryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter to the awaiting approval history view, whose registered name
            // ends in ViewDialog.
            NavigateToView("PlannedMaintenance", "AwaitingHistoryViewDialog", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAwaitingApprovalJobDescriptionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter unchanged to the awaiting approval job description dialog.
            NavigateToView("PlannedMaintenance", "AwaitingApprovalJobDescriptionDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAwaitingApprovalReviewCommentDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter unchanged to the awaiting approval review comment dialog.
            NavigateToView("PlannedMaintenance", "AwaitingApprovalReviewCommentDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAwaitingApprovalReviewRequestCompleteDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // The view name drops the AwaitingApproval prefix that the method name carries. The
            // parameter goes on unchanged.
            NavigateToView("PlannedMaintenance", "ReviewRequestCompleteDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAwaitingApprovalReviewRequestDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Opens the review request dialog view, again without the prefix in its name, with the
            // PMS parameter as given.
            NavigateToView("PlannedMaintenance", "ReviewRequestDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAwaitingApprovalReviewRequestLinkJobDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Opens the review request link job dialog view with the PMS parameter unchanged.
            NavigateToView("PlannedMaintenance", "ReviewRequestLinkJobDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCancelWorkPlanningJobDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter to the view for cancelling a work planning job.
            NavigateToView("PlannedMaintenance", "CancelWorkPlanningJobView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToChangePerformingAuthorityDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter unchanged to the dialog for changing the performing
            // authority.
            NavigateToView("PlannedMaintenance", "ChangePerformingAuthorityDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCompleteAdhocJobNavigationViewDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Opens the complete ad hoc job view with the PMS parameter as received.
            NavigateToView("PlannedMaintenance", "CompleteAdhocJobView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCompleteFluidAnalysisWorkOrderView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter unchanged to the view for completing a fluid analysis work
            // order.
            NavigateToView("PlannedMaintenance", "CompleteFluidAnalysisWorkOrderView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToComponentCounterReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the caller's dictionary unchanged to the component counter report view.
            NavigateToView("PlannedMaintenance", "ComponentCounterReportView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToComponentCounterResetMeter(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter to the view for resetting a counter meter.
            NavigateToView("PlannedMaintenance", "ComponentCounterResetMeterView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToConfirmMapCatalogueItemToInventoryView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter unchanged to the confirmation view for mapping a catalogue
            // item to inventory.
            NavigateToView("PlannedMaintenance", "ConfirmMapCatalogueItemToInventoryView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCrewMeetingGuidelinesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // Passes a context and no parameter, so the overload with module, view and context is
            // used.
            NavigateToView("PlannedMaintenance", "CrewMeetingGuidelinesDialogView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateToDailyPlanningReportDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter unchanged to the daily planning report dialog.
            NavigateToView("PlannedMaintenance", "DailyPlanningReportDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToDeleteWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Opens the delete work order navigation view. The process request variant further
            // down opens a separate view.
            NavigateToView("PlannedMaintenance", "DeleteWONavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToEditComponentDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Opens the dialog for editing the component code, with the PMS parameter as given.
            NavigateToView("PlannedMaintenance", "EditComponentCodeDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToFluidAnalysisReportWorkDoneView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter unchanged to the fluid analysis report work done view.
            NavigateToView("PlannedMaintenance", "FluidAnalysisReportWorkDoneView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToImportJobView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Job import opens the bulk import jobs dialog view, with the PMS parameter unchanged.
            NavigateToView("PlannedMaintenance", "BulkImportJobsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToInactiveComponentWorkOrdersView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter to the view listing work orders of inactive components.
            NavigateToView("PlannedMaintenance", "InactiveComponentWorkOrdersView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLinkOrderLinesWizardDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.LubeOilNavigationParameter parameter)
        {
            // Passes the lube oil parameter to the supply order line linking dialog view.
            NavigateToView("PlannedMaintenance", "LubeOilSupplyOrderLineLinkingDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLocationDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object part)
        {
            // The part object is the whole parameter of the location details view.
            NavigateToView("PlannedMaintenance", "LocationDetailsView", navigationContext, part);
        }

        /// <inheritdoc />
        public void NavigateToLubeOilConsumptionPrintReportDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.LubeOilNavigationParameter parameter)
        {
            // Passes the lube oil parameter to the consumption print report dialog.
            NavigateToView("PlannedMaintenance", "LubeOilConsumptionPrintReportDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLubeOilConsumptionStartView(EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PlannedMaintenanceStartParameter parameter)
        {
            // Makes a context-free call that passes the start parameter type to the lube oil
            // consumption start view.
            NavigateToView("PlannedMaintenance", "LubeOilConsumptionStartView", parameter);
        }

        /// <inheritdoc />
        public void NavigateToLubeOilCurrentRobSetupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.LubeOilNavigationParameter parameter)
        {
            // Passes the lube oil parameter unchanged to the current ROB setup view.
            NavigateToView("PlannedMaintenance", "LubeOilCurrentRobSetupView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLubeOilMapGradesWizardViewDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter to the wizard for mapping lube oil grades.
            NavigateToView("PlannedMaintenance", "LubeOilMapGradesWizardView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLubeOilOpeningStockView(EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.LubeOilNavigationParameter parameter)
        {
            // Makes a context-free call that passes a lube oil parameter to the opening stock
            // view.
            NavigateToView("PlannedMaintenance", "LubeOilOpeningStockView", parameter);
        }

        /// <inheritdoc />
        public void NavigateToLubeOilSetupMapGradesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter to the setup dialog for mapping lube oil grades.
            NavigateToView("PlannedMaintenance", "LubeOilSetupMapGradesDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLubeOilSetupPendingAlertView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter to the lube oil setup pending alert view.
            NavigateToView("PlannedMaintenance", "LubeOilSetupPendingAlertView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLubeOilVesselSetup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter unchanged to the lube oil vessel setup view.
            NavigateToView("PlannedMaintenance", "LubeOilVesselSetupView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLubeOilViewGradesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter unchanged to the lube oil grades view dialog.
            NavigateToView("PlannedMaintenance", "LubeOilViewGradesDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToManageParameters(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter unchanged to the manage parameters view.
            NavigateToView("PlannedMaintenance", "ManageParametersView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMapAuthoritiesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PlannedMaintenanceStartParameter parameter)
        {
            // Uses the start parameter type together with a context. The crew mapping methods
            // below take the same type.
            NavigateToView("PlannedMaintenance", "MapAuthoritiesDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMapComponentsToJobsWizard(EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Makes a context-free wizard call that hands over the PMS parameter unchanged.
            NavigateToView("PlannedMaintenance", "MapComponentsToJobsWizardView", parameter);
        }

        /// <inheritdoc />
        public void NavigateToMapCrewDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PlannedMaintenanceStartParameter parameter)
        {
            // Passes the start parameter unchanged to the crew mapping dialog view.
            NavigateToView("PlannedMaintenance", "MapCrewDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMapCrewWithoutCertificateDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PlannedMaintenanceStartParameter parameter)
        {
            // Passes the start parameter to the dialog for mapping crew without a certificate.
            NavigateToView("PlannedMaintenance", "MapCrewWithoutCertificateDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMapJobDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the caller's dictionary to the job mapping dialog view.
            NavigateToView("PlannedMaintenance", "MapJobsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMapReportEform(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.EformNavigationParameter parameter)
        {
            // Uses the Eform parameter type, which the Eform viewing method below also takes.
            NavigateToView("PlannedMaintenance", "MapReportEformView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMapToInventory(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Passes the untyped parameter unchanged to the inventory mapping view.
            NavigateToView("PlannedMaintenance", "MapToInventoryView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMappedCertificatesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter to the dialog of certificates mapped to a schedule task.
            NavigateToView("PlannedMaintenance", "MappedCertificatesWithScheduleTaskDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMappedCrewListDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PlannedMaintenanceStartParameter parameter)
        {
            // Passes the start parameter unchanged to the mapped crew list dialog.
            NavigateToView("PlannedMaintenance", "MappedCrewListDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMappedCrewWithoutCertificateDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PlannedMaintenanceStartParameter parameter)
        {
            // Passes the start parameter to the dialog of mapped crew without a certificate.
            NavigateToView("PlannedMaintenance", "MappedCrewWithoutCertificateDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMappedToolsAndJigsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter to the dialog of tools and jigs mapped to a schedule task.
            NavigateToView("PlannedMaintenance", "MappedToolsAndJigsWithScheduleTaskDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMeasurementStandardPopup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string scheduleTaskId, object vesselId)
        {
            // Writes two entries: scheduleTaskId as a string and vesselId as an object stored as
            // given.
            NavigateToView("PlannedMaintenance", "MeasurementStandardPopupView", navigationContext, new Dictionary<string, object> { { "ScheduleTaskId", scheduleTaskId }, { "VesselId", vesselId } });
        }

        /// <inheritdoc />
        public void NavigateToMergePurchaseBasketItemView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter unchanged to the view for merging purchase basket items.
            NavigateToView("PlannedMaintenance", "MergePurchaseBasketItemView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToOfficeJobDescription(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string officeJobDescription)
        {
            // The description string is the whole parameter. A null or empty string is forwarded
            // as is.
            NavigateToView("PlannedMaintenance", "OfficeJobDescriptionView", navigationContext, officeJobDescription);
        }

        /// <inheritdoc />
        public void NavigateToOpenViewSSLinkDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter unchanged to the SS link dialog view.
            NavigateToView("PlannedMaintenance", "ViewSSLinkDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToOrderDetailsReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string accountingCompanyId, string orderNumber)
        {
            // Writes two entries, AccountingCompanyId and OrderNumber, for the order details
            // report view.
            NavigateToView("PlannedMaintenance", "OrderDetailsReportView", navigationContext, new Dictionary<string, object> { { "AccountingCompanyId", accountingCompanyId }, { "OrderNumber", orderNumber } });
        }

        /// <inheritdoc />
        public void NavigateToPendingOfficeApprovalDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter to the pending office approval dialog.
            NavigateToView("PlannedMaintenance", "PendingOfficeApprovalDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToPendingOrdersView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselInventoryId, string vesselId, string componentId)
        {
            // Writes three string entries for the pending orders view, with no checks on empty
            // values.
            NavigateToView("PlannedMaintenance", "PendingOrdersView", navigationContext, new Dictionary<string, object> { { "VesselInventoryId", vesselInventoryId }, { "VesselId", vesselId }, { "ComponentId", componentId } });
        }

        /// <inheritdoc />
        public void NavigateToPlanCOWDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter unchanged to the PlanCOW dialog view.
            NavigateToView("PlannedMaintenance", "PlanCOWDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToPlannedForWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter unchanged to the planned-for view.
            NavigateToView("PlannedMaintenance", "PlannedForView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToPostponeWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter to the postpone dialog view.
            NavigateToView("PlannedMaintenance", "PostponeDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToPreviouslyServicedView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselInventoryId)
        {
            // The inventory id string is the whole parameter of the previously serviced view.
            NavigateToView("PlannedMaintenance", "PreviouslyServicedView", navigationContext, vesselInventoryId);
        }

        /// <inheritdoc />
        public void NavigateToPrintVesselEPermitDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter to the e-permit print dialog view.
            NavigateToView("PlannedMaintenance", "PrintVesselEPermitDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToProcessDeleteWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Opens the delete process request navigation view, separate from the delete work
            // order view above.
            NavigateToView("PlannedMaintenance", "DeleteProcessRequestNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToReactivationWODialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the caller's dictionary to the work order reactivation dialog.
            NavigateToView("PlannedMaintenance", "ReactivationWODialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToRejectedRWDDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter unchanged to the rejected RWD dialog view.
            NavigateToView("PlannedMaintenance", "RejectedRWDDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToRescheduleDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string workOrderId, object pwhId, bool isFromReport = default, bool isReadOnly = default, string mocId = default)
        {
            // Writes four entries: pwhId is stored as WorkOrderHistoryId, isFromReport as
            // GetActiveLogs and isReadOnly as IsRunningHoursKey. Both flags default to false and
            // are always written.
            NavigateToView("PlannedMaintenance", "RescheduleWorkNavigationView", navigationContext, new Dictionary<string, object> { { "WorkOrderId", workOrderId }, { "WorkOrderHistoryId", pwhId }, { "GetActiveLogs", isFromReport }, { "IsRunningHoursKey", isReadOnly } });
        }

        /// <inheritdoc />
        public void NavigateToRescheduleViaMOC(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter unchanged to the view for rescheduling through a MOC.
            NavigateToView("PlannedMaintenance", "RescheduleViaMocView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToRetrieveComponentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object parentId)
        {
            // Writes SelectedVessel and ParentId, the same two-key shape that the retrieve job and
            // retrieve spares methods below use.
            NavigateToView("PlannedMaintenance", "RetrieveComponentView", navigationContext, new Dictionary<string, object> { { "SelectedVessel", userMenuItem }, { "ParentId", parentId } });
        }

        /// <inheritdoc />
        public void NavigateToRetrieveJobView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object parentId)
        {
            // Writes the same two keys as the retrieve component method, targeting the retrieve
            // jobs view.
            NavigateToView("PlannedMaintenance", "RetrieveJobsView", navigationContext, new Dictionary<string, object> { { "SelectedVessel", userMenuItem }, { "ParentId", parentId } });
        }

        /// <inheritdoc />
        public void NavigateToRetrieveSparesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object parentId)
        {
            // Writes the same two keys again, for the retrieve spares view.
            NavigateToView("PlannedMaintenance", "RetrieveSparesView", navigationContext, new Dictionary<string, object> { { "SelectedVessel", userMenuItem }, { "ParentId", parentId } });
        }

        /// <inheritdoc />
        public void NavigateToReviewWorkOrderDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter to the dialog for reviewing work order details.
            NavigateToView("PlannedMaintenance", "ReviewWorkOrderDetailsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToRoundWOPlannedForDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter unchanged to the view for planning a rounds work order.
            NavigateToView("PlannedMaintenance", "RoundWOPlannedForView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToRoundsPostponeDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter unchanged to the rounds postpone dialog.
            NavigateToView("PlannedMaintenance", "RoundsPostponeDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToSelectRelatedJobsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter to the dialog for selecting related jobs.
            NavigateToView("PlannedMaintenance", "SelectRelatedJobsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToShipWorkOrderRWDDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter to the ship work order report work done dialog view.
            NavigateToView("PlannedMaintenance", "ShipWorkOrderReportWorkDoneDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToSimultaneousOperationsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter unchanged to the simultaneous operations dialog.
            NavigateToView("PlannedMaintenance", "SimultaneousOperationsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToSpareForecastView(EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Makes a context-free call that passes the PMS parameter to the spare forecast start
            // view.
            NavigateToView("PlannedMaintenance", "SpareForecastStartView", parameter);
        }

        /// <inheritdoc />
        public void NavigateToSpareUsageListReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter unchanged to the spare usage list report view.
            NavigateToView("PlannedMaintenance", "SpareUsageListReportView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToSpareUsedListReportDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter to the dialog for the report of spares used.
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
            // Hands the PMS parameter unchanged to the view for stopping an ad hoc job.
            NavigateToView("PlannedMaintenance", "StopAdhocJobView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToSupportingWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the caller's dictionary to the supporting work order view.
            NavigateToView("PlannedMaintenance", "SupportingWorkOrderView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToUnlinkRelatedJobsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter unchanged to the dialog for unlinking related jobs.
            NavigateToView("PlannedMaintenance", "UnlinkRelatedJobsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToUpdateComponentProcessRequestDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter to the view for a component update process request.
            NavigateToView("PlannedMaintenance", "UpdateComponentProcessRequestView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToUpdatePreviousReadingView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter unchanged to the wizard for updating a previous reading.
            NavigateToView("PlannedMaintenance", "UpdatePreviousReadingWizardView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToViewCounterMeterBrokenDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter to the view of broken counter meter data.
            NavigateToView("PlannedMaintenance", "ViewMeterBrokenDataView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToViewCounterMeterCalibrationDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter to the view of counter meter calibration data.
            NavigateToView("PlannedMaintenance", "ViewMeterCalibrationDataView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToViewHSEAssessment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Targets the same view as NavigateHseAssessment above, passing the parameter
            // unchanged.
            NavigateToView("PlannedMaintenance", "HseAssessmentView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToViewHistoryOfRemarksAndFindings(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the caller's dictionary to the view of remark and finding history.
            NavigateToView("PlannedMaintenance", "ViewHistoryOfRemarksAndFindingsView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToViewJobDescription(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Opens the view registered as ViewJobDescription, with no View suffix, and hands it
            // the PMS parameter.
            NavigateToView("PlannedMaintenance", "ViewJobDescription", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToViewLubeOilSupplyOrderLinesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.LubeOilNavigationParameter parameter)
        {
            // Passes the lube oil parameter unchanged to the dialog listing supply order lines.
            NavigateToView("PlannedMaintenance", "ViewLubeOilSupplyOrderLinesDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToViewReportEform(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.EformNavigationParameter parameter)
        {
            // Passes the Eform parameter unchanged to the view that shows a report Eform.
            NavigateToView("PlannedMaintenance", "ViewReportEformView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToViewWorkHistoryDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Targets the same view as NavigateWorkHistoryDetail, which builds the PMS parameter
            // from loose arguments instead of receiving one.
            NavigateToView("PlannedMaintenance", "WorkHistoryDetailsView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToWorkBasketAwaitingApprovalView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter to the work basket awaiting approval view.
            NavigateToView("PlannedMaintenance", "WorkBasketAwaitingApprovalView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToWorkPlanningHistoryView(EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PlannedMaintenanceStartParameter parameter)
        {
            // Makes a context-free call with the start parameter, like the work planning start and
            // work planning views below.
            NavigateToView("PlannedMaintenance", "WorkPlanningHistoryView", parameter);
        }

        /// <inheritdoc />
        public void NavigateToWorkPlanningLinksNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter to the work planning links navigation view.
            NavigateToView("PlannedMaintenance", "WorkPlanningLinksNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToWorkPlanningStartView(EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PlannedMaintenanceStartParameter parameter)
        {
            // Makes a context-free call that passes the start parameter to the work planning start
            // view.
            NavigateToView("PlannedMaintenance", "WorkPlanningStartView", parameter);
        }

        /// <inheritdoc />
        public void NavigateToWorkPlanningView(EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PlannedMaintenanceStartParameter parameter)
        {
            // Makes a context-free call that passes the start parameter to the work planning view.
            NavigateToView("PlannedMaintenance", "WorkPlanningView", parameter);
        }

        /// <inheritdoc />
        public void NavigateUnassignedSparesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            // The menu item is the whole parameter of the unassigned parts dialog view.
            NavigateToView("PlannedMaintenance", "UnassignedPartsDialogView", navigationContext, userMenuItem);
        }

        /// <inheritdoc />
        public void NavigateUnmapComponentFromVesselDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedVessel, bool isUnmapDialog)
        {
            // Writes two entries. isUnmapDialog is boxed as a bool, and selectedVessel is stored
            // as given.
            NavigateToView("PlannedMaintenance", "ViewUnmapComponentsForJobsView", navigationContext, new Dictionary<string, object> { { "SelectedVessel", selectedVessel }, { "IsUnmapDialog", isUnmapDialog } });
        }

        /// <inheritdoc />
        public void NavigateUnplannedWorkOrder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the caller's dictionary to the unplanned work order view.
            NavigateToView("PlannedMaintenance", "UnplannedWorkOrderView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateUpdateCertificate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId)
        {
            // Builds a one-entry dictionary with VesselId for the certificate update navigation
            // view.
            NavigateToView("PlannedMaintenance", "UpdateCertificateNavigationView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId } });
        }

        /// <inheritdoc />
        public void NavigateUpdateInventoryByLocationView(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object componentId, object componentAreaHierarchyList)
        {
            // Makes a context-free call with one entry, SelectedVesselKey, to the location update
            // view.
            NavigateToView("PlannedMaintenance", "InventoryUpdateLocationView", new Dictionary<string, object> { { "SelectedVesselKey", userMenuItem } });
        }

        /// <inheritdoc />
        public void NavigateUpdateJobDescription(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string jobDescription, string job)
        {
            // Writes two entries. The job string goes under JobKey, next to JobDescription.
            NavigateToView("PlannedMaintenance", "UpdateJobDescriptionView", navigationContext, new Dictionary<string, object> { { "JobDescription", jobDescription }, { "JobKey", job } });
        }

        /// <inheritdoc />
        public void NavigateUpdateWorkOrderDescription(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parentId, string jobId, string description, bool isVesselJobDescription = default)
        {
            // Writes four entries. description goes under DescriptionKey, and
            // isVesselJobDescription defaults to false and is stored as IsVesselDescription.
            NavigateToView("PlannedMaintenance", "UpdateWorkOrderDescriptionView", navigationContext, new Dictionary<string, object> { { "ParentId", parentId }, { "JobId", jobId }, { "DescriptionKey", description }, { "IsVesselDescription", isVesselJobDescription } });
        }

        /// <inheritdoc />
        public void NavigateUsageHistory(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the caller's dictionary to the spares usage history view.
            NavigateToView("PlannedMaintenance", "SparesUsageHistoryView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateValidateFromMarketPlaceView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Passes the untyped parameter unchanged to the marketplace catalogue validation view.
            NavigateToView("PlannedMaintenance", "ValidateMarketPlaceCatalogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateValidateSparesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object potentialMatchRequest, object partList, bool isFromSpare = default, bool isConsumable = default, object orderLineNumbers = default, bool isOrderLineViewClosing = default, bool isFromEditSpares = default, bool isEditSparesPopup = default)
        {
            // Writes eight entries. Every flag defaults to false and orderLineNumbers to null, so
            // all keys are present on every call. Example: passing only the two required objects
            // yields six further entries: IsFromSpare, IsConsumable, IsOrderLineViewClosing,
            // IsFromEditSpares and IsEditSparesPopup all false, and OrderLineNumbers null.
            NavigateToView("PlannedMaintenance", "ValidateSparesView", navigationContext, new Dictionary<string, object> { { "PotentialMatchRequest", potentialMatchRequest }, { "PartList", partList }, { "IsFromSpare", isFromSpare }, { "IsConsumable", isConsumable }, { "OrderLineNumbers", orderLineNumbers }, { "IsOrderLineViewClosing", isOrderLineViewClosing }, { "IsFromEditSpares", isFromEditSpares }, { "IsEditSparesPopup", isEditSparesPopup } });
        }

        /// <inheritdoc />
        public void NavigateVesselGuidelines(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselGuidelines)
        {
            // The guidelines string is the whole parameter of the vessel guidelines dialog.
            NavigateToView("PlannedMaintenance", "VesselGuidelinesDialogView", navigationContext, vesselGuidelines);
        }

        /// <inheritdoc />
        public void NavigateVesselOrderConfirmationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, bool isClosing, string itemID)
        {
            // itemID goes under ParentId and isClosing under IsFromOrderRequisitionKey, so the
            // entries take names unlike their arguments.
            NavigateToView("PlannedMaintenance", "OrderConfirmationView", navigationContext, new Dictionary<string, object> { { "ParentId", itemID }, { "IsFromOrderRequisitionKey", isClosing } });
        }

        /// <inheritdoc />
        public void NavigateVesselOrders(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object vesselOrderDetail = default)
        {
            // Context-free. vesselOrderDetail defaults to null and is always written next to
            // UserMenuItemParam.
            NavigateToView("PlannedMaintenance", "VesselOrdersView", new Dictionary<string, object> { { "UserMenuItemParam", userMenuItem }, { "VesselOrderDetail", vesselOrderDetail } });
        }

        /// <inheritdoc />
        public void NavigateVesselServiceListingTreeView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Passes the untyped parameter unchanged to the vessel service tree view.
            NavigateToView("PlannedMaintenance", "VesselServiceListingTreeView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateVesselServiceListingView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Passes the untyped parameter unchanged to the vessel service listing view.
            NavigateToView("PlannedMaintenance", "VesselServiceListingView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateViewAssociatedJobs(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the caller's dictionary to the associated jobs navigation view.
            NavigateToView("PlannedMaintenance", "ViewJobsNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateViewDuplicateSparePartDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string selectedSpareId)
        {
            // Builds a one-entry dictionary with SelectedSpareIdKey for the duplicate spare view.
            NavigateToView("PlannedMaintenance", "DuplicateSpareView", navigationContext, new Dictionary<string, object> { { "SelectedSpareIdKey", selectedSpareId } });
        }

        /// <inheritdoc />
        public void NavigateViewGuidelines(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string instructions)
        {
            // The instructions string is the whole parameter of the guidelines navigation view.
            NavigateToView("PlannedMaintenance", "ViewGuidelinesNavigationView", navigationContext, instructions);
        }

        /// <inheritdoc />
        public void NavigateViewHSEAssessment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object wpoId, string pstId, object jobName = default, object model = default)
        {
            // Builds a PMS parameter instead of a dictionary. Each object argument is converted
            // with as string, so a value of any other type, such as a boxed Guid, becomes null
            // without an exception. Here jobName fills ComponentId and model fills VesselId.
            NavigateToView("PlannedMaintenance", "HseAssessmentView", navigationContext, new PMSNavigationParameter { WorkOrderId = wpoId as string, ScheduleTaskId = pstId, ComponentId = jobName as string, VesselId = model as string });
        }

        /// <inheritdoc />
        public void NavigateViewOrderHistory(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedSpare, string vesselId, string currencyName)
        {
            // Writes three entries. selectedSpare is stored as given, and vesselId and
            // currencyName are stored as strings.
            NavigateToView("PlannedMaintenance", "OrderHistoryView", navigationContext, new Dictionary<string, object> { { "SelectedSpare", selectedSpare }, { "VesselId", vesselId }, { "CurrencyName", currencyName } });
        }

        /// <inheritdoc />
        public void NavigateViewUniqueIdentifierDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter unchanged to the view-only unique identifier dialog.
            NavigateToView("PlannedMaintenance", "ViewUniqueIdentifierDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateViewVesselOrderDetails(string vesselId, string orderNumber, string accountingCompanyId, object value, string componentId, string categoryId)
        {
            // Context-free, with five entries. It targets the same view as the memo method below,
            // which adds OpenMemoTab set to true.
            NavigateToView("PlannedMaintenance", "VesselViewOrderDetailsView", new Dictionary<string, object> { { "VesselId", vesselId }, { "OrderNumber", orderNumber }, { "AccountingCompanyId", accountingCompanyId }, { "ComponentId", componentId }, { "CategoryId", categoryId } });
        }

        /// <inheritdoc />
        public void NavigateViewVesselOrderMemo(string vesselId, string orderNumber, string accountingCompanyId, object value, string componentId, string categoryId)
        {
            // Writes the same five entries as the order details method above plus OpenMemoTab set
            // to true, the only difference between the two calls.
            NavigateToView("PlannedMaintenance", "VesselViewOrderDetailsView", new Dictionary<string, object> { { "VesselId", vesselId }, { "OrderNumber", orderNumber }, { "AccountingCompanyId", accountingCompanyId }, { "ComponentId", componentId }, { "CategoryId", categoryId }, { "OpenMemoTab", true } });
        }

        /// <inheritdoc />
        public void NavigateWorkBasket(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object workOrderRequest = default, string workOrderId = default, bool isFromVesselDashboard = default, bool locateComponent = default)
        {
            // Context-free, with five entries. The optional arguments default to null or false and
            // are always written, so a bare call still sends every key.
            NavigateToView("PlannedMaintenance", "WorkBasketView", new Dictionary<string, object> { { "UserMenuItemParam", userMenuItem }, { "WorkOrderRequest", workOrderRequest }, { "WorkOrderId", workOrderId }, { "IsFromVesselDashboard", isFromVesselDashboard }, { "LocateComponent", locateComponent } });
        }

        /// <inheritdoc />
        public void NavigateWorkHistory(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem, object parameters = default)
        {
            // Writes three entries. VesselId is read null-safely from the menu item, and
            // parameters defaults to null.
            NavigateToView("PlannedMaintenance", "WorkHistoryView", new Dictionary<string, object> { { "UserMenuItemParam", userMenuItem }, { "VesselId", userMenuItem?.Identifier }, { "Parameters", parameters } });
        }

        /// <inheritdoc />
        public void NavigateWorkHistoryDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedVessel, string workOrderId, string workOrderHistoryId, string scheduleTaskId, string componentId, string jobId = default, bool isRejectRWDView = default, string parentId = default, bool isRWDRejected = default, bool isFromBreakInPassage = default)
        {
            // Builds a PMS parameter object. selectedVessel is cast with as, so a null value or
            // anything other than a UserMenuItem leaves SelectedVessel null. The optional flags
            // default to false and the optional ids to null.
            NavigateToView("PlannedMaintenance", "WorkHistoryDetailsView", navigationContext, new PMSNavigationParameter { SelectedVessel = selectedVessel as EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem, WorkOrderId = workOrderId, WorkOrderHistoryId = workOrderHistoryId, ScheduleTaskId = scheduleTaskId, ComponentId = componentId, JobId = jobId, ParentId = parentId, IsRejectRWDView = isRejectRWDView, IsRWDRejected = isRWDRejected, IsFromBreakInPassage = isFromBreakInPassage });
        }

        /// <inheritdoc />
        public void NavigateWorkOrder(EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Makes a context-free call that passes the PMS parameter to the work order view
            // unchanged.
            NavigateToView("PlannedMaintenance", "WorkOrderView", parameter);
        }

        /// <inheritdoc />
        public void NavigateWorkOrderJobDescription(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object workOrderRequest, object jobId)
        {
            // Writes two entries, WorkOrderRequest and JobId, both stored as the caller's objects.
            NavigateToView("PlannedMaintenance", "WorkBasketJobDetailsView", navigationContext, new Dictionary<string, object> { { "WorkOrderRequest", workOrderRequest }, { "JobId", jobId } });
        }

        /// <inheritdoc />
        public void NavigateWorkOrderPlannerView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselId)
        {
            // Builds a one-entry dictionary. VesselId is typed object and stored without
            // conversion.
            NavigateToView("PlannedMaintenance", "WorkOrderPlanningNavigationView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId } });
        }

        /// <inheritdoc />
        public void NavigateWorkOrderRequiredSpares(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter unchanged to the required spares dialog.
            NavigateToView("PlannedMaintenance", "RequiredSparesDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void ReportWorkDoneNavigateAddAttachments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string workOrderId, System.Collections.Generic.IEnumerable<string> filesToUpload)
        {
            // Copies the file sequence into a new List, as the attachment methods above do, and
            // keeps null as null. Example: a sequence of three paths gives a List of three, next
            // to VesselId and WorkOrderId.
            NavigateToView("PlannedMaintenance", "DocumentsAddView", navigationContext, new Dictionary<string, object> { { "FilesToUpload", filesToUpload == null ? null : new List<string>(filesToUpload) }, { "VesselId", vesselId }, { "WorkOrderId", workOrderId } });
        }

        /// <inheritdoc />
        public void NavigateAddEditLinkedHDMComponentDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter to the dialog of linked HDM component details.
            NavigateToView("PlannedMaintenance", "LinkedHDMComponentDetailsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAssignedComponentsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter unchanged to the assigned components dialog.
            NavigateToView("PlannedMaintenance", "AssignedComponentsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToUpdateComponentNameRequestDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter to the component update request view.
            NavigateToView("PlannedMaintenance", "UpdateComponentRequestView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToUpdateInheritParentCounter(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter parameter)
        {
            // Hands the PMS parameter to the view for updating inherited parent counters.
            NavigateToView("PlannedMaintenance", "UpdateInheritParentCounterView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateComponentCategorySystemAreaTree(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the caller's dictionary to the component category system area tree view.
            NavigateToView("PlannedMaintenance", "ComponentCategorySystemAreaTreeView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddEditDefaultSupplierViewModel(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the caller's dictionary to the default supplier add-edit view.
            NavigateToView("PlannedMaintenance", "AddEditDefaultSupplierView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToUpdateLubeOilConsumptionAndSupplyView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.LubeOilNavigationParameter parameter)
        {
            // Passes the lube oil parameter to the view for updating consumption and supply.
            NavigateToView("PlannedMaintenance", "UpdateLubeOilConsumptionAndSupplyView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLubeOilUpdateAdjustmentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.LubeOilNavigationParameter parameter)
        {
            // Passes the lube oil parameter unchanged to the adjustment update view.
            NavigateToView("PlannedMaintenance", "LubeOilUpdateAdjustmentView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToSubmitLubeOilMonthlyReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.LubeOilNavigationParameter parameter)
        {
            // Passes the lube oil parameter to the view for submitting the monthly report.
            NavigateToView("PlannedMaintenance", "SubmitLubeOilMonthlyReportView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToApproveLubeOilMonthlyReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.LubeOilNavigationParameter parameter)
        {
            // Passes the lube oil parameter to the view for approving the monthly report.
            NavigateToView("PlannedMaintenance", "ApproveLubeOilMonthlyReportView", navigationContext, parameter);
        }
    }
}
