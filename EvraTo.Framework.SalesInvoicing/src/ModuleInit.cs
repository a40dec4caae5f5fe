/*
 * Sets up the Sales Invoicing module for the host framework. It reports the module's name and
 * icon, then registers every screen, wizard and dialog of the module under a string key. The using
 * list brings in the View and ViewModel namespaces for each feature area: invoice operations, rate
 * schedules, vessel invoicing, consolidated vessel invoicing, templates, account groups, legal
 * entity mapping, and entity sales quotes and orders. ModuleInit overrides two members of
 * BaseModuleInit. GetModuleInfo builds the module descriptor. RegisterViews makes a flat series of
 * calls on the IModuleService it is given, and none of those calls reads another's result.
 */
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.View;
using EvraTo.Framework.SalesInvoicing.View.Start.AccountGroupMaintainer;
using EvraTo.Framework.SalesInvoicing.View.Start.AdministrativeTools;
using EvraTo.Framework.SalesInvoicing.View.Start.AdministrativeTools.SubViews;
using EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.AutoConfigs;
using EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations;
using EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.Attachment;
using EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.BatchProcessing;
using EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.CreateMasterInvAuto;
using EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.BillingInput;
using EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.CreateMasterInvoiceWizardViews;
using EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.CreateSalesInvoiceWizardViews;
using EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.EntitySalesInvoiceViewDialog;
using EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.SalesInvoiceDetails;
using EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.SubViews;
using EvraTo.Framework.SalesInvoicing.View.Start.ManageDescriptionOrder;
using EvraTo.Framework.SalesInvoicing.View.Start.MapLegalEntity;
using EvraTo.Framework.SalesInvoicing.View.Start.RateSchedules;
using EvraTo.Framework.SalesInvoicing.View.Start.SalesInvoiceTemplate;
using EvraTo.Framework.SalesInvoicing.View.Start.UploadLogo;
using EvraTo.Framework.SalesInvoicing.View.Start.VesselSalesInvoicing;
using EvraTo.Framework.SalesInvoicing.View.Start.VesselSalesInvoicing.CreateSalesInvoice;
using EvraTo.Framework.SalesInvoicing.View.Start.VesselSalesInvoicing.Subviews;
using EvraTo.Framework.SalesInvoicing.View.Start.VesselSalesInvoicing.VesselBatchProcessing;
using EvraTo.Framework.SalesInvoicing.View.Start.VesselSalesInvoiceTemplate;
using EvraTo.Framework.SalesInvoicing.View.Start.Vessel_Adminstrative_Tools;
using EvraTo.Framework.SalesInvoicing.View.Start.Vessel_Adminstrative_Tools.SubViews;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.AccountGroupMaintainer;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.AdministrativeTools.SubViewModels;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.AutoConfigs;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.Attachment;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.BatchProcessing;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.BillingInput;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.EntitySalesInvoiceViewDialog;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SalesInvoiceDetails;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SubViewModels;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.ManageDescriptionOrder;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.MapLegalEntity;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.RateSchedules;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.UploadLogo;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.Vessel_Adminstrative_Tools;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.Vessel_Adminstrative_Tools.SubViewsModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicing.CreateSalesInvoice;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicing.SubViewModels;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicing.VesselBatchProcessing;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoiceTemplate;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.ManageSchedules;
using EvraTo.Framework.SalesInvoicing.View.Start.ManageSchedules;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicingConsolidated;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicingConsolidated.SubViewModels;
using EvraTo.Framework.SalesInvoicing.View.Start.VesselSalesInvoicingConsolidated;
using EvraTo.Framework.SalesInvoicing.View.Start.VesselSalesInvoicingConsolidated.Subviews;
using EvraTo.Framework.SalesInvoicing.View.Start.VesselSalesInvoicingConsolidated.SubView;
using EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesQuotesAndOrderOverview;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesQuotesAndOrderOverview;
using EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesOrders;
using EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesOrders.CreateQuotation;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.CreateQuotation;
using EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesOrders.AddOrderLines;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.AddOrderLines;
using EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesOrders.Summary;
using EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesOrders.Summary.CopyQuote;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.Summary;
using EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesOrders.CreatePart;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.CreatePart;
using EvraTo.Framework.SalesInvoicing.View.Start.EntitySearchSalesQuotesAndOrder;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySearchSalesQuotesAndOrder;
using EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesOrders.ConfirmShipment;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.ConfirmShipment;
using EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesOrders.Delivery;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.Delivery;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.Memos;
using EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesOrders.Memos;
using EvraTo.Framework.SalesInvoicing.View.Start.EntitySalesOrders.EntityProjectCode;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.EntityProjectCode;
using EvraTo.Framework.SalesInvoicing.View.Start.ProjectCodeAnalysis;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.ProjectCodeAnalysis;
using EvraTo.Framework.SalesInvoicing.View.Start.ProjectForEntity;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.ProjectForEntity;

