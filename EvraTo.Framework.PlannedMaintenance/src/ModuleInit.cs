/*
 * Registers the planned-maintenance module with the host framework. GetModuleInfo returns the
 * module's name, an icon built from a resource key, and a literal false. RegisterViews makes one
 * RegisterView call per screen or dialog on the IModuleService it receives. Each call passes the
 * module name and then a string key, with the view type and, in most calls, a view-model type as
 * generic arguments. The class has no fields, so anything the registrations build up is held by
 * the service, not here. The using directives let most types be written unqualified; types from
 * namespaces that are not imported are spelled relative to this namespace or in full.
 */
using Unity;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using SD.LLBLGen.Pro.ORMSupportClasses;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.PlannedMaintenance.View;
using EvraTo.Framework.PlannedMaintenance.View.Start;
using EvraTo.Framework.PlannedMaintenance.View.Start.Jobs;
using EvraTo.Framework.PlannedMaintenance.View.Start.SystemArea;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder;
using EvraTo.Framework.PlannedMaintenance.View.Start.Spares;
using EvraTo.Framework.PlannedMaintenance.View.Start.Spares.InventoryUpdate;
using EvraTo.Framework.PlannedMaintenance.View.Start.Spares.InventoryUpdateByComponent;
using EvraTo.Framework.PlannedMaintenance.View.Start.UnplannedWorkOrder;
using EvraTo.Framework.PlannedMaintenance.View.Start.VesselService;
using EvraTo.Framework.PlannedMaintenance.View.Start.WorkBasket;
using EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrder;
using EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrder.NonCBMJobs;
using EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrderPlanning;
using EvraTo.Framework.PlannedMaintenance.View.Start.WorkHistory;
using EvraTo.Framework.PlannedMaintenance.View.Start.WOAwaitingApproval;
using EvraTo.Framework.PlannedMaintenance.View.Start.WOPendingRequest;
using EvraTo.Framework.PlannedMaintenance.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Jobs;
using EvraTo.Framework.PlannedMaintenance.View.Start.AddEditComponent;
using EvraTo.Framework.PlannedMaintenance.View.Start.SpareForecast;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.SpareForecast;
using EvraTo.Framework.PlannedMaintenance.View.Start.AddGoodsReceipt;
using EvraTo.Framework.PlannedMaintenance.View.Start.Orders;
using EvraTo.Framework.PlannedMaintenance.View.Start.Attachments;
using EvraTo.Framework.PlannedMaintenance.View.Start.RoundsWorkOrder;
using EvraTo.Framework.PlannedMaintenance.View.Start.Certificates;
using EvraTo.Framework.PlannedMaintenance.View.Start.ViewOrder.UniqueIdentifier;
using EvraTo.Framework.PlannedMaintenance.View.Start.CopySpares;
using EvraTo.Framework.PlannedMaintenance.View.Start.AttachSupplier;
using EvraTo.Framework.PlannedMaintenance.View.Start.MoveSpares;
using EvraTo.Framework.PlannedMaintenance.View.Start.ViewOrder;
using EvraTo.Framework.PlannedMaintenance.View.Start.PendingRequests.ComponentRequests;
using EvraTo.Framework.PlannedMaintenance.View.Start.PendingRequests.JobRequests;
using EvraTo.Framework.PlannedMaintenance.View.Start.PendingRequests.JobRequests.ProcessJobRequest;
using EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrder.EditJob;
using EvraTo.Framework.PlannedMaintenance.View.Start.WorkBasket.MapJsa;
using EvraTo.Framework.PlannedMaintenance.View.Start.RescheduleWorkOrder.LinkJobs;
using EvraTo.Framework.PlannedMaintenance.View.Start.RescheduleWorkOrder.LinkJsa;
using EvraTo.Framework.PlannedMaintenance.View.Start.ReportWorkDone;
using EvraTo.Framework.PlannedMaintenance.View.Start.Spares.InventoryValueReport;
using EvraTo.Framework.PlannedMaintenance.View.Start.RescheduleWorkOrder.ShipsWorkOrder;
using EvraTo.Framework.PlannedMaintenance.View.Start.ManageParameters;
using EvraTo.Framework.PlannedMaintenance.View.Start.RescheduleWorkOrder;
using EvraTo.Framework.PlannedMaintenance.View.Start.Spares.Barcode;
using EvraTo.Framework.PlannedMaintenance.View.Start.PlannedFor;
using EvraTo.Framework.PlannedMaintenance.View.Start.PostponeWO;
using EvraTo.Framework.PlannedMaintenance.View.Start.Reports;
using EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrderReschedule;
using EvraTo.Framework.PlannedMaintenance.View.Start.ViewParameterPerformance;
using EvraTo.Framework.PlannedMaintenance.View.Start.Spares.UniqueIdentifier;
using EvraTo.Framework.PlannedMaintenance.View.Start.SelectCatalogue;
using EvraTo.Framework.PlannedMaintenance.View.Start.Component.LandingBasket;
using EvraTo.Framework.PlannedMaintenance.View.Start.ComponentCounter;
using EvraTo.Framework.PlannedMaintenance.View.Start.ComponentCounter.UpdatePreviousReading;
using EvraTo.Framework.PlannedMaintenance.View.Start.CompleteWorkOrder;
using EvraTo.Framework.PlannedMaintenance.View.Start.QRCode;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ManageLocations;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ViewParameterPerformance;
using EvraTo.Framework.PlannedMaintenance.View.Start.CreateVesselRequisition;
using EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning;
using EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning.Add;
using EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning.Dashboard;
using EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning.MyWorkOrders;
using EvraTo.Framework.PlannedMaintenance.View.Start.VesselEPermit;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.VesselEPermit;
using EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning.ApprovalViews;
using EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning.History;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel.NonCBMJobs;
using EvraTo.Framework.PlannedMaintenance.View.Start.AwaitingGroupTechnicalApproval;
using EvraTo.Framework.PlannedMaintenance.View.Start.LubeOil;
using EvraTo.Framework.PlannedMaintenance.View.Start.ImageEditor;
using EvraTo.Framework.PlannedMaintenance.View.Start.ManageLocations;
using EvraTo.Framework.PlannedMaintenance.View.Start.LubeOilConsumption;
using EvraTo.Framework.PlannedMaintenance.View.Start.DashBoard;
using EvraTo.Framework.PlannedMaintenance.View.Start.Spares.GlobalSearch;

namespace EvraTo.Framework.PlannedMaintenance
{
    /// <summary>
    /// Derives from BaseModuleInit and overrides two members, GetModuleInfo and RegisterViews. It
    /// declares no fields of its own, so the only object it changes is the IModuleService passed
    /// into RegisterViews.
    /// </summary>
    public class ModuleInit : BaseModuleInit
    {
        /// <summary>
        /// Describes the module to the host: its name, plus an icon built from the
        /// "PlannedMaintenanceGeometry" resource key. That resource must exist wherever the icon is
        /// resolved.
        /// </summary>
        protected override ModuleInfo GetModuleInfo()
        {

            // A new ModuleInfo and a new ResourceIcon are built on every call, because the class
            // has no field to cache them. The third constructor argument is the literal false,
            // fixed here and not driven by any input.
            return new ModuleInfo("PlannedMaintenance", new ResourceIcon("PlannedMaintenanceGeometry"), false);
        }