namespace EvraTo.Framework.SalesInvoicing
{
    /// <summary>
    /// Has no fields and keeps no state between calls. Its behavior is only the two overrides: one
    /// returns module metadata and the other registers views with whichever service instance is
    /// passed in.
    /// </summary>
    public class ModuleInit : BaseModuleInit
    {
        /// <summary>
        /// Builds a new ModuleInfo on every call instead of caching one. The name "SalesInvoicing"
        /// given here is the same string that every RegisterView call below passes as its module
        /// argument, so renaming the module means changing all of these literals together.
        /// </summary>
        protected override ModuleInfo GetModuleInfo()
        {
            // The icon is not an image object but a ResourceIcon built from the string key
            // "SalesInvoicingGeometry", so the icon is identified by that key text alone.
            return new ModuleInfo("SalesInvoicing", new ResourceIcon("SalesInvoicingGeometry"), 
                                   false);
        }

        /// <summary>
        /// Each call registers one view under the pair (module name, key). Keys are string
        /// literals, not nameof expressions, so renaming a view class leaves its key unchanged, and
        /// code that asks for the view by key must use the literal written here.
        /// </summary>
        public override void RegisterViews(IModuleService moduleService)
        {
            // The start view, template start view and the two navigation views around here are
            // registered by view type alone. Unlike the dialogs, no view-model type is named in
            // the registration.
            moduleService.RegisterView<SalesInvoicingStartView>("SalesInvoicing",
                  "SalesInvoicingStartView");

            moduleService.RegisterView<SalesInvoiceTemplateStartView>("SalesInvoicing",
                  "SalesInvoiceTemplateStartView");

            moduleService.RegisterView<AdministrativeToolsNavigationView>("SalesInvoicing",
                "AdministrativeToolsNavigationView");
            // First use of the two-type form, which names the view-model class alongside the view.
            // The pairing of this view with this view model exists only in this call, so swapping
            // the view model is done here.
            moduleService.RegisterView<AddEditCopyBasicLineItemDialogView, AddEditCopyBasicLineItemDialogViewModel>
                                                                         ("SalesInvoicing",
                                                                          "AddEditCopyBasicLineItemDialogView");

            // Navigation view for invoice operations, registered by type only, like the start and
            // navigation views before it.
            moduleService.RegisterView<InvoiceOperationsNavigationView>("SalesInvoicing",
                "InvoiceOperationsNavigationView");

            // Entry view of the create-sales-invoice wizard, registered by type alone; the wizard
            // step views in the same namespace are not registered one by one in this method.
            moduleService.RegisterView<CreateSalesInvoiceWizardMainView>("SalesInvoicing",
                "CreateSalesInvoiceWizardMainView");

            // Line item and recovery/recharge dialogs for the standard invoice flow, each
            // registered with its own view model.
            moduleService.RegisterView<BasicLineItemsDialogView, BasicLineItemsDialogViewModel>
                                                                ("SalesInvoicing",
                                                                 "BasicLineItemsDialogView");

            moduleService.RegisterView<RecoveriesAndRechargeDialogView,
            RecoveriesAndRechargeDialogViewModel>("SalesInvoicing",
                "RecoveriesAndRechargeDialogView");

            // Attachment add/edit dialog for standard invoices. The vessel, entity and
            // consolidated flows register separate attachment and document dialogs further down.
            moduleService.RegisterView<AddEditAttachmentDialogView,
                AddEditAttachmentDialogViewModel>("SalesInvoicing", "AddEditAttachmentDialogView");

            // Schedule management dialog, followed by the dialog that creates an invoice schedule.
            moduleService.RegisterView<ManageSchedulesDialogView,
            ManageSchedulesDialogViewModel>("SalesInvoicing",
                "ManageSchedulesDialogView");

             // CreateInvoiceScheduleDialogViewModel is registered here and again for the
             // master-invoice schedule dialog below, so any change to this view model affects both
             // dialogs.
             moduleService.RegisterView<CreateInvoiceScheduleDialogView,
           CreateInvoiceScheduleDialogViewModel>("SalesInvoicing",
               "CreateInvoiceScheduleDialogView");

            // Master invoice wizard, automatic master invoice view and copy/edit navigation view,
            // each registered by view type only.
            moduleService.RegisterView<CreateMasterInvoiceWizardMainView>("SalesInvoicing",
              "CreateMasterInvoiceWizardMainView");

            moduleService.RegisterView<MasterInvAutoMainView>("SalesInvoicing",
              "MasterInvAutoMainView");

            moduleService.RegisterView<CopyEditInvoiceNavigationView>("SalesInvoicing",
          "CopyEditInvoiceNavigationView");

            // Main sales invoice dialog and its entity counterpart. They are separate
            // view/view-model pairs, so changes to one do not carry over to the other.
            moduleService.RegisterView<SalesInvoiceMainDialogView,
              SalesInvoiceMainDialogViewModel>("SalesInvoicing", "SalesInvoiceMainDialogView");
            moduleService.RegisterView<EntitySalesInvoiceMainDialogView,
              EntitySalesInvoiceMainDialogViewModel>("SalesInvoicing", "EntitySalesInvoiceMainDialogView");
            // Dialog for completing auxiliary codes. A separate bills variant is registered later
            // under a key that differs from its class name.
            moduleService.RegisterView<CompleteAuxCodeDialogView, CompleteAuxCodeDialogViewModel>
                ("SalesInvoicing",
                 "CompleteAuxCodeDialogView");

            // Reuses CreateInvoiceScheduleDialogViewModel from the invoice schedule registration
            // above, so the master schedule dialog and the invoice schedule dialog share one
            // view-model class.
            moduleService.RegisterView<CreateMasterInvoiceScheduleDialogView, CreateInvoiceScheduleDialogViewModel>
              ("SalesInvoicing",
               " CreateMasterInvoiceScheduleDialogView");

            // Dialog for editing an invoice date. The vessel flow has its own date dialog,
            // VesselEditDateDialogView, with a separate view model.
            moduleService.RegisterView<EditInvoiceDateDialogView, EditInvoiceDateDialogViewModel>
               ("SalesInvoicing",
                "EditInvoiceDateDialogView");

            // The disapprove dialog is paired with CreateSalesMemoDialogViewModel, the same view
            // model later registered for CreateSalesInvoiceMemoDialogView, so both dialogs run on
            // one view-model class.
            moduleService.RegisterView<DisapproveInvoiceDialogView, CreateSalesMemoDialogViewModel>
               ("SalesInvoicing",
                "DisapproveInvoiceDialogView");

           // The entity disapprove dialog shares CreateEntitySalesMemoDialogViewModel with
           // CreateEntitySalesInvoiceMemoDialogView below, mirroring the non-entity pair just
           // above.
           moduleService.RegisterView<DisapproveEntityInvoiceDialogView, CreateEntitySalesMemoDialogViewModel>
               ("SalesInvoicing",
                "DisapproveEntityInvoiceDialogView");

            // Summary dialog shown for issuing invoices. The vessel and generate-invoice flows
            // register their own summary dialogs later in this method.
            moduleService.RegisterView<IssueInvoiceSummaryDialogView, IssueInvoiceSummaryDialogViewModel>
             ("SalesInvoicing",
              "IssueInvoiceSummaryDialogView");

            // Second view registered with CreateSalesMemoDialogViewModel. A change to that view
            // model's behavior is seen both here and in the disapprove dialog.
            moduleService.RegisterView<CreateSalesInvoiceMemoDialogView, CreateSalesMemoDialogViewModel>
            ("SalesInvoicing",
            "CreateSalesInvoiceMemoDialogView");
            
            // Second view registered with CreateEntitySalesMemoDialogViewModel, alongside the
            // entity disapprove dialog.
            moduleService.RegisterView<CreateEntitySalesInvoiceMemoDialogView, CreateEntitySalesMemoDialogViewModel>
            ("SalesInvoicing",
            "CreateEntitySalesInvoiceMemoDialogView");    
            
            // Dialogs for export, reversal and credit note reasons, recharge/recovery, creating
            // from a master template, and copying with auxiliary data. Each is registered with a
            // view model of its own.
            moduleService.RegisterView<ExportSalesInvoicesDialogView, ExportSalesInvoicesDialogViewModel>
               ("SalesInvoicing",
                "ExportSalesInvoicesDialogView");
            
            moduleService.RegisterView<ReasonForReverseAndCreditNoteDialogView, ReasonForReverseAndCreditNoteDialogViewModel>
               ("SalesInvoicing",
                "ReasonForReverseAndCreditNoteDialogView");
            
            moduleService.RegisterView<RechargeRecoveryDialogView, RechargeRecoveryDialogViewModel>
               ("SalesInvoicing",
                "RechargeRecoveryDialogView");
            
            moduleService.RegisterView<CreateFromMasterTemplateDialogView, CreateFromMasterTemplateDialogViewModel>
               ("SalesInvoicing",
                "CreateFromMasterTemplateDialogView");
            
            moduleService.RegisterView<CopyInvoiceWithAuxiliaryDialogView, CopyInvoiceWithAuxiliaryDialogViewModel>
               ("SalesInvoicing",
                "CopyInvoiceWithAuxiliaryDialogView");

            // Batch processing dialog and its summary dialog. The vessel flow registers a parallel
            // pair with its own view models further down.
            moduleService.RegisterView<BatchProcessingDialogView,
            BatchProcessingDialogViewModel>("SalesInvoicing",
                "BatchProcessingDialogView");

            moduleService.RegisterView<BatchProcessingSummaryDialogView,
            BatchProcessingSummaryDialogViewModel>("SalesInvoicing",
                "BatchProcessingSummaryDialogView");

            // RateScheduleStartView is registered with a view model, while the rate schedule item
            // view and the two tab views right after it are registered by type alone.
            moduleService.RegisterView<RateScheduleStartView,
           RateScheduleStartViewModel>("SalesInvoicing",
               "RateScheduleStartView");

            moduleService.RegisterView<RateScheduleStartItemView>("SalesInvoicing",
                 "RateScheduleStartItemView");

            // Tab view for invoice issuing, registered by view type only.
            moduleService.RegisterView<InvoiceIssuingTabView>("SalesInvoicing",
                 "InvoiceIssuingTabView");

            // Tab view for recharge and precoding, also registered by view type only.
            moduleService.RegisterView<RechargeAndPrecodingTabView>("SalesInvoicing",
                "RechargeAndPrecodingTabView");
            // Dialogs for adding rate schedules, schedule details, supplier details and invoice
            // rate schedule details. Each has its own view model.
            moduleService.RegisterView<AddRateScheduleDialogView,
            AddRateScheduleDialogViewModel>("SalesInvoicing",
                "AddRateScheduleDialogView");

            moduleService.RegisterView<AddRateScheduleDetailDialogView,
            AddRateScheduleDetailDialogViewModel>("SalesInvoicing",
                "AddRateScheduleDetailDialogView");

            moduleService.RegisterView<AddSupplierDetailsDialogView,
            AddSupplierDetailsDialogViewModel>("SalesInvoicing",
                "AddSupplierDetailsDialogView");

            moduleService.RegisterView<AddInvoiceRateScheduleDetailDialogView,
            AddInvoiceRateScheduleDetailDialogViewModel>("SalesInvoicing",
                "AddInvoiceRateScheduleDetailDialogView");
            // Dialog for copying a rate schedule; it ends the rate schedule group.
            moduleService.RegisterView<CopyRateScheduleDialogView,
          CopyRateScheduleDialogViewModel>("SalesInvoicing",
              "CopyRateScheduleDialogView");

            // The vessel invoicing group starts here. Its navigation view is registered by type
            // alone; the template start view and administrative tools navigation view that follow
            // carry view models.
            moduleService.RegisterView<VesselInvoiceOperationNavigationView>("SalesInvoicing",
               "VesselInvoiceOperationNavigationView");

            moduleService.RegisterView<VesselSalesInvoiceTemplateStartView,
             VesselSalesInvoiceTemplateStartViewModel>("SalesInvoicing",
                 "VesselSalesInvoiceTemplateStartView");
            moduleService.RegisterView<VesselAdminstrativeToolsNavigationView,
             VesselAdminstrativeToolsNavigationViewModel>("SalesInvoicing",
                 "VesselAdminstrativeToolsNavigationView");
            // Vessel add/edit/copy line item dialog, registered separately from the non-vessel
            // AddEditCopyBasicLineItemDialogView near the top.
            moduleService.RegisterView<VesselAddEditCopyBasicLineItemDialogView,
             VesselAddEditCopyBasicLineItemDialogViewModel>("SalesInvoicing",
                 "VesselAddEditCopyBasicLineItemDialogView");
            
            // Vessel batch processing dialog and its summary, parallel to the non-vessel batch
            // pair but with separate view-model classes.
            moduleService.RegisterView<VesselBatchProcessingDialogView,
            VesselBatchProcessingDialogViewModel>("SalesInvoicing",
                "VesselBatchProcessingDialogView");

            moduleService.RegisterView<VesselBatchProcessingSummaryDialogView,
                VesselBatchProcessingSummaryDialogViewModel>("SalesInvoicing",
                "VesselBatchProcessingSummaryDialogView");

            // Vessel date-edit dialog and vessel issue summary dialog, each paired with its own
            // vessel view model.
            moduleService.RegisterView<VesselEditDateDialogView,
                VesselEditDateDialogViewModel>("SalesInvoicing",
                "VesselEditDateDialogView");

            moduleService.RegisterView<VesselIssueInvoiceSummaryDialogView,
               VesselIssueInvoiceSummaryDialogViewModel>("SalesInvoicing",
                                                        "VesselIssueInvoiceSummaryDialogView");

            // Main view for creating a vessel sales invoice. A consolidated variant is registered
            // later under a different key.
            moduleService.RegisterView<CreateVesselSalesInvoiceView, CreateVesselSalesInvoiceViewModel>
                   ("SalesInvoicing", "CreateVesselSalesInvoiceView");

            // Dialog for creating a vessel invoice from a master, followed by the vessel line item
            // dialog.
            moduleService.RegisterView<CreateFromMasterVesselDialogView, CreateFromMasterVesselDialogViewModel>
              ("SalesInvoicing",
               "CreateFromMasterVesselDialogView");

            moduleService.RegisterView<VesselBasicLineItemsDialogView, VesselBasicLineItemsDialogViewModel>
                                                                     ("SalesInvoicing",
                                                                      "VesselBasicLineItemsDialogView");

            // The reject-memo dialog and the memo dialog on the next registration both use
            // CreateVesselSalesMemoDialogViewModel.
            moduleService.RegisterView<CreateRejectMemoVesselInvoiceDialogView, CreateVesselSalesMemoDialogViewModel>
             ("SalesInvoicing",
              "CreateRejectMemoVesselInvoiceDialogView");

            // Second registration using CreateVesselSalesMemoDialogViewModel; edits to that class
            // affect the reject-memo dialog above as well.
            moduleService.RegisterView<CreateVesselSalesMemoDialogView, CreateVesselSalesMemoDialogViewModel>
            ("SalesInvoicing",
             "CreateVesselSalesMemoDialogView");

            // Vessel document add/edit view and add-document dialog, then the vessel
            // copy-with-auxiliary dialog.
            moduleService.RegisterView<VesselSalesInvoicingDocumentsAddEditView, VesselSalesInvoicingDocumentsAddEditViewModel>
                  ("SalesInvoicing", "VesselSalesInvoicingDocumentsAddEditView");

            moduleService.RegisterView<VesselSalesInvoicingAddDocumentDialogView, 
                                       VesselSalesInvoicingAddDocumentDialogViewModel>                  
                  ("SalesInvoicing", "VesselSalesInvoicingAddDocumentDialogView");

            moduleService.RegisterView<CopyVesselSalesInvoiceWithAuxiliaryDialogView,
                                       CopyVesselSalesInvoiceWithAuxiliaryDialogViewModel>                 
                  ("SalesInvoicing", "CopyVesselSalesInvoiceWithAuxiliaryDialogView");

            // Attach-to-email dialogs for the standard and entity flows, each with a separate view
            // model; a consolidated variant comes later.
            moduleService.RegisterView<AttachToEmailDialogView, AttachToEmailDialogViewModel>                
                  ("SalesInvoicing", "AttachToEmailDialogView");

            moduleService.RegisterView<EntityAttachToEmailDialogView, EntityAttachToEmailDialogViewModel>
                 ("SalesInvoicing", "EntityAttachToEmailDialogView");

            // Copy/edit master invoice view, invoice preview document view and logo upload dialog,
            // each paired with its own view model.
            moduleService.RegisterView<CopyEditMasterInvoiceView, CopyEditMasterInvoiceViewModel>
                 ("SalesInvoicing", "CopyEditMasterInvoiceView");

            moduleService.RegisterView<SalesInvoicePreviewDocumentView, SalesInvoicePreviewDocumentViewModel>
                 ("SalesInvoicing", "SalesInvoicePreviewDocumentView");

            moduleService.RegisterView<UploadLogoDialogView, UploadLogoDialogViewModel>
                 ("SalesInvoicing", "UploadLogoDialogView");

             // Rate schedule detail dialog and billing input dialog for HOB rates, both registered
             // with view models.
             moduleService.RegisterView<AddInvoiceRateScheduleDetailForHOBRatesDialogView,
             AddInvoiceRateScheduleDetailForHOBRatesDialogViewModel>("SalesInvoicing",
                 "AddInvoiceRateScheduleDetailForHOBRatesDialogView");

             moduleService.RegisterView<HOBBillingInputDialogView,
             HOBBillingInputDialogViewModel>("SalesInvoicing",
                 "HOBBillingInputDialogView");

             // Main billing input view, registered by view type only.
             moduleService.RegisterView<BillingInputMainView>("SalesInvoicing",
                 "BillingInputMainView");

            // Schedule date dialog, automatic configuration navigation view and tax code dialog,
            // all registered with view models.
            moduleService.RegisterView<ScheduleDateDialogView, ScheduleDateDialogViewModel>("SalesInvoicing", "ScheduleDateDialogView");

            moduleService.RegisterView<AutoConfigsNavigationView, AutoConfigsNavigationViewModel>("SalesInvoicing",
                "AutoConfigsNavigationView");

            moduleService.RegisterView<TaxCodeDialogView,
            TaxCodeDialogViewModel>("SalesInvoicing",
                "TaxCodeDialogView");

            // Dialog for managing description order, followed by a general add-attachment dialog
            // separate from AddEditAttachmentDialogView.
            moduleService.RegisterView<ManageDescriptionOrderDialogView, ManageDescriptionOrderDialogViewModel>("SalesInvoicing", "ManageDescriptionOrderDialogView");

            moduleService.RegisterView<AddAttachmentDialogView,
                AddAttachmentDialogViewModel>("SalesInvoicing", "AddAttachmentDialogView");

            // The key "CompleteAuxCodeGenerateBillsDialogView" is not the class name
            // CompleteAuxCodeBillsDialogView. Code that opens this dialog must use the key string
            // exactly as written here.
            moduleService.RegisterView<CompleteAuxCodeBillsDialogView, CompleteAuxCodeBillsDialogViewModel>
              ("SalesInvoicing",
               "CompleteAuxCodeGenerateBillsDialogView");

            // Registered under the key "GenerateIssueBatchProcessingDialogView", which differs
            // from the class name GenerateBatchProcessingDialogView. Lookups use that key string.
            moduleService.RegisterView<GenerateBatchProcessingDialogView,
            GenerateBatchProcessingDialogViewModel>("SalesInvoicing",
                "GenerateIssueBatchProcessingDialogView");

             // Summary dialog for generated invoices, separate from the issue summary dialogs
             // registered earlier.
             moduleService.RegisterView<GenerateInvoiceSummaryDialogView,
             GenerateInvoiceSummaryDialogViewModel>("SalesInvoicing",
                 "GenerateInvoiceSummaryDialogView");

            // The missing-rates view is paired with GetMissingRatesDialogViewModel. The view-model
            // name does not follow the view name, so this call is the only place that ties them
            // together.
            moduleService.RegisterView<MissingRatesDialogView, GetMissingRatesDialogViewModel>("SalesInvoicing",
                "MissingRatesDialogView");
            // Legal entity mapping start view, with its add/edit dialog two registrations below.
            moduleService.RegisterView<MapLegalEntityStartView,MapLegalEntityStartViewModel>("SalesInvoicing",
                "MapLegalEntityStartView");

            // Start view for consolidated invoice operations; the consolidated vessel views and
            // dialogs registered after it all carry view models.
            moduleService.RegisterView<InvoiceOperationsConsolidatedStartView, InvoiceOperationsConsolidatedStartViewModel>("SalesInvoicing",
                "InvoiceOperationsConsolidatedStartView");

            moduleService.RegisterView<AddEditMapLegalEntityDialogView,AddEditMapLegalEntityDialogViewModel>("SalesInvoicing",
                "AddEditMapLegalEntityDialogView");

            // Consolidated versions of vessel invoice creation, line items, document add/edit,
            // email attachment, preview, and reversal/credit note. Each has a separate view model
            // from the non-consolidated vessel registrations.
            moduleService.RegisterView<CreateVesselSalesInvoiceConsolidatedView, CreateVesselSalesInvoiceConsolidatedViewModel>("SalesInvoicing", "CreateVesselSalesInvoiceConsolidatedView");

            moduleService.RegisterView<VesselBasicLineItemsConsolidatedDialogView, VesselBasicLineItemsConsolidatedDialogViewModel>("SalesInvoicing","VesselBasicLineItemsConsolidatedDialogView");

            moduleService.RegisterView<VesselSalesInvoicingAddDocumentConsolidatedDialogView,VesselSalesInvoicingAddDocumentConsolidatedDialogViewModel>("SalesInvoicing", "VesselSalesInvoicingAddDocumentConsolidatedDialogView");

            moduleService.RegisterView<SalesInvoicingDocumentsAddEditConsolidatedView,SalesInvoicingDocumentsAddEditConsolidatedViewModel>("SalesInvoicing", "SalesInvoicingDocumentsAddEditConsolidatedView");

            moduleService.RegisterView<ConsolidatedAttachToEmailDialogView, ConsolidatedAttachToEmailDialogViewModel>("SalesInvoicing", "ConsolidatedAttachToEmailDialogView");

            moduleService.RegisterView<InvoiceConsolidatedPreviewDocumentView, InvoiceConsolidatedPreviewDocumentViewModel>("SalesInvoicing", "InvoiceConsolidatedPreviewDocumentView");

            moduleService.RegisterView<VesConsReverseAndCreditNoteDialogView, VesConsReverseAndCreditNoteDialogViewModel>("SalesInvoicing", "VesConsReverseAndCreditNoteDialogView");

            // Views for adding/editing and copying vessel sales templates.
            moduleService.RegisterView<AddEditVesselSalesTemplateView, AddEditVesselSalesTemplateViewModel>("SalesInvoicing", "AddEditVesselSalesTemplateView");

            moduleService.RegisterView<CopyVesselSalesTemplateView, CopyVesselSalesTemplateViewModel>("SalesInvoicing", "CopyVesselSalesTemplateView");

            // Account group maintainer start view, then dialogs for adding and copying customer
            // groups and the customer group account validation view.
            moduleService.RegisterView<AccountGroupMaintainerStartView, AccountGroupMaintainerStartViewModel>("SalesInvoicing", "AccountGroupMaintainerStartView");

            moduleService.RegisterView<AddCustGroupMaintainerDialogView, AddCustGroupMaintainerDialogViewModel>("SalesInvoicing", "AddCustGroupMaintainerDialogView");

            moduleService.RegisterView<CopyCustGroupMaintainerDialogView, CopyCustGroupMaintainerDialogViewModel>("SalesInvoicing", "CopyCustGroupMaintainerDialogView");

            moduleService.RegisterView<CustomerGroupAccValidationView, CustomerGroupAccValidationViewModel>("SalesInvoicing", "CustomerGroupAccValidationView");

            // The entity sales orders and quotes group starts here: start view, quotation
            // creation, group dialog and order line navigation.
            moduleService.RegisterView<EntitySalesOrdersStartView, EntitySalesOrdersStartViewModel>("SalesInvoicing", "EntitySalesOrdersStartView");

            moduleService.RegisterView<CreateEntityQuotationView, CreateEntityQuotationViewModel>("SalesInvoicing", "CreateEntityQuotationView");

            moduleService.RegisterView<AddGroupDialogView, AddGroupDialogViewModel>("SalesInvoicing", "AddGroupDialogView");

            moduleService.RegisterView<AddEntitySalesOrderLinesNavigationView, AddEntitySalesOrderLinesNavigationViewModel>("SalesInvoicing", "AddEntitySalesOrderLinesNavigationView");

            // The close-reason dialog uses EntityCloseReasonDialogViewModel, whose name does not
            // match the view name; the reject-reason dialog below follows the same pattern.
            moduleService.RegisterView<EntitySalesQuoteCloseReasonDialogView, EntityCloseReasonDialogViewModel>("SalesInvoicing", "EntitySalesQuoteCloseReasonDialogView");

            // Part creation view for entity sales orders, followed by the quote approval wizard
            // dialog.
            moduleService.RegisterView<EntitySalesOrderCreatePartView, EntitySalesOrderCreatePartViewModel>("SalesInvoicing", "EntitySalesOrderCreatePartView");

            moduleService.RegisterView<EntitySalesQuoteApproveWizardDialogView, EntitySalesQuoteApproveWizardDialogViewModel>("SalesInvoicing", "EntitySalesQuoteApproveWizardDialogView");

            // Search start view for entity sales quotes and orders, then the print, preview and
            // email views for quotes.
            moduleService.RegisterView<EntitySearchSalesQuotesAndOrderStartView, EntitySearchSalesQuotesAndOrderStartViewModel>("SalesInvoicing", "EntitySearchSalesQuotesAndOrderStartView");

            moduleService.RegisterView<EntityPrintQuoteDialogView, EntityPrintQuoteDialogViewModel>("SalesInvoicing", "EntityPrintQuoteDialogView");

            moduleService.RegisterView<EntityPreviewQuoteDocumentView, EntityPreviewQuoteDocumentViewModel>("SalesInvoicing", "EntityPreviewQuoteDocumentView");

            moduleService.RegisterView<EntitySalesQuoteEmailView, EntitySalesQuoteEmailViewModel>("SalesInvoicing", "EntitySalesQuoteEmailView");

            // The copy-quote view is the only entity sales registration that gives no view model.
            moduleService.RegisterView<SalesOrderCopyQuoteView>("SalesInvoicing", "SalesOrderCopyQuoteView");

            // The reject-reason dialog is paired with EntityRejectReasonDialogViewModel; this call
            // is the only place that ties them together.
            moduleService.RegisterView<EntitySalesQuoteRejectReasonDialogView, EntityRejectReasonDialogViewModel>("SalesInvoicing", "EntitySalesQuoteRejectReasonDialogView");

            // Memo view for entity sales orders, project code analysis view and project code
            // lookup dialog.
            moduleService.RegisterView<CreateEntitySalesOrderMemoView, CreateEntitySalesOrderMemoViewModel>("SalesInvoicing", "CreateEntitySalesOrderMemoView");

            moduleService.RegisterView<EntProjectCodeAnalysisView, EntProjectCodeAnalysisViewModel>("SalesInvoicing", "EntProjectCodeAnalysisView");

            moduleService.RegisterView<EntityProjectCodeLookupDialogView, EntityProjectCodeLookupDialogViewModel>("SalesInvoicing", "EntityProjectCodeLookupDialogView");

            // Navigation item view for entity sales orders, then a lookup dialog over all entity
            // project codes.
            moduleService.RegisterView<EntitySalesOrderNavItemView, EntitySalesOrderNavItemViewModel>("SalesInvoicing", "EntitySalesOrderNavItemView");

            moduleService.RegisterView<AllEntityProjectCodeLookupDialogView, AllEntityProjectCodeLookupDialogViewModel>("SalesInvoicing", "AllEntityProjectCodeLookupDialogView");

            // Shipment confirmation wizard and the dialog for a won quote.
            moduleService.RegisterView<ConfirmShipmentWizardView, ConfirmShipmentWizardViewModel>("SalesInvoicing", "ConfirmShipmentWizardView");

            moduleService.RegisterView<EntitySalesQuoteWonDialogView, EntitySalesQuoteWonDialogViewModel>("SalesInvoicing", "EntitySalesQuoteWonDialogView");

            // The only registration whose key is a shared constant from the Common module
            // navigation, not a literal. Callers that use the same constant always match the key,
            // whatever its value.
            moduleService.RegisterView<SalesShipmentDetailNavigationView, SalesShipmentDetailNavigationViewModel>("SalesInvoicing", EvraTo.Framework.Common.ModuleNavigation.SalesInvoicing.Constants.SalesShipmentDetailNavigationView);

            // Quotes overview start view, purchase-order edit dialog for quotes and entity project
            // code dialog.
            moduleService.RegisterView<EntitySalesQuotesOverviewStartView, EntitySalesQuotesOverviewStartViewModel>("SalesInvoicing", "EntitySalesQuotesOverviewStartView");

            moduleService.RegisterView<EntitySalesQuoteEditPoDialogView, EntitySalesQuoteEditPoDialogViewModel>("SalesInvoicing", "EntitySalesQuoteEditPoDialogView");

            moduleService.RegisterView<EntityProjectCodeDialogView, EntityProjectCodeDialogViewModel>("SalesInvoicing", "EntityProjectCodeDialogView");

            // Dialogs for period descriptions in group maintenance, generating billing for a
            // customer, and period descriptions in automatic configurations.
            moduleService.RegisterView<AddPeriodDescGroupMaintainerDialogView, AddPeriodDescGroupMaintainerDialogViewModel>("SalesInvoicing", "AddPeriodDescGroupMaintainerDialogView");

            moduleService.RegisterView<AddCustGenerateBillingDialogView, AddCustGenerateBillingDialogViewModel>("SalesInvoicing", "AddCustGenerateBillingDialogView");

            moduleService.RegisterView<AddPeriodDescAutoConfigsDialogView, AddPeriodDescAutoConfigsDialogViewModel>("SalesInvoicing", "AddPeriodDescAutoConfigsDialogView");

            // Last registration: the project-for-entity view. A new view is added by another call
            // in this method, with the module name "SalesInvoicing" and a key that no existing
            // registration here already uses.
            moduleService.RegisterView<EntViewProjectForEntityView, EntViewProjectForEntityViewModel>("SalesInvoicing", "EntViewProjectForEntityView");
        }
    }
}