        /// <summary>
        /// Every registration passes "PlannedMaintenance" as its first argument, the same string
        /// GetModuleInfo uses as the module name. If that name changes, every registration here has
        /// to change with it.
        /// </summary>
        public override void RegisterViews(IModuleService moduleService)
        {


            // Registrations with a single type argument pair the view with no view model here.
            // Anything such a view binds to has to come from somewhere else.
            moduleService.RegisterView<StartView>("PlannedMaintenance", "PlannedMaintenanceStartView");
            // Types written as View.Start... or ViewModel.Start... are resolved relative to this
            // namespace. Their own namespaces are not imported above.
            moduleService.RegisterView<View.Start.Controls.ImageViewerNavigationView, ViewModel.Start.Controls.ImageViewerNavigationViewModel>("PlannedMaintenance", "ImageViewerNavigationView");
            // The view type is unqualified, so it has to resolve through one of the imported
            // namespaces. Its view model is written out in full, and ViewModel.Start.VesselService
            // has no import. The listing and listing-tree registrations further down pair with
            // view models from that same namespace.
            moduleService.RegisterView<AddVesselServiceNavigationView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.VesselService.AddVesselServiceNavigationViewModel>("PlannedMaintenance", "AddVesselServiceNavigationView");
            // No PurchaseBasket namespace is imported, so both types are written relative to this
            // namespace. MergePurchaseBasketItemView, registered near the end of the method, takes
            // its view and view model from these same two namespaces.
            moduleService.RegisterView<View.Start.PurchaseBasket.PurchaseBasketNavigationView, ViewModel.Start.PurchaseBasket.PurchaseBasketNavigationViewModel>("PlannedMaintenance", "PurchaseBasketNavigationView");
            // UpdateCertificates is a child of the Orders namespace. The Orders import brings in
            // only types declared directly in Orders, not those in its child namespaces, so both
            // halves of this pairing need the longer path.
            moduleService.RegisterView<View.Start.Orders.UpdateCertificates.UpdateCertificateNavigationView, ViewModel.Start.Orders.UpdateCertificates.UpdateCertificateNavigationViewModel>("PlannedMaintenance", "UpdateCertificateNavigationView");
            // VesselServiceListingView is unqualified. Its view model is written relative to this
            // namespace, while the add-service view model above is written in full. Both forms
            // reach the same ViewModel.Start.VesselService namespace.
            moduleService.RegisterView<VesselServiceListingView, ViewModel.Start.VesselService.VesselServiceListingViewModel>("PlannedMaintenance",
                "VesselServiceListingView");
            // The AddJobs views here have no view model paired in this call.
            moduleService.RegisterView<View.Start.AddJobs.JobResourceView>("PlannedMaintenance",
                 "JobResourceView");
            // DuplicateSpareView is qualified under View.Start.Spares even though that namespace
            // is imported. The qualified form names the same type, and it stays unambiguous if
            // another imported namespace ever declares a type of the same name.
            moduleService.RegisterView<View.Start.Spares.DuplicateSpareView>("PlannedMaintenance",
                 "DuplicateSpareView");

            // Among the AddJobs views, only the file-attachment and HSE-assessment navigation
            // views registered further down are paired with view models. This one and the
            // fuel-parameter view that follows carry only the view type.
            moduleService.RegisterView<View.Start.AddJobs.EditCbmStandardsView>("PlannedMaintenance",
                "EditCbmStandardsView");

            // The key is the view's type name written as a literal string. Renaming the class does
            // not change the key, and changing the key does not rename the class.
            moduleService.RegisterView<View.Start.AddJobs.AddFuelParameterNavigationView>("PlannedMaintenance",
                 "AddFuelParameterNavigationView");

            // VesselViewOrderDetailsView is unqualified, so it must match exactly one type across
            // the imported namespaces. If two imported namespaces ever declare that name, this
            // call becomes an ambiguous reference and will not compile until it is qualified.
            moduleService.RegisterView<VesselViewOrderDetailsView>("PlannedMaintenance",
                                            "VesselViewOrderDetailsView");

            // VesselOrdersView is qualified although View.Start.Orders is imported, and it has no
            // view model here. The other Orders screens, such as ManifestReportView,
            // PendingFreightOrdersView and OrderDetailsReportView, are each paired with an Orders
            // view model.
            moduleService.RegisterView<View.Start.Orders.VesselOrdersView>("PlannedMaintenance",
                                            "VesselOrdersView");

            // These names are fully qualified because other namespaces imported above hold
            // similarly named reschedule and reopen types.
            moduleService.RegisterView<EvraTo.Framework.PlannedMaintenance.View.Start.WorkBasket.ReopenRescheduleDialogView>("PlannedMaintenance",
                "ReopenRescheduleDialogView");

            // This work-order description view takes no view model. UpdateJobDescriptionView,
            // further down, is paired with a ReportWorkDone view model under a different key. The
            // two are separate registrations.
            moduleService.RegisterView<UpdateWorkOrderDescriptionView>("PlannedMaintenance",
               "UpdateWorkOrderDescriptionView");



            // This reopen navigation view has no view model in this call. It is a separate key
            // from ReopenRescheduleDialogView above and from ReopenRescheduleNavigationView
            // further down, which pairs with a RescheduleWorkOrder view model.
            moduleService.RegisterView<ReopenWorkOrderNavigationView>("PlannedMaintenance",
                            "ReopenWorkOrderNavigationView");

            // WorkBasketView is registered with only the view type. Its job-details,
            // survey-schedule, standing-orders, required-spares, awaiting-approval and
            // inactive-component screens are each paired with a view model from
            // ViewModel.Start.WorkBasket.
            moduleService.RegisterView<WorkBasketView>("PlannedMaintenance",
                         "WorkBasketView");

            // The wizard itself gets no view-model argument. The documents, HSE add/edit,
            // guidelines, image-viewer and remarks-history dialogs registered below take their
            // view models from ViewModel.Start.ReportWorkDone, which has no import and so is
            // written relative to this namespace.
            moduleService.RegisterView<ReportWorkDoneWizardView>("PlannedMaintenance", "ReportWorkDoneWizardView");
            // ViewModel.Start.WorkBasket is not imported, so this view model and every other
            // WorkBasket view model in the method is named with its namespace. The view type is
            // unqualified.
            moduleService.RegisterView<WorkBasketJobDetailsView, ViewModel.Start.WorkBasket.WorkBasketJobDetailsViewModel>("PlannedMaintenance", "WorkBasketJobDetailsView");

            // The views in this group come from the ReportWorkDone namespace. AddPartView is the
            // exception on the view-model side: it is paired with AddPartViewModel from the
            // AddParts namespace.
            moduleService.RegisterView<View.Start.ReportWorkDone.DocumentsAddView, ViewModel.Start.ReportWorkDone.DocumentsAddViewModel>("PlannedMaintenance",
                "DocumentsAddView");
            // The view lives under ReportWorkDone, but its view model comes from
            // ViewModel.Start.AddParts.
            moduleService.RegisterView<View.Start.ReportWorkDone.AddPartView, ViewModel.Start.AddParts.AddPartViewModel>("PlannedMaintenance",
                "AddPartView");

            // This HSE add/edit form is one of three HSE assessment registrations. The other two
            // are HseAssessmentView from the HSEAssessment namespaces and
            // RelatedJobHseAssessmentView from ReportWorkDone. Each has its own key.
            moduleService.RegisterView<View.Start.ReportWorkDone.HseAssessmentAddEditView, ViewModel.Start.ReportWorkDone.HseAssessmentAddEditViewModel>("PlannedMaintenance",
                "HseAssessmentAddEditView");
            // JobsView is registered without a view model, although ViewModel.Start.Jobs is
            // imported. That namespace supplies the retrieve-jobs, trigger, and mapped tools and
            // certificates view models paired further down.
            moduleService.RegisterView<JobsView>("PlannedMaintenance", "JobsView");

            // This AddJobs copy view is keyed CopyDescriptionView. The AddEditJob dialog further
            // down is keyed CopyDescriptionDialogView, so a lookup by one key never reaches the
            // other screen.
            moduleService.RegisterView<View.Start.AddJobs.CopyDescriptionView>("PlannedMaintenance", "CopyDescriptionView");

            // SparesView is unqualified and has no view model. SparesAddEditView, a few calls
            // down, is registered the same way.
            moduleService.RegisterView<SparesView>("PlannedMaintenance", "SparesView");


            moduleService.RegisterView<View.Start.AddJobs.MapComponentView>("PlannedMaintenance", "MapComponentView");
            moduleService.RegisterView<View.Start.AddJobs.SystemAreaTreeView>("PlannedMaintenance", "SystemAreaTreeView");
            // The view model is written relative to this namespace even though
            // ViewModel.Start.Spares is imported. The relative form and the unqualified form would
            // name the same type.
            moduleService.RegisterView<AdjustStockView, ViewModel.Start.Spares.AdjustStockViewModel>("PlannedMaintenance", "AdjustStockView");

            moduleService.RegisterView<SparesAddEditView>("PlannedMaintenance", "SparesAddEditView");
            // The key and the view are named MapJobView, but the view model is
            // MapJobWizardViewModel. A rename on either side has to be mirrored in this pairing.
            // MapJobsToComponentView, later in the method, comes from the same two MapJob
            // namespaces.
            moduleService.RegisterView<View.Start.MapJob.MapJobView, ViewModel.Start.MapJob.MapJobWizardViewModel>("PlannedMaintenance", "MapJobView");

            // CloneResourceView is the last AddJobs view registered without a view model. The two
            // AddJobs navigation views that follow do carry one.
            moduleService.RegisterView<View.Start.AddJobs.CloneResourceView>("PlannedMaintenance",
                 "CloneResourceView");


            // View.Start.AddEditComponent.SubTabView is not imported, because the AddEditComponent
            // import does not reach its children, so the view is qualified. Of all the SubTabView
            // registrations in the method, this is the only one with no view model.
            moduleService.RegisterView<View.Start.AddEditComponent.SubTabView.AddSparesDialogView>("PlannedMaintenance", "AddSparesDialogView");
          

            // No ComponentGrouping namespace is imported, so the view is qualified. It is
            // registered without a view-model type argument.
            moduleService.RegisterView<View.Start.ComponentGrouping.ComponentGroupingView>("PlannedMaintenance",
                 "ComponentGroupingView");

            // This navigation view and the HSE one that follows take view models from
            // ViewModel.Start.AddJobs, which is written relative to this namespace because it has
            // no import.
            moduleService.RegisterView<View.Start.AddJobs.JobFileAttachmentNavigationView, ViewModel.Start.AddJobs.JobFileAttachmentNavigationViewModel>("PlannedMaintenance",
                "JobFileAttachmentNavigationView");

            moduleService.RegisterView<View.Start.AddJobs.JobHseAssessmentNavigationView, ViewModel.Start.AddJobs.JobHseAssessmentNavigationViewModel>("PlannedMaintenance",
                "JobHseAssessmentNavigationView");
            // The counter views are unqualified. ViewModel.Start.ComponentCounter is not imported,
            // so each counter view model is named with its namespace, here in relative form and in
            // the following calls in full. The reset-meter, broken-data, calibration and report
            // registrations further down use that view-model namespace too.
            moduleService.RegisterView<ComponentCounterView, ViewModel.Start.ComponentCounter.ComponentCounterViewModel>("PlannedMaintenance",
               "ComponentCounterView");

            moduleService.RegisterView<ComponentCounterEditView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ComponentCounter.ComponentCounterEditViewModel>("PlannedMaintenance",
               "ComponentCounterEditView");

            // The update-readings view is a separate key from ComponentCounterEditView above, and
            // each has its own view model from the same ComponentCounter namespace.
            moduleService.RegisterView<ComponentCounterUpdateReadingsView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ComponentCounter.ComponentCounterUpdateReadingsViewModel>("PlannedMaintenance",
               "ComponentCounterUpdateReadingsView");

            // Both the component listing and the component editor are registered below. The editor
            // is reached through the key "ComponentAddEditView".
            moduleService.RegisterView<View.Start.Component.ComponentView, ViewModel.Start.Component.ComponentViewModel>("PlannedMaintenance", "ComponentView");
            // This key does not match the view's type name, ComponentAddEditNavigationView.
            // Callers use "ComponentAddEditView", so renaming the class does not change how the
            // screen is found.
            moduleService.RegisterView<ComponentAddEditNavigationView, ViewModel.Start.AddEditComponent.ComponentAddEditNavigationViewModel>("PlannedMaintenance",
                "ComponentAddEditView");

            // Only the SubTabViewModel children of ViewModel.Start.AddEditComponent are imported,
            // not that namespace itself. This view model is therefore written in full, as are the
            // search-and-link, map-jobs and assigned-components view models.
            moduleService.RegisterView<StaffDetailsDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.StaffDetailsDialogViewModel>(
               "PlannedMaintenance", "StaffDetailsDialogView");

            // The search-and-link dialog and MapJobsDialogView further down both pair with
            // AddEditComponent view models under separate keys.
            moduleService.RegisterView<SearchAndLinkJobsDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SearchAndLinkJobsDialogViewModel>(
               "PlannedMaintenance", "SearchAndLinkJobsDialogView");

            // This tree view is one of several system-area trees with their own keys, along with
            // SystemAreaTreeView from AddJobs, SparesSystemAreaTreeView, and
            // SystemAreaTreeDialogView from AddEditJob.
            moduleService.RegisterView<ComponentCategorySystemAreaTreeView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.SystemArea.ComponentCategorySystemAreaTreeViewModel>(
              "PlannedMaintenance", "ComponentCategorySystemAreaTreeView");

            // BulkImportView pairs with a Spares view model. BulkImportSummaryView and
            // BulkSpareImportBeyondMaxLengthView, near the end of the method, take their view
            // models from the same ViewModel.Start.Spares namespace under their own keys.
            moduleService.RegisterView<BulkImportView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares.BulkImportViewModel>(
              "PlannedMaintenance", "BulkImportView");

            // FindSparesView is separate from GlobalPartsSearchDialogView, registered later, which
            // pairs with a view model from the Spares.GlobalSearch child namespace.
            moduleService.RegisterView<FindSparesView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares.FindSparesViewModel>(
             "PlannedMaintenance", "FindSparesView");
            // AddMultipleLocationsViewModel is unqualified, so it resolves through the imported
            // ManageLocations view-model namespace.
            moduleService.RegisterView<AddMultipleLocationsView, AddMultipleLocationsViewModel>(
             "PlannedMaintenance", "AddMultipleLocationsView");
            // View.Start.LinkSpare is not imported, so the view is qualified. No view model is
            // passed.
            moduleService.RegisterView<View.Start.LinkSpare.LinkSpareView>("PlannedMaintenance",
                 "LinkSpareView");

            // The view type is unqualified. Its view model comes from
            // ViewModel.Start.ReportWorkDone, so this screen shares a view-model namespace with
            // the report-work-done dialogs rather than with the work-order description view above.
            moduleService.RegisterView<UpdateJobDescriptionView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone.UpdateJobDescriptionViewModel>("PlannedMaintenance",
                "UpdateJobDescriptionView");

            // WorkOrderView is registered with only its view type, although
            // ViewModel.Start.WorkOrder is imported.
            moduleService.RegisterView<WorkOrderView>("PlannedMaintenance", "WorkOrderView");

            // Reschedule screens are spread across several view-model namespaces. This navigation
            // view pairs with RescheduleWorkOrder, the reschedule wizard pairs with
            // WorkOrderReschedule, RescheduleWorkNavigationView pairs with WorkOrder.NonCBMJobs,
            // and RescheduleViaMocView pairs with RescheduleViaMOC. Each is a distinct key.
            moduleService.RegisterView<RescheduleWorkOrderNavigationView, ViewModel.Start.RescheduleWorkOrder.RescheduleWorkOrderNavigationViewModel>("PlannedMaintenance",
                "RescheduleWorkOrderNavigationView");

            // The pending-request and awaiting-approval navigation views are unqualified. Their
            // view models are qualified relative to this namespace because neither view-model
            // namespace is imported.
            moduleService.RegisterView<WOPendingRequestsNavigationView, ViewModel.Start.WOPendingRequest.WOPendingRequestsNavigationViewModel>("PlannedMaintenance",
                "WOPendingRequestsNavigationView");
            moduleService.RegisterView<WOAwaitingApprovalNavigationView, ViewModel.Start.WOAwaitingApproval.WOAwaitingApprovalNavigationViewModel>("PlannedMaintenance",
                "WOAwaitingApprovalNavigationView");
            moduleService.RegisterView<RelatedJobHseAssessmentView, ViewModel.Start.ReportWorkDone.RelatedJobHseAssessmentViewModel>("PlannedMaintenance",
                "RelatedJobHseAssessmentView");

            // The namespace segment is spelled HSEAssessment while the type names use Hse. Both
            // spellings have to be kept exactly as written, or the names stop resolving. Neither
            // namespace is imported.
            moduleService.RegisterView<View.Start.HSEAssessment.HseAssessmentView, ViewModel.Start.HSEAssessment.HseAssessmentViewModel>("PlannedMaintenance",
                "HseAssessmentView");
            // This approval view pairs with a RescheduleWorkOrder view model written in full, the
            // same view-model namespace as RescheduleWorkOrderNavigationView above.
            moduleService.RegisterView<ApproveRescheduleWorkOrderView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RescheduleWorkOrder.ApproveRescheduleWorkOrderViewModel>(
                "PlannedMaintenance", "ApproveRescheduleWorkOrderView");
            // The requisition wizard carries no view model. The dialogs for order history,
            // suggested lines, add component, notes, order lines, new part, catalogue and
            // previously-serviced items each pair with a view model from
            // ViewModel.Start.CreateVesselRequisition.
            moduleService.RegisterView<CreateRequisitionWizardView>("PlannedMaintenance",
                            "CreateRequisitionWizardView");

            // "SupportingDocumentsAddView" is paired with SupportingDocumentNavigationViewModel.
            // The view and view-model names differ in both the singular/plural form and the
            // suffix.
            moduleService.RegisterView<SupportingDocumentsAddView, ViewModel.Start.CreateVesselRequisition.SupportingDocumentNavigationViewModel>("PlannedMaintenance",
                            "SupportingDocumentsAddView");

            // The set-default-location and location-details views further down also take their
            // view models from ViewModel.Start.AddGoodsReceipt, under their own keys.
            moduleService.RegisterView<AddGoodsReceiptWizardView, ViewModel.Start.AddGoodsReceipt.AddGoodsReceiptWizardViewModel>("PlannedMaintenance",
                 "AddGoodsReceiptWizardView");

            // ManifestReportView pairs with a view model from ViewModel.Start.Orders. That
            // namespace has no import, so each Orders view model in the method is named with its
            // namespace.
            moduleService.RegisterView<ManifestReportView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Orders.ManifestReportViewModel>("PlannedMaintenance",
                "ManifestReportView");

            // Neither the work-history list nor the details view below is given a view model. The
            // rounds, certificates and rejected-report dialogs registered later are paired with
            // ViewModel.Start.WorkHistory view models.
            moduleService.RegisterView<WorkHistoryView>("PlannedMaintenance",
              "WorkHistoryView");
            moduleService.RegisterView<WorkHistoryDetailsView>("PlannedMaintenance",
               "WorkHistoryDetailsView");


            // SelectComponentView and UnplannedWorkOrderView both take view models from
            // ViewModel.Start.UnplannedWorkOrder, written relative to this namespace. This
            // SelectComponentView key is distinct from InventoryUpdateSelectComponentView further
            // down.
            moduleService.RegisterView<SelectComponentView, ViewModel.Start.UnplannedWorkOrder.SelectComponentViewModel>(
                  "PlannedMaintenance", "SelectComponentView");
            moduleService.RegisterView<UnplannedWorkOrderView, ViewModel.Start.UnplannedWorkOrder.UnplannedWorkOrderViewModel>(
                    "PlannedMaintenance", "UnplannedWorkOrderView");

            // StockDetailsView and AddInventoryStockSearchView pair with InventoryUpdate view
            // models. InventoryUpdateLocationView, after them, is registered without one.
            moduleService.RegisterView<StockDetailsView, ViewModel.Start.Spares.InventoryUpdate.StockDetailsViewModel>(
                    "PlannedMaintenance", "StockDetailsView");

            moduleService.RegisterView<AddInventoryStockSearchView, ViewModel.Start.Spares.InventoryUpdate.AddInventoryStockSearchViewModel>(
                    "PlannedMaintenance", "AddInventoryStockSearchView");
            moduleService.RegisterView<InventoryUpdateLocationView>(
                   "PlannedMaintenance", "InventoryUpdateLocationView");
            // ImageEditorView is unqualified, while ViewModel.Start.ImageEditor is not imported,
            // so its view model is qualified.
            moduleService.RegisterView<ImageEditorView, ViewModel.Start.ImageEditor.ImageEditorViewModel>(
                   "PlannedMaintenance", "ImageEditorView");

            // The edit view here and SupportingDocumentsAddView above both pair with
            // CreateVesselRequisition view models. SupportingDocumentsAddEditView, further down,
            // pairs with an Attachments view model instead. The three are separate keys.
            moduleService.RegisterView<SupportingDocumentsEditView, ViewModel.Start.CreateVesselRequisition.SupportingDocumentsEditViewModel>("PlannedMaintenance",
                            "SupportingDocumentsEditView");
            moduleService.RegisterView<OrderHistoryView, ViewModel.Start.CreateVesselRequisition.OrderHistoryViewModel>("PlannedMaintenance",
                            "OrderHistoryView");
            moduleService.RegisterView<SuggestedOrderLineView, ViewModel.Start.CreateVesselRequisition.SuggestedOrderLineViewModel>("PlannedMaintenance",
                            "SuggestedOrderLineView");
            moduleService.RegisterView<AddComponentView, ViewModel.Start.CreateVesselRequisition.AddComponentViewModel>("PlannedMaintenance",
                            "AddComponentView");

            // The by-component inventory screen itself takes no view model. The
            // add-part-to-location and select-component screens that follow pair with view models
            // from ViewModel.Start.Spares.InventoryUpdateByComponent, written in full.
            moduleService.RegisterView<InventoryUpdateByComponentView>("PlannedMaintenance",
                "InventoryUpdateByComponentView");
            moduleService.RegisterView<AddPartToLocationView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares.InventoryUpdateByComponent.AddPartToLocationViewModel>("PlannedMaintenance",
              "AddPartToLocationView");
            moduleService.RegisterView<InventoryUpdateSelectComponentView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares.InventoryUpdateByComponent.InventoryUpdateSelectComponentViewModel>(
             "PlannedMaintenance", "InventoryUpdateSelectComponentView");
            // SearchComponentDialogView and SearchSpareComponentTreeDialogView, registered later,
            // are separate keys. Both pair with CreateVesselRequisition view models.
            moduleService.RegisterView<SearchComponentDialogView, ViewModel.Start.CreateVesselRequisition.SearchComponentDialogViewModel>(
              "PlannedMaintenance", "SearchComponentDialogView");
            moduleService.RegisterView<AddNotesView, ViewModel.Start.CreateVesselRequisition.AddNotesViewModel>("PlannedMaintenance",
                            "AddNotesView");
            // This freight-orders view pairs with an Orders view model. PendingOrdersView, further
            // down, pairs with a Spares view model under a different key.
            moduleService.RegisterView<PendingFreightOrdersView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Orders.PendingFreightOrdersViewModel>("PlannedMaintenance",
                "PendingFreightOrdersView");

            moduleService.RegisterView<VesselGuidelinesDialogView, ViewModel.Start.ReportWorkDone.VesselGuidelinesDialogViewModel>("PlannedMaintenance",
                "VesselGuidelinesDialogView");
            moduleService.RegisterView<AddOrderLineView, ViewModel.Start.CreateVesselRequisition.AddOrderLineViewModel>("PlannedMaintenance",
                            "AddOrderLineView");
            // FreightDetailView is qualified under View.Start.ViewFreightOrder, a namespace with
            // no import. Its view model is written in full.
            moduleService.RegisterView<View.Start.ViewFreightOrder.FreightDetailView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ViewFreightOrder.FreightDetailViewModel>("PlannedMaintenance",
                "FreightDetailView");


            // This image viewer is separate from ImageViewerNavigationView, which was registered
            // earlier under its own key and view model.
            moduleService.RegisterView<ImageViewerView, ViewModel.Start.ReportWorkDone.ImageViewerViewModel>("PlannedMaintenance", "ImageViewerView");

            moduleService.RegisterView<AddNewPartView, ViewModel.Start.CreateVesselRequisition.AddNewPartViewModel>("PlannedMaintenance",
                            "AddNewPartView");
            // The rotation listing view and the add-rotation view after it both come from
            // ComponentRotation namespaces that are not imported, so all four type names are
            // qualified.
            moduleService.RegisterView<View.Start.ComponentRotation.ComponentRotationListingView, ViewModel.Start.ComponentRotation.ComponentRotationListingViewModel>("PlannedMaintenance",
                "ComponentRotationListingView");
            moduleService.RegisterView<View.Start.ComponentRotation.AddComponentRotationView, ViewModel.Start.ComponentRotation.AddComponentRotationViewModel>("PlannedMaintenance",
               "AddComponentRotationView");
            // These location types are unqualified and resolve through the imported
            // ManageLocations namespaces. Add any new type from that area to those namespaces, or
            // qualify it.
            moduleService.RegisterView<ManageLocationView, ManageLocationViewModel>("PlannedMaintenance",
               "ManageLocationView");

            // The map, add and edit inventory-location views and their view models are
            // unqualified, like ManageLocationView above, and depend on the imported
            // ManageLocations namespaces.
            moduleService.RegisterView<MapInventoryLocationView, MapInventoryLocationViewModel>("PlannedMaintenance",
              "MapInventoryLocationView");

            moduleService.RegisterView<AddInventoryLocationView, AddInventoryLocationViewModel>("PlannedMaintenance",
              "AddInventoryLocationView");

            moduleService.RegisterView<EditInventoryLocationView, EditInventoryLocationViewModel>("PlannedMaintenance",
             "EditInventoryLocationView");

            // ReportForm, singular, is a different namespace from the ReportForms namespace used
            // by the report-forms screens below, and from ReportEform used near the end. None of
            // the three is imported.
            moduleService.RegisterView<View.Start.ReportForm.ViewReportFormNavigationView, ViewModel.Start.ReportForm.ViewReportFormNavigationViewModel>("PlannedMaintenance",
               "ViewReportFormNavigationView");

            moduleService.RegisterView<SetDefaultLocationView, ViewModel.Start.AddGoodsReceipt.SetDefaultLocationViewModel>("PlannedMaintenance",
             "SetDefaultLocationView");

            // RescheduleWorkNavigationView is unqualified. Its view model lives in
            // ViewModel.Start.WorkOrder.NonCBMJobs, which is written relative to this namespace
            // here although it is not among the imports.
            moduleService.RegisterView<RescheduleWorkNavigationView, ViewModel.Start.WorkOrder.NonCBMJobs.RescheduleWorkNavigationViewModel>("PlannedMaintenance",
               "RescheduleWorkNavigationView");

            // The CBM popups are qualified under WorkOrder.CBMJobs. The WorkOrder import does not
            // reach that child namespace, and the view-model side has no import for it either.
            moduleService.RegisterView<View.Start.WorkOrder.CBMJobs.ConditionalTriggerPopupView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder.CBMJobs.ConditionalTriggerPopupViewModel>(
               "PlannedMaintenance", "ConditionalTriggerPopupView");

            moduleService.RegisterView<View.Start.WorkOrder.CBMJobs.MeasurementStandardPopupView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder.CBMJobs.MeasurementStandardPopupViewModel>(
               "PlannedMaintenance", "MeasurementStandardPopupView");
            // AttachmentsNavigationView is unqualified. Its view model and the one for
            // SupportingDocumentsAddEditView further down both come from
            // ViewModel.Start.Attachments.
            moduleService.RegisterView<AttachmentsNavigationView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Attachments.AttachmentsNavigationViewModel>(
               "PlannedMaintenance", "AttachmentsNavigationView");

            // ReportFormsView, the master-system tree, the map view and the reassign view are four
            // separate keys. Each pairs with a view model from ViewModel.Start.ReportForms.
            moduleService.RegisterView<View.Start.ReportForms.ReportFormsView, ViewModel.Start.ReportForms.ReportFormsViewModel>("PlannedMaintenance", "ReportFormsView");
            moduleService.RegisterView<View.Start.ReportForms.ReportFormsMasterSystemTreeView, ViewModel.Start.ReportForms.ReportFormsMasterSystemTreeViewModel>("PlannedMaintenance",
                "ReportFormsMasterSystemTreeView");

            moduleService.RegisterView<View.Start.ReportForms.MapReportFormsView, ViewModel.Start.ReportForms.MapReportFormsViewModel>("PlannedMaintenance",
                           "MapReportFormsView");
            // This add/edit key is the third supporting-documents registration, after
            // SupportingDocumentsAddView and SupportingDocumentsEditView. Only this one pairs with
            // an Attachments view model.
            moduleService.RegisterView<SupportingDocumentsAddEditView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Attachments.SupportingDocumentsAddEditViewModel>("PlannedMaintenance",
                 "SupportingDocumentsAddEditView");

            moduleService.RegisterView<LocationDetailsView, ViewModel.Start.AddGoodsReceipt.LocationDetailsViewModel>("PlannedMaintenance",
                "LocationDetailsView");

            // SparesSystemAreaTreeView pairs with a view model from ViewModel.Start.Spares,
            // written in full.
            moduleService.RegisterView<SparesSystemAreaTreeView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares.SparesSystemAreaTreeViewModel>(
                "PlannedMaintenance", "SparesSystemAreaTreeView");

            moduleService.RegisterView<View.Start.ReportForms.ReassignReportFormsView, ViewModel.Start.ReportForms.ReassignReportFormsViewModel>("PlannedMaintenance",
                              "ReassignReportFormsView");
            // View.Start.Component is not imported. The only Component child namespace with an
            // import is LandingBasket, so CopyComponentView, RetrieveComponentView,
            // FixEquipmentCodeCountView and ImportComponentView are all qualified.
            moduleService.RegisterView<View.Start.Component.CopyComponentView, ViewModel.Start.Component.CopyComponentViewModel>("PlannedMaintenance", "CopyComponentView");

            moduleService.RegisterView<PreviouslyServicedView, ViewModel.Start.CreateVesselRequisition.PreviouslyServicedViewModel>("PlannedMaintenance",
                "PreviouslyServicedView");

            // "Dailogue" is spelled this way in the key and in both type names. Callers must use
            // the same spelling.
            moduleService.RegisterView<View.Start.AddEditComponent.SubTabView.NonCBMJobs.AddEditStaffDailogueView, ViewModel.Start.AddEditComponent.SubTabViewModel.NonCBMJobs.AddEditStaffDailogueViewModel>("PlannedMaintenance",
                         "AddEditStaffDailogueView");

            // Neither ChangeResponsibility namespace is imported, so both the view and its view
            // model are qualified.
            moduleService.RegisterView<View.Start.ChangeResponsibility.ChangeResponsibilityView, ViewModel.Start.ChangeResponsibility.ChangeResponsibilityViewModel>("PlannedMaintenance",
                "ChangeResponsibilityView");
            // The component, jobs and spares retrieval screens are three keys. Their view models
            // come from the Component, Jobs and Spares view-model namespaces respectively.
            moduleService.RegisterView<View.Start.Component.RetrieveComponentView, ViewModel.Start.Component.RetrieveComponentViewModel>("PlannedMaintenance", "RetrieveComponentView");
            moduleService.RegisterView<RetrieveJobsView, ViewModel.Start.Jobs.RetrieveJobsViewModel>("PlannedMaintenance", "RetrieveJobsView");
            // The view model paired with this view is RetrieveSparesDetails, not a type ending in
            // ViewModel. Keep this pairing if the spares retrieval types are renamed.
            moduleService.RegisterView<RetrieveSparesView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares.RetrieveSparesDetails>("PlannedMaintenance", "RetrieveSparesView");
            moduleService.RegisterView<View.Start.MapJob.MapJobsToComponentView, ViewModel.Start.MapJob.MapJobsToComponentViewModel>("PlannedMaintenance", "MapJobsToComponentView");
            // OrderConfirmationView shares its two OrderConfirmation namespaces with
            // MarketPlaceOrderConfirmationView near the end of the method. Each has its own key.
            moduleService.RegisterView<View.Start.OrderConfirmation.OrderConfirmationView, ViewModel.Start.OrderConfirmation.OrderConfirmationViewModel>("PlannedMaintenance", "OrderConfirmationView");
            // The by-location and by-component inventory reports pair with
            // ViewModel.Start.Reports. The hazardous-goods, spare-used, PMS overview and
            // spare-usage report view models come from that same namespace.
            moduleService.RegisterView<SparePartsInventoryByLocationReportView, ViewModel.Start.Reports.SparePartsInventoryByLocationReportViewModel>("PlannedMaintenance",
                        "SparePartsInventoryByLocationReportView");

            // ViewModel.Start.AddEditComponent.SubTabViewModel is imported, yet this view model is
            // still named with its namespace. Both forms name the same type. The view side is
            // qualified because SubTabView is not imported.
            moduleService.RegisterView<View.Start.AddEditComponent.SubTabView.OfficeJobDescriptionView, ViewModel.Start.AddEditComponent.SubTabViewModel.OfficeJobDescriptionViewModel>("PlannedMaintenance",
                        "OfficeJobDescriptionView");

            moduleService.RegisterView<SparePartsInventoryByComponentReportView, ViewModel.Start.Reports.SparePartsInventoryByComponentReportViewModel>("PlannedMaintenance",
                       "SparePartsInventoryByComponentReportView");

            moduleService.RegisterView<SpareInventoryDetailView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares.SpareInventoryDetailViewModel>(
               "PlannedMaintenance", "SpareInventoryDetailView");

            moduleService.RegisterView<View.Start.AddEditComponent.SubTabView.SparesUsageHistoryView, ViewModel.Start.AddEditComponent.SubTabViewModel.SparesUsageHistoryViewModel>("PlannedMaintenance",
                         "SparesUsageHistoryView");

            moduleService.RegisterView<SpareAttributesNavigationView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares.SpareAttributesNavigationViewModel>(
               "PlannedMaintenance", "SpareAttributesNavigationView");

            moduleService.RegisterView<CatalogueMappedComponentDetailsView, ViewModel.Start.CreateVesselRequisition.CatalogueMappedComponentDetailsViewModel>("PlannedMaintenance",
                        "CatalogueMappedComponentDetailsView");

            // SurveyScheduleView is unqualified. Its view model comes from
            // ViewModel.Start.WorkBasket and is written relative to this namespace.
            moduleService.RegisterView<SurveyScheduleView, ViewModel.Start.WorkBasket.SurveyScheduleViewModel>("PlannedMaintenance",
                         "SurveyScheduleView");
            // "Dailog" is spelled this way in the key and the types, and lookups must match it
            // exactly.
            moduleService.RegisterView<View.Start.AddEditComponent.SubTabView.MapSparesDailogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel.MapSparesDailogViewModel>("PlannedMaintenance", "MapSparesDailogView");


            // The AddEditJob dialogs below are separate registrations from the earlier AddJobs
            // views, which have similar names (MapComponent, CopyDescription, SystemAreaTree).
            // Each one has its own key.
            moduleService.RegisterView<View.Start.AddEditJob.AddEditJobNavigationView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditJob.AddEditJobNavigationViewModel>("PlannedMaintenance", "AddEditJobNavigationView");


            moduleService.RegisterView<View.Start.AddEditJob.MapComponentDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditJob.MapComponentDialogViewModel>("PlannedMaintenance", "MapComponentDialogView");

            moduleService.RegisterView<View.Start.AddEditJob.CopyDescriptionDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditJob.CopyDescriptionDialogViewModel>("PlannedMaintenance", "CopyDescriptionDialogView");

            moduleService.RegisterView<View.Start.AddEditJob.SystemAreaTreeDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditJob.SystemAreaTreeDialogViewModel>("PlannedMaintenance", "SystemAreaTreeDialogView");

            // The work-order planning navigation view pairs with
            // ViewModel.Start.WorkOrderPlanning. That namespace is separate from the WorkPlanning
            // namespaces used by the planning screens further down.
            moduleService.RegisterView<WorkOrderPlanningNavigationView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrderPlanning.WorkOrderPlanningNavigationViewModel>("PlannedMaintenance", "WorkOrderPlanningNavigationView");

            moduleService.RegisterView<TriggerStoDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Jobs.TriggerStoDialogViewModel>(
                 "PlannedMaintenance", "TriggerStoDialogView");

            // Rounds screens pair with several view-model namespaces. This view and
            // RoundJobReportWorkDoneWizardView use RoundsWorkOrder, the rounds history and report
            // dialogs use WorkHistory, RoundsPostponeDialogView uses PostponeWO, and
            // RoundWOPlannedForView uses PlannedFor.
            moduleService.RegisterView<RoundsReportWorkDoneView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RoundsWorkOrder.RoundsReportWorkDoneViewModel>(
                 "PlannedMaintenance", "RoundsReportWorkDoneView");

            moduleService.RegisterView<AuthoriseRequisitionView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Orders.AuthoriseRequisitionViewModel>(
            "PlannedMaintenance", "AuthoriseRequisitionView");

            moduleService.RegisterView<RoundsHistoryDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkHistory.RoundsHistoryDialogViewModel>(
            "PlannedMaintenance", "RoundsHistoryDialogView");

            moduleService.RegisterView<RoundsReportWorkDoneDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkHistory.RoundsReportWorkDoneDialogViewModel>(
            "PlannedMaintenance", "RoundsReportWorkDoneDialogView");

            moduleService.RegisterView<StandingWorkOrdersDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket.StandingWorkOrdersDialogViewModel>("PlannedMaintenance", "StandingWorkOrdersDialogView");
            moduleService.RegisterView<UnassignedPartsDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares.UnassignedPartsDialogViewModel>(
            "PlannedMaintenance", "UnassignedPartsDialogView");

            // Both purchase-basket dialogs sit under Spares.AddToPurchaseBasket. The Spares
            // imports do not reach that child namespace, so each type is qualified.
            moduleService.RegisterView<View.Start.Spares.AddToPurchaseBasket.AddToPurchaseBasketDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares.AddToPurchaseBasket.AddToPurchaseBasketDialogViewModel>(
            "PlannedMaintenance", "AddToPurchaseBasketDialogView");

            moduleService.RegisterView<View.Start.Spares.AddToPurchaseBasket.SpareDetailsAddToPurchaseDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares.AddToPurchaseBasket.SpareDetailsAddToPurchaseDialogViewModel>(
            "PlannedMaintenance", "SpareDetailsAddToPurchaseDialogView");
            moduleService.RegisterView<CounterNotUpdatedDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket.CounterNotUpdatedDialogViewModel>("PlannedMaintenance", "CounterNotUpdatedDialogView");

            moduleService.RegisterView<MapJobsDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.MapJobsDialogViewModel>("PlannedMaintenance", "MapJobsDialogView");

            // No CloseWorkOrder namespace is imported, so both halves are qualified.
            // CloseOrderWizardView, further down, is a separate key paired with an Orders view
            // model.
            moduleService.RegisterView<View.Start.CloseWorkOrder.CloseWorkOrderDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CloseWorkOrder.CloseWorkOrderDialogViewModel>("PlannedMaintenance", "CloseWorkOrderDialogView");

            moduleService.RegisterView<AddEditDefaultSupplierView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AttachSupplier.AddEditDefaultSupplierViewModel>("PlannedMaintenance", "AddEditDefaultSupplierView");
            // The view is unqualified, but its view model sits in
            // ViewModel.Start.CertificatesWorkOrder, whose name does not mirror the view side.
            moduleService.RegisterView<CertificatesReportWorkDoneView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CertificatesWorkOrder.CertificatesReportWorkDoneViewModel>(
                "PlannedMaintenance", "CertificatesReportWorkDoneView");
            moduleService.RegisterView<CertificatesHistoryDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkHistory.CertificatesHistoryDialogViewModel>(
            "PlannedMaintenance", "CertificatesHistoryDialogView");

            moduleService.RegisterView<AddFromCatalogueView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition.AddFromCatalogueViewModel>("PlannedMaintenance", "AddFromCatalogueView");
            moduleService.RegisterView<PotentialMatchesFromInventoryView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition.PotentialMatchesFromInventoryViewModel>(
            "PlannedMaintenance", "PotentialMatchesFromInventoryView");

            // No ValidateSpares namespace is imported. ValidateMarketPlaceCatalogView, near the
            // end, is a separate key paired with a CreateVesselRequisition view model.
            moduleService.RegisterView<View.Start.ValidateSpares.ValidateSparesView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ValidateSpares.ValidateSparesViewModel>("PlannedMaintenance", "ValidateSparesView");

            // CopySparesDialogView pairs with a CopySpares view model written in full.
            moduleService.RegisterView<CopySparesDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CopySpares.CopySparesDialogViewModel>("PlannedMaintenance", "CopySparesDialogView");

            // Move-spares uses three keys: this navigation view, the dialog that follows, and the
            // partial-quantity dialog further down. All three pair with view models from
            // ViewModel.Start.MoveSpares.
            moduleService.RegisterView<MoveSparesNavigationView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.MoveSpares.MoveSparesNavigationViewModel>("PlannedMaintenance", "MoveSparesNavigationView");

            moduleService.RegisterView<MoveSparesDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.MoveSpares.MoveSparesDialogViewModel>("PlannedMaintenance", "MoveSparesDialogView");

            moduleService.RegisterView<GenerateQRCodeView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.QRCode.GenerateQRCodeViewModel>("PlannedMaintenance", "GenerateQRCodeView");


            // The pending component and job dialogs, and the two reject dialogs after them, are
            // unqualified. Each view model is written in full under
            // PendingRequests.ComponentRequests or PendingRequests.JobRequests.
            moduleService.RegisterView<PendingComponentDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.PendingRequests.ComponentRequests.PendingComponentDialogViewModel>("PlannedMaintenance", "PendingComponentDialogView");

            moduleService.RegisterView<PendingJobDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.PendingRequests.JobRequests.PendingJobDialogViewModel>("PlannedMaintenance", "PendingJobDialogView");

            moduleService.RegisterView<RejectComponentDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.PendingRequests.ComponentRequests.RejectComponentDialogViewModel>("PlannedMaintenance", "RejectComponentDialogView");

            moduleService.RegisterView<RejectJobDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.PendingRequests.JobRequests.RejectJobDialogViewModel>("PlannedMaintenance", "RejectJobDialogView");

            moduleService.RegisterView<EditJobDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder.EditJob.EditJobDialogViewModel>("PlannedMaintenance", "EditJobDialogView");

            moduleService.RegisterView<MapJsaDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket.MapJsa.MapJsaDialogViewModel>("PlannedMaintenance", "MapJsaDialogView");

            moduleService.RegisterView<MapToInventoryView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition.MapToInventoryViewModel>("PlannedMaintenance", "MapToInventoryView");

            // ProcessRequestDialogView lives one level deeper, under
            // JobRequests.ProcessJobRequest, which needs its own import. The JobRequests import
            // does not cover it.
            moduleService.RegisterView<ProcessRequestDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.PendingRequests.JobRequests.ProcessJobRequest.ProcessRequestDialogViewModel>("PlannedMaintenance", "ProcessRequestDialogView");

            // The link-jobs and link-JSA dialogs are unqualified. Their view models come from
            // RescheduleWorkOrder.LinkJobs and RescheduleWorkOrder.LinkJsa, while MapJsaDialogView
            // above pairs with WorkBasket.MapJsa.
            moduleService.RegisterView<LinkJobsDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RescheduleWorkOrder.LinkJobs.LinkJobsDialogViewModel>("PlannedMaintenance", "LinkJobsDialogView");

            moduleService.RegisterView<ViewHistoryOfRemarksAndFindingsView, ViewModel.Start.ReportWorkDone.ViewHistoryOfRemarksAndFindingsViewModel>("PlannedMaintenance", "ViewHistoryOfRemarksAndFindingsView");

            moduleService.RegisterView<LinkJsaDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RescheduleWorkOrder.LinkJsa.LinkJsaDialogViewModel>("PlannedMaintenance", "LinkJsaDialogView");

            moduleService.RegisterView<InventoryValueReportDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares.InventoryValueReport.InventoryValueReportDialogViewModel>(
                        "PlannedMaintenance", "InventoryValueReportDialogView");
            moduleService.RegisterView<ManageBarcodeDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares.Barcode.ManageBarcodeDialogViewModel>(
              "PlannedMaintenance", "ManageBarcodeDialogView");
            // SupportingWorkOrderView is unqualified. Its view model sits in
            // RescheduleWorkOrder.ShipsWorkOrder.
            moduleService.RegisterView<SupportingWorkOrderView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RescheduleWorkOrder.ShipsWorkOrder.SupportingWorkOrderViewModel>(
               "PlannedMaintenance", "SupportingWorkOrderView");
            // The view is written in full although View.Start.ManageParameters is imported, while
            // the view model is written relative to this namespace.
            moduleService.RegisterView<EvraTo.Framework.PlannedMaintenance.View.Start.ManageParameters.ManageParametersView, ViewModel.Start.ManageParameters.ManageParametersViewModel>(
                "PlannedMaintenance", "ManageParametersView");

            moduleService.RegisterView<PlannedForView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.PlannedFor.PlannedForViewModel>(
                "PlannedMaintenance", "PlannedForView");

            // The postpone, reactivation, rounds-postpone and bulk-postpone registrations each
            // pair with a view model from ViewModel.Start.PostponeWO, written in full.
            moduleService.RegisterView<PostponeDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.PostponeWO.PostponeDialogViewModel>(
                "PlannedMaintenance", "PostponeDialogView");
            moduleService.RegisterView<ReactivationWODialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.PostponeWO.ReactivationWODialogViewModel>(
                "PlannedMaintenance", "ReactivationWODialogView");

            moduleService.RegisterView<RoundsPostponeDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.PostponeWO.RoundsPostponeDialogViewModel>(
             "PlannedMaintenance", "RoundsPostponeDialogView");
            // Both halves are written in full. RescheduleWorkOrder is the namespace shared with
            // the checklist, guidelines, reopen and revisit navigation views that follow.
            moduleService.RegisterView<EvraTo.Framework.PlannedMaintenance.View.Start.RescheduleWorkOrder.RescheduleChecklistNavigationView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RescheduleWorkOrder.RescheduleChecklistNavigationViewModel>(
                "PlannedMaintenance", "RescheduleChecklistNavigationView");

            moduleService.RegisterView<ViewGuidelinesNavigationView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RescheduleWorkOrder.ViewGuidelinesNavigationViewModel>(
                "PlannedMaintenance", "ViewGuidelinesNavigationView");

            moduleService.RegisterView<ReopenRescheduleNavigationView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RescheduleWorkOrder.ReopenRescheduleNavigationViewModel>(
                "PlannedMaintenance", "ReopenRescheduleNavigationView");

            moduleService.RegisterView<RevisitHistoryNavigationView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RescheduleWorkOrder.RevisitHistoryNavigationViewModel>(
                            "PlannedMaintenance", "RevisitHistoryNavigationView");
            moduleService.RegisterView<StockAgeingReportView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares.StockAgeingReportViewModel>(
                "PlannedMaintenance", "StockAgeingReportView");


            // RescheduleWorkOrderWizardView, ViewJobsNavigationView and MOCProcessFlowView each
            // pair with a view model from ViewModel.Start.WorkOrderReschedule, written in full.
            moduleService.RegisterView<RescheduleWorkOrderWizardView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrderReschedule.RescheduleWorkOrderWizardViewModel>(
                "PlannedMaintenance", "RescheduleWorkOrderWizardView");


            moduleService.RegisterView<ViewJobsNavigationView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrderReschedule.ViewJobsNavigationViewModel>(
                "PlannedMaintenance", "ViewJobsNavigationView");


            // PendingOrdersView pairs with a Spares view model, unlike PendingFreightOrdersView,
            // which pairs with an Orders view model. The two keys are different.
            moduleService.RegisterView<PendingOrdersView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares.PendingOrdersViewModel>(
           "PlannedMaintenance", "PendingOrdersView");

            moduleService.RegisterView<MOCProcessFlowView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrderReschedule.MOCProcessFlowViewModel>(
           "PlannedMaintenance", "MOCProcessFlowView");
            moduleService.RegisterView<View.Start.Component.FixEquipmentCodeCountView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Component.FixEquipmentCodeCountViewModel>(
                 "PlannedMaintenance", "FixEquipmentCodeCountView");

            // Here the key and view are DeleteWONavigationView, but the view model is
            // DeleteWORequestNavigationViewModel. The names are not symmetric, so look here before
            // renaming either of them.
            moduleService.RegisterView<DeleteWONavigationView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket.DeleteWORequestNavigationViewModel>(
               "PlannedMaintenance", "DeleteWONavigationView");

            // The delete-request navigation view keeps view and view-model names in step, unlike
            // the delete work-order registration just above.
            moduleService.RegisterView<DeleteProcessRequestNavigationView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket.DeleteProcessRequestNavigationViewModel>(
                "PlannedMaintenance", "DeleteProcessRequestNavigationView");

            // ViewJobDescription has no View suffix, either in the type name or in the key. Its
            // view model lives directly in ViewModel.Start, as SelectHazardousGoodsViewModel does.
            moduleService.RegisterView<ViewJobDescription, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ViewJobDescriptionViewModel>(
              "PlannedMaintenance", "ViewJobDescription");

            moduleService.RegisterView<HazardousGoodsReportView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Reports.HazardousGoodsReportViewModel>("PlannedMaintenance",
               "HazardousGoodsReportView");
            moduleService.RegisterView<OrderDetailsReportView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Orders.OrderDetailsReportViewModel>("PlannedMaintenance",
               "OrderDetailsReportView");
            // ParameterPerformanceDialogViewModel is unqualified and resolves through the imported
            // ViewParameterPerformance view-model namespace.
            moduleService.RegisterView<ParameterPerformanceDialogView, ParameterPerformanceDialogViewModel>(
             "PlannedMaintenance", "ParameterPerformanceDialogView");
            moduleService.RegisterView<RequiredSparesDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket.RequiredSparesDialogViewModel>(
                "PlannedMaintenance", "RequiredSparesDialogView");

            // SpareForecastStartViewModel resolves through the imported SpareForecast view-model
            // namespace.
            moduleService.RegisterView<SpareForecastStartView, SpareForecastStartViewModel>(
              "PlannedMaintenance", "SpareForecastStartView");

            moduleService.RegisterView<SelectCatalogueView, ViewModel.Start.SelectCatalogue.SelectCatalogueViewModel>(
               "PlannedMaintenance", "SelectCatalogueView");

            // The add/edit and add identifier dialogs pair with Spares.UniqueIdentifier view
            // models. ViewUniqueIdentifierDialogView pairs with one from
            // ViewOrder.UniqueIdentifier. All three keys are distinct.
            moduleService.RegisterView<AddEditUniqueIdentifierDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares.UniqueIdentifier.AddEditUniqueIdentifierDialogViewModel>(
                 "PlannedMaintenance", "AddEditUniqueIdentifierDialogView");

            moduleService.RegisterView<AddUniqueIdentifierDialogView, ViewModel.Start.Spares.UniqueIdentifier.AddUniqueIdentifierDialogViewModel>(
                    "PlannedMaintenance", "AddUniqueIdentifierDialogView");

            moduleService.RegisterView<ViewUniqueIdentifierDialogView, ViewModel.Start.ViewOrder.UniqueIdentifier.ViewUniqueIdentifierDialogViewModel>(
                    "PlannedMaintenance", "ViewUniqueIdentifierDialogView");

            moduleService.RegisterView<AddComponentToLandingBasketDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Component.LandingBasket.AddComponentToLandingBasketDialogViewModel>(
                "PlannedMaintenance", "AddComponentToLandingBasketDialogView");

            // This view is qualified under SubTabView, and its view model is written in full under
            // SubTabViewModel even though that view-model namespace is imported.
            moduleService.RegisterView<View.Start.AddEditComponent.SubTabView.UpdateInheritParentCounterView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel.UpdateInheritParentCounterViewModel>(
               "PlannedMaintenance", "UpdateInheritParentCounterView");

            moduleService.RegisterView<ComponentCounterResetMeterView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ComponentCounter.ComponentCounterResetMeterViewModel>(
             "PlannedMaintenance", "ComponentCounterResetMeterView");

            moduleService.RegisterView< ViewMeterBrokenDataView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ComponentCounter.ViewMeterBrokenDataViewModel>(
             "PlannedMaintenance", "ViewMeterBrokenDataView");

            moduleService.RegisterView<ViewMeterCalibrationDataView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ComponentCounter.ViewMeterCalibrationDataViewModel>(
             "PlannedMaintenance", "ViewMeterCalibrationDataView");

            moduleService.RegisterView<MoveSparesPartialQuantityDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.MoveSpares.MoveSparesPartialQuantityDialogViewModel>(
                  "PlannedMaintenance", "MoveSparesPartialQuantityDialogView");
            moduleService.RegisterView<ComponentCounterReportView, ViewModel.Start.ComponentCounter.ComponentCounterReportViewModel>(
                  "PlannedMaintenance", "ComponentCounterReportView");
            // The previous-reading wizard comes from the ComponentCounter.UpdatePreviousReading
            // child namespace. That namespace is imported separately from ComponentCounter.
            moduleService.RegisterView<UpdatePreviousReadingWizardView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ComponentCounter.UpdatePreviousReading.UpdatePreviousReadingWizardViewModel>(
                  "PlannedMaintenance", "UpdatePreviousReadingWizardView");
            moduleService.RegisterView<CloseOrderWizardView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Orders.CloseOrderWizardViewModel>(
                  "PlannedMaintenance", "CloseOrderWizardView");

            moduleService.RegisterView<SpareUsedListReportDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Reports.SpareUsedListReportDialogViewModel>(
               "PlannedMaintenance", "SpareUsedListReportDialogView");

            moduleService.RegisterView<WorkBasketAwaitingApprovalView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket.WorkBasketAwaitingApprovalViewModel>(
               "PlannedMaintenance", "WorkBasketAwaitingApprovalView");

            moduleService.RegisterView<AssignedComponentsDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.AssignedComponentsDialogViewModel>(
               "PlannedMaintenance", "AssignedComponentsDialogView");

            moduleService.RegisterView<RejectedRWDDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkHistory.RejectedRWDDialogViewModel>(
                "PlannedMaintenance", "RejectedRWDDialogView");

            // RangeWOReportPerformance namespaces are not imported, so both the wizard view and
            // its view model are qualified.
            moduleService.RegisterView<View.Start.RangeWOReportPerformance.ReportPerformanceWizardView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RangeWOReportPerformance.ReportPerformanceWizardViewModel>(
              "PlannedMaintenance", "ReportPerformanceWizardView");

            // The component import view lives under Component.ImportComponent and the jobs bulk
            // import under Jobs.ImportJobs. Neither child namespace is imported, so both
            // registrations are qualified.
            moduleService.RegisterView<View.Start.Component.ImportComponent.ImportComponentView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Component.ImportComponent.ImportComponentViewModel>(
                "PlannedMaintenance", "ImportComponentView");

            moduleService.RegisterView<View.Start.Jobs.ImportJobs.BulkImportJobsDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Jobs.ImportJobs.BulkImportJobsDialogViewModel>(
                "PlannedMaintenance", "BulkImportJobsDialogView");

            // The component-to-jobs mapping wizard and the unmapped-components view share the
            // Jobs.MapJobComponentsWizard namespaces, which are not imported.
            moduleService.RegisterView<View.Start.Jobs.MapJobComponentsWizard.MapComponentsToJobsWizardView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Jobs.MapJobComponentsWizard.MapComponentsToJobsWizardViewModel>(
              "PlannedMaintenance", "MapComponentsToJobsWizardView");

            moduleService.RegisterView<View.Start.Jobs.MapJobComponentsWizard.ViewUnmapComponentsForJobsView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Jobs.MapJobComponentsWizard.ViewUnmapComponentsForJobsViewModel>(
                "PlannedMaintenance", "ViewUnmapComponentsForJobsView");
            moduleService.RegisterView<View.Start.PurchaseBasket.MergePurchaseBasketItemView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.PurchaseBasket.MergePurchaseBasketItemViewModel>(
              "PlannedMaintenance", "MergePurchaseBasketItemView");
            // "ViewSSLinkDialogView" is used as written. Its view model resolves relative to this
            // namespace under ViewModel.Start.ViewOrder.
            moduleService.RegisterView<ViewSSLinkDialogView, ViewModel.Start.ViewOrder.ViewSSLinkDialogViewModel>("PlannedMaintenance",
               "ViewSSLinkDialogView");

            // WorkPlanning screens span child namespaces Add, Dashboard, MyWorkOrders,
            // ApprovalViews, History, MapAuthorities and Review. View imports exist for all of
            // them except MapAuthorities and Review, whose views are qualified below.
            moduleService.RegisterView<WorkPlanningView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.WorkPlanningViewModel>("PlannedMaintenance", "WorkPlanningView");

            moduleService.RegisterView<AddEditAdhocJobNavigationView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Add.AddEditAdhocJobNavigationViewModel>(
                "PlannedMaintenance", "AddEditAdhocJobNavigationView");

            moduleService.RegisterView<View.Start.AddEditComponent.SubTabView.LinkedHDMComponentDetailsDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel.LinkedHDMComponentDetailsDialogViewModel>(
                "PlannedMaintenance", "LinkedHDMComponentDetailsDialogView");

            moduleService.RegisterView<AcknowledgeCrewDetailsView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Add.AcknowledgeCrewDetailsViewModel>(
                "PlannedMaintenance", "AcknowledgeCrewDetailsView");


            moduleService.RegisterView<WorkPlanningDashboardView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Dashboard.WorkPlanningDashboardViewModel>(
                "PlannedMaintenance", "WorkPlanningDashboardView");



            moduleService.RegisterView<MyPlannedWorkOrdersView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.MyWorkOrders.MyPlannedWorkOrdersViewModel>(
                "PlannedMaintenance", "MyPlannedWorkOrdersView");

            // The namespace is spelled RescheduleViaMOC, while the types use RescheduleViaMoc.
            // Each spelling has to stay as written.
            moduleService.RegisterView<View.Start.RescheduleViaMOC.RescheduleViaMocView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RescheduleViaMOC.RescheduleViaMocViewModel>("PlannedMaintenance", "RescheduleViaMocView");
            moduleService.RegisterView<SearchSpareComponentTreeDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition.SearchSpareComponentTreeDialogViewModel>("PlannedMaintenance",
               "SearchSpareComponentTreeDialogView");

            moduleService.RegisterView<ConfirmMapCatalogueItemToInventoryView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition.ConfirmMapCatalogueItemToInventoryViewModel>(
                   "PlannedMaintenance", "ConfirmMapCatalogueItemToInventoryView");

            moduleService.RegisterView<View.Start.OrderConfirmation.MarketPlaceOrderConfirmationView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.OrderConfirmation.MarketPlaceOrderConfirmationViewModel>(
                   "PlannedMaintenance", "MarketPlaceOrderConfirmationView");

            // The fluid analysis report view is qualified because FluidAnalysisWorkOrder has no
            // import. The completion view that follows is unqualified, and its view model comes
            // from ViewModel.Start.CompleteWorkOrder.
            moduleService.RegisterView<View.Start.FluidAnalysisWorkOrder.FluidAnalysisReportWorkDoneView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.FluidAnalysisWorkOrder.FluidAnalysisReportWorkDoneViewModel>(
                   "PlannedMaintenance", "FluidAnalysisReportWorkDoneView");

            moduleService.RegisterView<CompleteFluidAnalysisWorkOrderView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CompleteWorkOrder.CompleteFluidAnalysisWorkOrderViewModel>(
                   "PlannedMaintenance", "CompleteFluidAnalysisWorkOrderView");

            // The MapAuthorities authorities, crew and mapped-crew dialogs, and the two
            // without-certificate dialogs later, are all qualified on both sides because neither
            // MapAuthorities namespace is imported.
            moduleService.RegisterView<View.Start.WorkPlanning.MapAuthorities.MapAuthoritiesDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.MapAuthorities.MapAuthoritiesDialogViewModel>("PlannedMaintenance",
                "MapAuthoritiesDialogView");
            moduleService.RegisterView<View.Start.WorkPlanning.MapAuthorities.MapCrewDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.MapAuthorities.MapCrewDialogViewModel>("PlannedMaintenance",
                "MapCrewDialogView");
            moduleService.RegisterView<View.Start.WorkPlanning.MapAuthorities.MappedCrewListDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.MapAuthorities.MappedCrewListDialogViewModel>("PlannedMaintenance",
                "MappedCrewListDialogView");

            // The e-permit view models are unqualified and resolve through the imported
            // VesselEPermit view-model namespace.
            moduleService.RegisterView<VesselEPermitStartView, VesselEPermitStartViewModel>("PlannedMaintenance", "VesselEPermitStartView");

            moduleService.RegisterView<AddVesselEPermitView, AddVesselEPermitViewModel>("PlannedMaintenance", "AddVesselEPermitView");
            // The key is passed exactly as written, including its leading character. A lookup must
            // supply the identical string.
            moduleService.RegisterView<StartAdhocJobView, ViewModel.Start.WorkPlanning.ApprovalViews.StartAdhocJobViewModel>("PlannedMaintenance", " StartAdhocJobView");
            // The complete and stop ad hoc keys are plain type names, unlike the start key just
            // above. All three view models come from ViewModel.Start.WorkPlanning.ApprovalViews.
            moduleService.RegisterView<CompleteAdhocJobView, ViewModel.Start.WorkPlanning.ApprovalViews.CompleteAdhocJobViewModel>("PlannedMaintenance", "CompleteAdhocJobView");
            moduleService.RegisterView<StopAdhocJobView, ViewModel.Start.WorkPlanning.ApprovalViews.StopAdhocJobViewModel>("PlannedMaintenance", "StopAdhocJobView");

            moduleService.RegisterView<AddVesselEPermitDetailView, AddVesselEPermitDetailViewModel>("PlannedMaintenance", "AddVesselEPermitDetailView");

            moduleService.RegisterView<WorkPlanningLinksNavigationView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.WorkPlanningLinksNavigationViewModel>("PlannedMaintenance", "WorkPlanningLinksNavigationView");

            moduleService.RegisterView<InactiveComponentWorkOrdersView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket.InactiveComponentWorkOrdersViewModel>(
                "PlannedMaintenance", "InactiveComponentWorkOrdersView");

            moduleService.RegisterView<PmsOverviewSummaryReportView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Reports.PmsOverviewSummaryReportViewModel>("PlannedMaintenance",
             "PmsOverviewSummaryReportView");

            // MapToInventoryWithTreeView is a separate key from MapToInventoryView above. Both
            // pair with CreateVesselRequisition view models.
            moduleService.RegisterView<MapToInventoryWithTreeView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition.MapToInventoryWithTreeViewModel>("PlannedMaintenance", "MapToInventoryWithTreeView");
            moduleService.RegisterView<VesselServiceListingTreeView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.VesselService.VesselServiceListingTreeViewModel>("PlannedMaintenance",
                "VesselServiceListingTreeView");

            moduleService.RegisterView<SupplierPreferredReasonView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition.SupplierPreferredReasonViewModel>("PlannedMaintenance",
                "SupplierPreferredReasonView");

            moduleService.RegisterView<WorkPlanningHistoryView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.History.WorkPlanningHistoryViewModel>("PlannedMaintenance", "WorkPlanningHistoryView");

            moduleService.RegisterView<SpareUsageListReportView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Reports.SpareUsageListReportViewModel>("PlannedMaintenance",
             "SpareUsageListReportView");
            // Lube-oil setup views pair with ViewModel.Start.LubeOil, while the consumption views
            // further down use ViewModel.Start.LubeOilConsumption.
            // LubeOilSetupMapGradesDialogView, near the end, pairs with a LubeOil view model
            // again.
            moduleService.RegisterView<LubeOilVesselSetupView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOil.LubeOilVesselSetupViewModel>("PlannedMaintenance",
                "LubeOilVesselSetupView");


            moduleService.RegisterView<LubeOilMapGradesWizardView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOil.LubeOilMapGradesWizardViewModel>("PlannedMaintenance",
               "LubeOilMapGradesWizardView");

            moduleService.RegisterView<LubeOilViewGradesDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOil.LubeOilViewGradesDialogViewModel>("PlannedMaintenance",
              "LubeOilViewGradesDialogView");

            moduleService.RegisterView<LubeOilMappedConsumablesDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOil.LubeOilMappedConsumablesDialogViewModel>(
                "PlannedMaintenance", "LubeOilMappedConsumablesDialogView");
            // The dashboard view is registered without a view model in this call, unlike the
            // lube-oil start view that follows.
            moduleService.RegisterView<LubeOilConsumptionDashboardView>(
              "PlannedMaintenance", "LubeOilConsumptionDashboardView");
            moduleService.RegisterView<LubeOilConsumptionStartView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOilConsumption.LubeOilConsumptionStartViewModel>(
              "PlannedMaintenance", "LubeOilConsumptionStartView");

            moduleService.RegisterView<LubeOilUpdateAdjustmentView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOilConsumption.LubeOilUpdateAdjustmentViewModel>(
                "PlannedMaintenance", "LubeOilUpdateAdjustmentView");
            // The view is unqualified. The DashBoard namespace is spelled with a capital B, and
            // its view-model counterpart is written relative to this namespace.
            moduleService.RegisterView<InsufficientSpareWorkOrderView, ViewModel.Start.DashBoard.InsufficientSpareWorkOrderViewModel>(
                "PlannedMaintenance", "InsufficientSpareWorkOrderView");
            moduleService.RegisterView<GlobalPartsSearchDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares.GlobalSearch.GlobalPartsSearchDialogViewModel>(
                "PlannedMaintenance", "GlobalPartsSearchDialogView");

            moduleService.RegisterView<View.Start.AddEditComponent.SubTabView.NonCBMJobs.AddThirdPartyDetailsDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel.NonCBMJobs.AddThirdPartyDetailsDialogViewModel>("PlannedMaintenance", "AddThirdPartyDetailsDialogView");

            // OrderLinesDialogView pairs with a view model from
            // ViewModel.Start.WorkOrder.NonCBMJobs, the same namespace as
            // RescheduleWorkNavigationViewModel.
            moduleService.RegisterView<OrderLinesDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder.NonCBMJobs.OrderLinesDialogViewModel>("PlannedMaintenance", "OrderLinesDialogView");

            // The tools-and-jigs dialog and the certificates dialog that follows both pair with
            // view models from ViewModel.Start.Jobs, written in full.
            moduleService.RegisterView<MappedToolsAndJigsWithScheduleTaskDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Jobs.MappedToolsAndJigsWithScheduleTaskDialogViewModel>("PlannedMaintenance", "MappedToolsAndJigsWithScheduleTaskDialogView");

            moduleService.RegisterView<MappedCertificatesWithScheduleTaskDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Jobs.MappedCertificatesWithScheduleTaskDialogViewModel>("PlannedMaintenance", "MappedCertificatesWithScheduleTaskDialogView");
            moduleService.RegisterView<ShipWorkOrderReportWorkDoneDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone.ShipWorkOrderReportWorkDoneDialogViewModel>(
                 "PlannedMaintenance", "ShipWorkOrderReportWorkDoneDialogView");
            moduleService.RegisterView<ValidateMarketPlaceCatalogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition.ValidateMarketPlaceCatalogViewModel>(
                "PlannedMaintenance", "ValidateMarketPlaceCatalogView");

            moduleService.RegisterView<NoCatalogOrderLineReasonView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition.NoCatalogOrderLineReasonViewModel>(
                "PlannedMaintenance", "NoCatalogOrderLineReasonView");

            moduleService.RegisterView<ChangePerformingAuthorityDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.ChangePerformingAuthorityDialogViewModel>(
                "PlannedMaintenance", "ChangePerformingAuthorityDialogView");

            moduleService.RegisterView<SimultaneousOperationsDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.SimultaneousOperationsDialogViewModel>(
                "PlannedMaintenance", "SimultaneousOperationsDialogView");
            moduleService.RegisterView<View.Start.WorkPlanning.MapAuthorities.MapCrewWithoutCertificateDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.MapAuthorities.MapCrewWithoutCertificateDialogViewModel>("PlannedMaintenance",
                "MapCrewWithoutCertificateDialogView");
            moduleService.RegisterView<View.Start.WorkPlanning.MapAuthorities.MappedCrewWithoutCertificateDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.MapAuthorities.MappedCrewWithoutCertificateDialogViewModel>("PlannedMaintenance",
                "MappedCrewWithoutCertificateDialogView");

            moduleService.RegisterView<DailyPlanningReportDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.DailyPlanningReportDialogViewModel>(
                "PlannedMaintenance", "DailyPlanningReportDialogView");

            moduleService.RegisterView<BulkImportSummaryView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares.BulkImportSummaryViewModel>(
                "PlannedMaintenance", "BulkImportSummaryView");
            // WorkPlanningStartView is a separate key from WorkPlanningView. Both pair with view
            // models directly under ViewModel.Start.WorkPlanning.
            moduleService.RegisterView<WorkPlanningStartView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.WorkPlanningStartViewModel>(
                "PlannedMaintenance", "WorkPlanningStartView");

            // The Review dialogs here, the alert dialog and the related-jobs dialog further down
            // are all qualified on both sides. The WorkPlanning.Review namespaces are not
            // imported.
            moduleService.RegisterView<View.Start.WorkPlanning.Review.ReviewWorkOrderDetailsDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Review.ReviewWorkOrderDetailsDialogViewModel>(
                "PlannedMaintenance", "ReviewWorkOrderDetailsDialogView");

            moduleService.RegisterView<PlanCOWDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Add.PlanCOWDialogViewModel>(
                            "PlannedMaintenance", "PlanCOWDialogView");

            moduleService.RegisterView<View.Start.WorkPlanning.Review.ReviewWorkOrderDetailsAlertDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Review.ReviewWorkOrderDetailsAlertDialogViewModel>(
                "PlannedMaintenance", "ReviewWorkOrderDetailsAlertDialogView"
                );

            moduleService.RegisterView<AddEditAdhocJobView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Add.AddEditAdhocJobViewModel>(
                "PlannedMaintenance", "AddEditAdhocJobView"
                );

            moduleService.RegisterView<PendingToInformDutyOfficerDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.PendingToInformDutyOfficerDialogViewModel>(
               "PlannedMaintenance", "PendingToInformDutyOfficerDialogView"
               );

            moduleService.RegisterView<AwaitingAreaAuthorityApprovalDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.AwaitingAreaAuthorityApprovalDialogViewModel>(
             "PlannedMaintenance", "AwaitingAreaAuthorityApprovalDialogView"
             );

            moduleService.RegisterView<RoundJobReportWorkDoneWizardView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RoundsWorkOrder.RoundJobReportWorkDoneWizardViewModel>(
            "PlannedMaintenance", "RoundJobReportWorkDoneWizardView"
            );
            moduleService.RegisterView<EPermitLinkedDetailsDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.VesselEPermit.EPermitLinkedDetailsDialogViewModel>(
            "PlannedMaintenance", "EPermitLinkedDetailsDialogView"
            );

            moduleService.RegisterView<BulkSpareImportBeyondMaxLengthView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares.BulkSpareImportBeyondMaxLengthViewModel>(
                "PlannedMaintenance", "BulkSpareImportBeyondMaxLengthView"
                );
            // SelectHazardousGoodsViewModel sits directly in ViewModel.Start rather than in a
            // child namespace, and it is written in full.
            moduleService.RegisterView<SelectHazardousGoodsView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.SelectHazardousGoodsViewModel>(
                  "PlannedMaintenance", "SelectHazardousGoodsView"
                  );

            moduleService.RegisterView<PostponeBulkWorkOrderView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.PostponeWO.PostponeBulkWorkOrderViewModel>(
                "PlannedMaintenance", "PostponeBulkWorkOrderView"
                );

            moduleService.RegisterView<ConfirmOrderDeliveryLocationView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition.ConfirmOrderDeliveryLocationViewModel>(
            "PlannedMaintenance", "ConfirmOrderDeliveryLocationView"
            );

            // RoundWOPlannedForView and PlannedForView both take view models from
            // ViewModel.Start.PlannedFor under separate keys.
            moduleService.RegisterView<RoundWOPlannedForView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.PlannedFor.RoundWOPlannedForViewModel>(
                 "PlannedMaintenance", "RoundWOPlannedForView");

            moduleService.RegisterView<UpdateComponentRequestView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.UpdateComponentRequestViewModel>(
                "PlannedMaintenance", "UpdateComponentRequestView");

            moduleService.RegisterView<UpdateComponentProcessRequestView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.UpdateComponentProcessRequestViewModel>(
                 "PlannedMaintenance", "UpdateComponentProcessRequestView");

            moduleService.RegisterView<View.Start.WorkPlanning.Review.SelectRelatedJobsDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Review.SelectRelatedJobsDialogViewModel>(
                "PlannedMaintenance", "SelectRelatedJobsDialogView"
                );

            moduleService.RegisterView<PrintVesselEPermitDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.VesselEPermit.PrintVesselEPermitDialogViewModel>(
            "PlannedMaintenance", "PrintVesselEPermitDialogView"
            );
            moduleService.RegisterView<CrewMeetingGuidelinesDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.CrewMeetingGuidelinesDialogViewModel>(
                "PlannedMaintenance", "CrewMeetingGuidelinesDialogView"
                );

            moduleService.RegisterView<PendingOfficeApprovalDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.PendingOfficeApprovalDialogViewModel>(
                "PlannedMaintenance", "PendingOfficeApprovalDialogView"
                );

            moduleService.RegisterView<CancelWorkPlanningJobView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.ApprovalViews.CancelWorkPlanningJobViewModel>(
                "PlannedMaintenance", "CancelWorkPlanningJobView"
                );


            // ReportEform is a third report namespace, separate from ReportForm and ReportForms.
            // The map and view registrations here qualify both halves.
            moduleService.RegisterView<View.Start.ReportEform.MapReportEformView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportEform.MapReportEformViewModel>(
                "PlannedMaintenance", "MapReportEformView"
                );

            moduleService.RegisterView<View.Start.ReportEform.ViewReportEformView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportEform.ViewReportEformViewModel>(
                 "PlannedMaintenance", "ViewReportEformView"
                 );

            // The awaiting-approval views are unqualified. Each of their view models is written in
            // full under ViewModel.Start.AwaitingGroupTechnicalApproval, which has no import.
            moduleService.RegisterView<AwaitingGroupTechnicalApprovalView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AwaitingGroupTechnicalApproval.AwaitingGroupTechnicalApprovalViewModel>(
                "PlannedMaintenance", "AwaitingGroupTechnicalApprovalView"
                );

            moduleService.RegisterView<AwaitingApprovalReviewCommentDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AwaitingGroupTechnicalApproval.AwaitingApprovalReviewCommentDialogViewModel>(
                "PlannedMaintenance", "AwaitingApprovalReviewCommentDialogView"
                );

            moduleService.RegisterView<AwaitingApprovalJobDescriptionDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AwaitingGroupTechnicalApproval.AwaitingApprovalJobDescriptionDialogViewModel>(
                "PlannedMaintenance", "AwaitingApprovalJobDescriptionDialogView"
                );

            moduleService.RegisterView<AdhocJobsForCopyDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Add.AdhocJobsForCopyDialogViewModel>(
                 "PlannedMaintenance", "AdhocJobsForCopyDialogView"
                 );

            moduleService.RegisterView<ReviewRequestDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AwaitingGroupTechnicalApproval.ReviewRequestDialogViewModel>(
                "PlannedMaintenance", "ReviewRequestDialogView"
                );

            moduleService.RegisterView<UnlinkRelatedJobsDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.UnlinkRelatedJobsDialogViewModel>(
                "PlannedMaintenance", "UnlinkRelatedJobsDialogView"
                );

            moduleService.RegisterView<LubeOilSetupPendingAlertView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOilConsumption.LubeOilSetupPendingAlertViewModel>(
                "PlannedMaintenance", "LubeOilSetupPendingAlertView"
                );

            moduleService.RegisterView<LubeOilCurrentRobSetupView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOilConsumption.LubeOilCurrentRobSetupViewModel>(
               "PlannedMaintenance", "LubeOilCurrentRobSetupView"
               );

            moduleService.RegisterView<LubeOilSetupMapGradesDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOil.LubeOilSetupMapGradesDialogViewModel>(
                "PlannedMaintenance", "LubeOilSetupMapGradesDialogView"
                );

            moduleService.RegisterView<ReviewRequestCompleteDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AwaitingGroupTechnicalApproval.ReviewRequestCompleteDialogViewModel>(
                "PlannedMaintenance", "ReviewRequestCompleteDialogView"
                );

            moduleService.RegisterView<ReviewRequestLinkJobDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AwaitingGroupTechnicalApproval.ReviewRequestLinkJobDialogViewModel>(
                "PlannedMaintenance", "ReviewRequestLinkJobDialogView"
                );
            moduleService.RegisterView<EditComponentCodeDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.EditComponentCodeDialogViewModel>(
                "PlannedMaintenance", "EditComponentCodeDialogView"
                );

            moduleService.RegisterView<LubeOilOpeningStockView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOilConsumption.LubeOilOpeningStockViewModel>(
                "PlannedMaintenance", "LubeOilOpeningStockView"
                );

            // This type's name ends in "Dialog" rather than "DialogView", and the key follows the
            // type name.
            moduleService.RegisterView<AwaitingHistoryViewDialog, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AwaitingGroupTechnicalApproval.AwaitingHistoryViewDialogViewModel>(
                "PlannedMaintenance", "AwaitingHistoryViewDialog"
                );

            moduleService.RegisterView<UpdateLubeOilConsumptionAndSupplyView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOilConsumption.UpdateLubeOilConsumptionAndSupplyViewModel>(
               "PlannedMaintenance", "UpdateLubeOilConsumptionAndSupplyView"
               );

            // The submit and approve monthly report screens are separate keys. Each pairs with a
            // view model from ViewModel.Start.LubeOilConsumption.
            moduleService.RegisterView<SubmitLubeOilMonthlyReportView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOilConsumption.SubmitLubeOilMonthlyReportViewModel>(
                "PlannedMaintenance", "SubmitLubeOilMonthlyReportView"
                );

            moduleService.RegisterView<ApproveLubeOilMonthlyReportView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOilConsumption.ApproveLubeOilMonthlyReportViewModel>(
                "PlannedMaintenance", "ApproveLubeOilMonthlyReportView"
                );

            moduleService.RegisterView<LubeOilSupplyOrderLineLinkingDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOilConsumption.LubeOilSupplyOrderLineLinkingDialogViewModel>(
                "PlannedMaintenance", "LubeOilSupplyOrderLineLinkingDialogView"
                );

            moduleService.RegisterView<ViewLubeOilSupplyOrderLinesDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOilConsumption.ViewLubeOilSupplyOrderLinesDialogViewModel>(
                 "PlannedMaintenance", "ViewLubeOilSupplyOrderLinesDialogView"
                 );

            moduleService.RegisterView<ConsumptionApprovalConfirmationDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOilConsumption.ConsumptionApprovalConfirmationDialogViewModel>(
                 "PlannedMaintenance", "ConsumptionApprovalConfirmationDialogView"
                 );

            // "Proccess" is spelled this way in both the key and the types, and lookups must use
            // that spelling.
            moduleService.RegisterView<AwaitingApprovalEditProccessRequestDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AwaitingGroupTechnicalApproval.AwaitingApprovalEditProccessRequestDialogViewModel>(
                 "PlannedMaintenance", "AwaitingApprovalEditProccessRequestDialogView"
                 );
            // This is the last registration. A new screen is added as another RegisterView call in
            // this method that passes the same module name first.
            moduleService.RegisterView<LubeOilConsumptionPrintReportDialogView, EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOilConsumption.LubeOilConsumptionPrintReportDialogViewModel>(
                "PlannedMaintenance", "LubeOilConsumptionPrintReportDialogView"
                );


        }
    }
}
