/*
 * Registers the "Common" module with its base class: GetModuleInfo supplies the module name, an
 * icon resource key and a true flag, and RegisterViews adds dialog and view types to the supplied
 * IModuleService. Each registration is filed under the "Common" module name and a string key, and
 * most also name a view model type. RegisterViews first calls RichTextBoxHelper.LoadWithoutMEF,
 * then makes its registrations in one straight sequence with no branching, so its whole effect is
 * the set of view, view model and key entries it adds. Keys come either from string literals or
 * from nameof on a type, and the two forms react differently when a type is renamed.
 */
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Module.View;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.View.CreateInvoiceManually;
using EvraTo.Framework.Common.Module.ViewModel.CreateInvoiceManually;
using EvraTo.Framework.Common.Module.View.OrderSearch;
using EvraTo.Framework.Common.Module.ViewModel.OrderSearch;
using EvraTo.Framework.Common.Module.View.Documents;
using EvraTo.Framework.Common.Module.ViewModelBase.Documents;
using EvraTo.Framework.Common.Module.ViewModel.Documents;
using EvraTo.Framework.Common.Module.View.InvoicePosting;
using EvraTo.Framework.Common.Module.ViewModel.InvoicePosting;
using EvraTo.Framework.Common.Module.View.PostFixtureARInvoiceDetails;
using EvraTo.Framework.Common.Module.ViewModel.PostFixtureARInvoiceDetails;
using EvraTo.Framework.Common.Module.View.EntityInvoiceDetails;
using EvraTo.Framework.Common.Module.ViewModel.EntityInvoiceDetails;
using EvraTo.Framework.Common.Module.View.EntityARInvoiceDetails;
using EvraTo.Framework.Common.Module.ViewModel.EntityARInvoiceDetails;
using EvraTo.Framework.Common.Module.View.CreateMemo;
using EvraTo.Framework.Common.Module.ViewModel.CreateMemo;
using EvraTo.Framework.Common.Module.ViewModel.Forms;
using EvraTo.Framework.Common.Module.View.CreateInvoiceMemo;
using EvraTo.Framework.Common.Module.ViewModel.CreateInvoiceMemo;
using EvraTo.Framework.Common.Module.View.EntityInvoiceMemo;
using EvraTo.Framework.Common.Module.ViewModel.EntityInvoiceMemo;
using EvraTo.Framework.Common.Module.View.Reports;
using EvraTo.Framework.Common.Module.ViewModel.Reports;
using EvraTo.Framework.Common.Module.View.Email;
using EvraTo.Framework.Common.Module.ViewModel.Email;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.View.SupportingDocuments;
using EvraTo.Framework.Common.Module.ViewModel.SupportingDocuments;
using EvraTo.Framework.Common.Module.View.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.View.RechargeRecovery;
using EvraTo.Framework.Common.Module.ViewModel.RechargeRecovery;
using EvraTo.Framework.Common.Module.View.HierarchyExplorer;
using EvraTo.Framework.Common.Module.ViewModel.HierarchyExplorer;
using EvraTo.Framework.Common.Module.ViewModel.BankDetail;
using EvraTo.Framework.Common.Module.View.PositionList;
using EvraTo.Framework.Common.Module.ViewModel.PositionList;
using EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager;
using EvraTo.Framework.Common.Module.View.Reports.Input;
using EvraTo.Framework.Common.Module.ViewModelBase.Reports.Input;
using EvraTo.Framework.Common.Module.View.Spares;
using EvraTo.Framework.Common.Module.ViewModel.Spares;
using EvraTo.Framework.Common.Module.ViewModel.SearchLocation;
using EvraTo.Framework.Common.Module.View.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.Risk_Assessment;
using EvraTo.Framework.Common.Module.View.PlannedMaintenance.MapRA;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance.MapRA;
using EvraTo.Framework.Common.Module.View.Replication;
using EvraTo.Framework.Common.Module.ViewModel.Replication;
using EvraTo.Framework.Common.Module.View.PCInventory;
using EvraTo.Framework.Common.Module.ViewModel.PCInventory;
using EvraTo.Framework.Common.Module.ViewModel.InspectionMaintainer;
using EvraTo.Framework.Common.Module.View.QuestionLibrary;
using EvraTo.Framework.Common.Module.ViewModel.QuestionLibrary;
using EvraTo.Framework.Common.Module.ViewModel.ImageViewer;
using EvraTo.Framework.Common.Module.View.LinkHazocc;
using EvraTo.Framework.Common.Module.ViewModel.LinkHazocc;
using EvraTo.Framework.Common.Module.View.Port;
using EvraTo.Framework.Common.Module.ViewModel.Port;
using EvraTo.Framework.Common.Module.ViewModel.Port.VesselAlertAcknowledgement;
using EvraTo.Framework.Common.Module.View.ViewAttachments;
using EvraTo.Framework.Common.Module.ViewModel.ViewAttachments;
using EvraTo.Framework.Common.Module.View.LinkDialogs;
using EvraTo.Framework.Common.Module.ViewModel.LinkDialogs;
using EvraTo.Framework.Common.Module.View.LinkDialogs.InsuranceClaim;
using EvraTo.Framework.Common.Module.View.PMSLibrary;
using EvraTo.Framework.Common.Module.ViewModel.PMSLibrary;
using EvraTo.Framework.Common.Module.View.BlockSpares;
using EvraTo.Framework.Common.Module.ViewModel.BlockSpares;
using EvraTo.Framework.Common.Module.View.EntityOrderSearch;
using EvraTo.Framework.Common.Module.ViewModel.EntityOrderSearch;
using EvraTo.Framework.Common.Module.View.DefectManager;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Framework.Common.Module.View.OrderRequistion;
using EvraTo.Framework.Common.Module.ViewModel.OrderRequistion;
using EvraTo.Framework.Common.Module.View.CreateEntityMemo;
using EvraTo.Framework.Common.Module.ViewModel.CreateEntityMemo;
using EvraTo.Framework.Common.Module.View.InspectionManager;
using EvraTo.Framework.Common.Module.ViewModel.InspectionManager;
using EvraTo.Framework.Common.Module.View.CommonMapSpare;
using EvraTo.Framework.Common.Module.ViewModel.CommonMapSpare;
using EvraTo.Framework.Common.Module.ViewModel.Maps;
using EvraTo.Framework.Common.Module.View.EntityCreateInvoiceManually;
using EvraTo.Framework.Common.Module.ViewModel.EntityCreateInvoiceManually;
using EvraTo.Framework.Common.Module.View.LinkWorkOrderHistory;
using EvraTo.Framework.Common.Module.ViewModel.LinkWorkOrderHistory;
using EvraTo.Framework.Common.Module.View.LandingPort;
using EvraTo.Framework.Common.Module.ViewModel.LandingPort;
using EvraTo.Framework.Common.Module.View.VesLookupMultiSelect;
using EvraTo.Framework.Common.Module.ViewModel.VesLookupMultiSelect;
using EvraTo.Framework.Common.Module.ViewModel.MapUnmapRoles;
using EvraTo.Framework.Common.Module.View.Voyage.CIIWithCorrection;
using EvraTo.Framework.Common.Module.ViewModel.Voyage.CIIWithCorrection;
using EvraTo.Framework.Common.Module.ViewModel.MapUser;
using EvraTo.Framework.Common.Module.View.OfficeStakeholdersSetup;
using EvraTo.Framework.Common.Module.ViewModel.OfficeStakeholdersSetup;
using EvraTo.Framework.Common.Module.View.CompanyMaintainer.Details;
using EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Details;
using EvraTo.Framework.Common.Module.View.QuestionLibrary.AlertMaintainerQuestionLibrary;
using EvraTo.Framework.Common.Module.ViewModel.QuestionLibrary.AlertMaintainerQuestionLibrary;
using EvraTo.Framework.Common.Module.View.EntityPOReports;
using EvraTo.Framework.Common.Module.ViewModel.EntityPOReports;
using EvraTo.Framework.Common.Module.View.CrewRiskAssessment;
using EvraTo.Framework.Common.Module.ViewModel.CrewRiskAssessment;
using EvraTo.Framework.Common.Module.View.VesselRouting;
using EvraTo.Framework.Common.Module.ViewModel.VesselRouting;
using EvraTo.Framework.Common.Module.View.LandingBasket;
using EvraTo.Framework.Common.Module.ViewModel.LandingBasket;
using EvraTo.Framework.Common.Module.View.AgentDetail;
using EvraTo.Framework.Common.Module.ViewModel.AgentDetail;
using EvraTo.Framework.Common.Module.View.FixedAssetProject;
using EvraTo.Framework.Common.Module.View.CompanyMaintainer.CoveredPorts;
using EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.CoveredPorts;
using EvraTo.Framework.Common.Module.View.CompanyMaintainer.Documents;
using EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Documents;
using EvraTo.Framework.Common.Module.View.CompanyMaintainer.DeliveryAddress;
using EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.DeliveryAddress;
using EvraTo.Framework.Common.Module.View.CompanyMaintainer.Contacts;
using EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Contacts;
using EvraTo.Framework.Common.Module.View.CompanyMaintainer.Accounts;
using EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Accounts;
using EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Accounts.ManageDiscount;
using EvraTo.Framework.Common.Module.View.CompanyMaintainer.AssociateSupplier;
using EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.AssociateSupplier;
using EvraTo.Framework.Common.Module.View.CompanyMaintainer.CurrencyAndServices;
using EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.CurrencyAndServices;
using EvraTo.Framework.Common.Module.View.EnvironmentManagement;
using EvraTo.Framework.Common.Module.ViewModel.EnvironmentManagement;
using EvraTo.Framework.Common.Module.View.Crew;
using EvraTo.Framework.Common.Module.ViewModel.Crew;
using EvraTo.Framework.Common.Module.View.MarineGuidanceDocumentMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.MarineGuidanceDocumentMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.CompanyDetail;
using EvraTo.Framework.Common.Module.View.EntityPOOrderSearch;
using EvraTo.Framework.Common.Module.ViewModel.EntityPOOrderSearch;
using EvraTo.Framework.Common.Module.View.PendingCertificate;
using EvraTo.Framework.Common.Module.ViewModel.PendingCertificate;
using EvraTo.Framework.Common.Module.View.CommonAttachSupplier;
using EvraTo.Framework.Common.Module.ViewModel.CommonAttachSupplier;
using EvraTo.Framework.Common.Module.View.Chat;
using EvraTo.Framework.Common.Module.ViewModel.Chat;
using EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard;
using EvraTo.Framework.Common.Module.View.CommonCloseDefectWorkOrder;
using EvraTo.Framework.Common.Module.ViewModel.CommonCloseDefectWorkOrder;
using EvraTo.Framework.Common.Module.View.CommonLinkFindingWizard;
using EvraTo.Framework.Common.Module.ViewModel.CommonLinkFindingWizard;
using EvraTo.Framework.Common.Module.View.CommonLinkCertificate;
using EvraTo.Framework.Common.Module.ViewModel.CommonLinkCertificate;
using EvraTo.Framework.Common.Module.View.FleetLookup;
using EvraTo.Framework.Common.Module.ViewModel.FleetLookup;
using EvraTo.Framework.Common.Module.View.CrewTeamHierarchy;
using EvraTo.Framework.Common.Module.ViewModel.CrewTeamHierarchy;
using EvraTo.Framework.Common.Module.View.HazOcc;
using EvraTo.Framework.Common.Module.ViewModel.HazOcc;
using EvraTo.Framework.Common.Module.View.CommonAddCrew;
using EvraTo.Framework.Common.Module.ViewModel.CommonAddCrew;
using EvraTo.Framework.Common.Module.View.VesselOperationalIndex;
using EvraTo.Framework.Common.Module.ViewModel.VesselOperationalIndex;
using EvraTo.Framework.Common.Module.View.CommonMapLandingItem;
using EvraTo.Framework.Common.Module.ViewModel.CommonMapLandingItem;
using EvraTo.Framework.Common.Module.ViewModel.ManagementOfChange;
using EvraTo.Framework.Common.Module.View.VesselContractDetail;
using EvraTo.Framework.Common.Module.ViewModel.VesselContractDetail;
using EvraTo.Framework.Common.Module.View.PurchaseOrderTrackers;
using EvraTo.Framework.Common.Module.ViewModel.PurchaseOrderTracker;
using EvraTo.Framework.Common.Module.View.ChatV;
using EvraTo.Framework.Common.Module.ViewModel.ChatV;
using EvraTo.Framework.Common.Module.View.VesDeliveryFeedback;
using EvraTo.Framework.Common.Module.ViewModel.VesDeliveryFeedback;
using EvraTo.Framework.Common.Module.View.DocumentHierarchyExplorer;
using EvraTo.Framework.Common.Module.ViewModel.DocumentHierarchyExplorer;
using EvraTo.Framework.Common.Module.View.CommonAddThirdPartyCrew;
using EvraTo.Framework.Common.Module.ViewModel.CommonAddThirdPartyCrew;
using EvraTo.Framework.Common.Module.View.FinanceBatchJob;
using EvraTo.Framework.Common.Module.ViewModel.FinanceBatchJob;
using EvraTo.Framework.Common.Module.View.JSALibrary;
using EvraTo.Framework.Common.Module.ViewModel.JSALibrary;
using EvraTo.Framework.Common.Module.ViewModel.MaintainerRA;
using EvraTo.Framework.Common.Module.View.VesselConsolidatedInvoiceDetail;
using EvraTo.Framework.Common.Module.ViewModel.VesselConsolidatedInvoiceDetail;
using EvraTo.Framework.Common.Module.View.VNotification;
using EvraTo.Framework.Common.Module.ViewModel.VNotification;
using EvraTo.Framework.Common.Module.View.ViewComparatorInvoice;
using EvraTo.Framework.Common.Module.ViewModel.ViewComparatorInvoice;
using EvraTo.Framework.Common.Module.View.Spares.AddToPurchBasket;
using EvraTo.Framework.Common.Module.ViewModel.Spares.AddToPurchBasket;
using EvraTo.Framework.Common.Module.View.Spares.PurchaseBasket;
using EvraTo.Framework.Common.Module.ViewModel.Spares.PurchaseBasket;
using EvraTo.Framework.Common.Module.View.CommonAddSurveyAndServices;
using EvraTo.Framework.Common.Module.ViewModel.CommonAddSurveyAndServices;
using EvraTo.Framework.Common.Module.View.YTDBudget;
using EvraTo.Framework.Common.Module.ViewModel.YTDBudget;
using EvraTo.Framework.Common.Module.View.TrackAndPendingOrder;
using EvraTo.Framework.Common.Module.ViewModel.TrackAndPendingOrder;
using EvraTo.Framework.Common.Module.View.BotTemplateUploadStatus;
using EvraTo.Framework.Common.Module.ViewModel.BotTemplateUploadStatus;
using EvraTo.Framework.Common.Module.ViewModel.CommonVesselMapping;
using EvraTo.Framework.Common.Module.View.CommonLinkJobMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.CommonLinkJobMaintainer;
using EvraTo.Framework.Common.Module.View.CommonCopyJobToVessel;
using EvraTo.Framework.Common.Module.ViewModel.CommonCopyJobToVessel;

namespace EvraTo.Framework.Common.Module
{
    /// <summary>
    /// Module entry point. It names the module and maps every shared dialog and view to a string
    /// key, so other modules can open them by key without referencing these types.
    /// </summary>
    public class ModuleInit : BaseModuleInit
    {

        /// <summary>
        /// Return the Module info
        /// </summary>
        /// <returns>Module Info class</returns>
        protected override ModuleInfo GetModuleInfo()
        {
            // All registrations below use "Common" as their module name, and it must stay equal to
            // the name given here. The icon resource key "CommonGeometry" must exist in loaded
            // resources for the icon to resolve.
            return new ModuleInfo(
                "Common",
                new ResourceIcon("CommonGeometry"), true);
        }


        /// <summary>
        /// Every entry is keyed by the pair ("Common", key), and callers find a view only by that
        /// exact string. A key built with nameof follows type renames, while a literal string does
        /// not and must be changed by hand alongside callers. Duplicate keys are only safe if the
        /// module service allows them. Within this method, each key other than those noted appears
        /// once.
        /// </summary>
        public override void RegisterViews(IModuleService moduleService)
        {
            // Runs before any view is registered, so whatever the helper loads is in place before
            // any of these dialogs can be opened. Keep it first if the list is reordered.
            RichTextBoxHelper.LoadWithoutMEF();

            // PortLookupView
            moduleService.RegisterView<PortLookupView>("Common", "PortLookupDialog");
            // Registered with no view model type, unlike most entries. Any view model must come
            // from the view itself or from the service's default.
            moduleService.RegisterView<AirportLookupView>("Common", "AirportLookupDialog");
            // The key ends in "Dialog" while the view type ends in "View", so the string cannot be
            // derived from the type name and callers must pass "AccountCodeLookupDialog" as
            // written. Unlike the port and airport lookups before it, this entry also names its
            // view model type.
            moduleService.RegisterView<AccountCodeLookupView, AccountCodeLookupViewModel>("Common", "AccountCodeLookupDialog");
            // This literal key is spelled the same as the view type. Replacing it with
            // nameof(CompanyLookupView) would give the same string today, so callers would see no
            // difference until the type is renamed.
            moduleService.RegisterView<CompanyLookupView, CompanyLookupViewModel>("Common", "CompanyLookupView");
            // Fully qualified because the related-companies types are not imported by the using
            // list above. The key is a literal, so renaming the view does not change it.
            moduleService.RegisterView<Common.Module.View.CompanyMaintainer.RelatedCompanies.CompanyChildMappingView, EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.RelatedCompanies.CompanyChildMappingViewModel>("Common", "CompanyChildMappingView");

            // The same view is registered again under "UserLookupView" further down. Both keys
            // must stay, so callers using either name still resolve the dialog.
            moduleService.RegisterView<UserLookupView>("Common", "UserLookupDialog");
            // nameof keys track the view type name. Renaming the view here renames the key, and
            // every caller passing the old string then fails to find it.
            moduleService.RegisterView<VesselOrderCreateInvoiceManuallyView, VesselOrderCreateInvoiceManuallyDialogViewModel>("Common", nameof(VesselOrderCreateInvoiceManuallyView));
            // The literal key equals the simple type name. This account lookup is separate from
            // "AccountCodeLookupDialog", "AllPostingAccountCodeLookupView" and the account library
            // lookup, each with its own view model, so a caller picks the account list by the key
            // it passes.
            moduleService.RegisterView<ChartDetailAccountLookupView, ChartDetailAccountLookupViewModel>("Common", "ChartDetailAccountLookupView");
            // This is a second key for the same view as "UserLookupDialog". Removing either one
            // breaks any caller that opens the dialog by that name.
            moduleService.RegisterView<UserLookupView>("Common", "UserLookupView");
            // This accounting company lookup is kept apart from the plain "CompanyLookupView" and
            // from the parent and related accounting company lookups, which are registered later
            // under nameof keys.
            moduleService.RegisterView<AccountingCompanyLookupView, AccountingCompanyLookupViewModel>("Common", "AccountingCompanyLookupView");
            // Order search is registered here under a literal key. The entity order search
            // navigation and "EntityPOOrderLookupView" later in the list use their own types and
            // keys, so changing this pair does not touch them.
            moduleService.RegisterView<OrderSearchView, OrderSearchViewModel>("Common", "OrderSearchView");
            // This is the general component lookup. "MaintainerComponentLookupView" near the end
            // is a different view and view model pair with its own key, so a change here does not
            // carry over to it.
            moduleService.RegisterView<ComponentLookupView, ComponentLookupViewModel>("Common", "ComponentLookupView");
            // Rank lookup under a literal key. "MarineRankLookupView" and "LinkRankDialogView" are
            // separate registrations with their own view models.
            moduleService.RegisterView<RankLookupView, RankLookupViewModel>("Common", "RankLookupView");
            // The key "UploadCloudDocuments" does not follow the type name, so callers must use
            // the literal string.
            moduleService.RegisterView<DocumentUploadView, DocumentUploadNavigationViewModel>("Common", "UploadCloudDocuments");
            // The four main invoice dialogs from here on use nameof keys, so each key equals its
            // view's simple name, for example "InvoiceMainDialogView". The consolidated AR invoice
            // dialog registered much later uses a literal key instead.
            moduleService.RegisterView<InvoiceMainDialogView, InvoiceMainDialogViewModel>("Common", nameof(InvoiceMainDialogView));
            // This is the PFAR variant of the invoice dialog. Its key is the string
            // "PFARInvoiceMainDialogView" that nameof produces, and it changes if the view type is
            // renamed.
            moduleService.RegisterView<PFARInvoiceMainDialogView, PFARInvoiceMainDialogViewModel>("Common", nameof(PFARInvoiceMainDialogView));
            // The entity invoice dialog has its own view model type, separate from the vessel form
            // above, so each pair can change without affecting the other's key.
            moduleService.RegisterView<EntityInvoiceMainDialogView, EntityInvoiceMainDialogViewModel>("Common", nameof(EntityInvoiceMainDialogView));
            // The entity AR invoice dialog takes its key from nameof, which gives
            // "EntityARInvoiceMainDialogView".
            moduleService.RegisterView<EntityARInvoiceMainDialogView, EntityARInvoiceMainDialogViewModel>("Common", nameof(EntityARInvoiceMainDialogView));
            // Registered without a view model type, like the port, airport and user lookups above.
            moduleService.RegisterView<AllVesselLookupView>("Common", "AllVesselLookupView");
            // The generic arguments give no view model type here either, so this registration
            // supplies only the view.
            moduleService.RegisterView<BankAccountLookupView>("Common", "BankAccountLookupView");
            // From here on the lookups pair each view with a view model of matching name, and each
            // literal key repeats the view's simple name.
            moduleService.RegisterView<AuxiliaryListLookupView, AuxiliaryListLookupViewModel>("Common", "AuxiliaryListLookupView");
            // The PF voyage lookup on the next line is a different pair, so the two keys open
            // different dialogs with different view models.
            moduleService.RegisterView<VoyageLookupView, VoyageLookupViewModel>("Common", "VoyageLookupView");
            // The key is the literal type name. The "PF" prefix is part of the string, and callers
            // must keep it.
            moduleService.RegisterView<PFVoyageLookupView, PFVoyageLookupViewModel>("Common", "PFVoyageLookupView");
            moduleService.RegisterView<CharterAdvancedLookupView, CharterAdvancedLookupViewModel>("Common", "CharterAdvancedLookupView");
            // This is the generic memo dialog. The invoice, entity invoice, order, entity, dispute
            // and common memo dialogs are registered separately with their own view models, so a
            // caller chooses the memo kind by key.
            moduleService.RegisterView<CreateMemoView, CreateMemoViewModel>("Common", "CreateMemoView");
            // VesselLookupView and CommonVesselLookupView on the next line are distinct pairs. The
            // other vessel lookups registered later (all-vessel, payroll, crew expense, insurance,
            // craft, technical) each have their own key too.
            moduleService.RegisterView<VesselLookupView, VesselLookupViewModel>("Common", "VesselLookupView");
            moduleService.RegisterView<CommonVesselLookupView, CommonVesselLookupViewModel>("Common", "CommonVesselLookupView");
            moduleService.RegisterView<InspectionRefNoLookupView, InspectionRefNoLookupViewModel>("Common", "InspectionRefNoLookupView");
            moduleService.RegisterView<MakerLookupView, MakerLookupViewModel>("Common", "MakerLookupView");
            // The form dialogs from here to the template dropdown control each get their own key
            // and view model.
            moduleService.RegisterView<SelectFormsView, SelectFormsViewModel>("Common", "SelectFormsView");
            moduleService.RegisterView<SelectFormGroupView, SelectFormGroupViewModel>("Common", "SelectFormGroupView");
            moduleService.RegisterView<EditFormTemplateView, EditFormTemplateViewModel>("Common", "EditFormTemplateView");
            // The view model name contains "Vessel" where the view name does not. The key follows
            // the view, so it is "SelectFormAllocationView".
            moduleService.RegisterView<SelectFormAllocationView, SelectFormVesselAllocationViewModel>("Common", "SelectFormAllocationView");
            // This is the only nameof key in the block of form dialogs. Renaming EditFormView
            // changes this key, while the literal keys around it stay fixed.
            moduleService.RegisterView<EditFormView, EditFormViewModel>("Common", nameof(EditFormView));
            // The grid and dropdown controls of the form template editor are registered as views
            // in their own right, each under a literal key equal to its type name.
            moduleService.RegisterView<EditFormTemplateGridViewControlView, EditFormTemplateGridViewControlViewModel>("Common", "EditFormTemplateGridViewControlView");
            moduleService.RegisterView<EditFormTemplateDropdownControlView, EditFormTemplateDropdownControlViewModel>("Common", "EditFormTemplateDropdownControlView");
            moduleService.RegisterView<DesignerLookupView, DesignerLookupViewModel>("Common", "DesignerLookupView");
            moduleService.RegisterView<ModelLookupView, ModelLookupViewModel>("Common", "ModelLookupView");
            // The oil grade type lookup is separate from "OilGradeTypeListingNavigationView",
            // which is registered later with its own view model.
            moduleService.RegisterView<OilGradeTypeLookupView, OilGradeTypeLookupViewModel>("Common", "OilGradeTypeLookupView");
            // The invoice memo dialog's key keeps the "Dialog" infix of the type name. The entity
            // invoice memo dialog on the next line orders its words differently,
            // "EntityInvoiceCreateMemoDialogView".
            moduleService.RegisterView<CreateInvoiceMemoDialogView, CreateInvoiceMemoDialogViewModel>("Common", "CreateInvoiceMemoDialogView");
            moduleService.RegisterView<EntityInvoiceCreateMemoDialogView, EntityInvoiceCreateMemoDialogViewModel>("Common", "EntityInvoiceCreateMemoDialogView");
            // Each report from here to the vessel stored orders report pairs a report view with a
            // like-named view model. Entity versions of most of these are registered later under
            // keys starting with "Entity".
            moduleService.RegisterView<OrderAccrualsReportView, OrderAccrualsReportViewModel>("Common", "OrderAccrualsReportView");
            moduleService.RegisterView<OutstandingDeliveryInformationReportView, OutstandingDeliveryInformationReportViewModel>("Common", "OutstandingDeliveryInformationReportView");
            moduleService.RegisterView<OutstandingOrderByAccountReportView, OutstandingOrderByAccountReportViewModel>("Common", "OutstandingOrderByAccountReportView");
            moduleService.RegisterView<SupplierPurchaseOrdersReportView, SupplierPurchaseOrdersReportViewModel>("Common", "SupplierPurchaseOrdersReportView");
            moduleService.RegisterView<VesselOrderStatusReportView, VesselOrderStatusReportViewModel>("Common", "VesselOrderStatusReportView");
            // The defect list and inspection list reports on this and the next line are keyed by
            // literal names that match their types.
            moduleService.RegisterView<VesselDefectListReportView, VesselDefectListReportViewModel>("Common", "VesselDefectListReportView");
            moduleService.RegisterView<VesselInspectionListReportView, VesselInspectionListReportViewModel>("Common", "VesselInspectionListReportView");
            moduleService.RegisterView<VesselStoredOrdersReportView, VesselStoredOrdersReportViewModel>("Common", "VesselStoredOrdersReportView");
            // This nameof key sits among literal neighbours. The string is "EmailDialogView" now,
            // but it moves with any rename of the view type.
            moduleService.RegisterView<EmailDialogView, EmailDialogViewModel>("Common", nameof(EmailDialogView));
            // The entity counterpart registered later reverses the word order to
            // "EntityInvoiceComparisonReportView", so neither key can be built from the other by
            // adding a prefix.
            moduleService.RegisterView<ComparisonInvoiceReportView, ComparisonInvoiceReportViewModel>("Common", "ComparisonInvoiceReportView");
            // Disputed invoice report. Its entity version is registered later as
            // "EntityDisputedInvoiceReportView".
            moduleService.RegisterView<DisputedInvoiceReportView, DisputedInvoiceReportViewModel>("Common", "DisputedInvoiceReportView");
            // The order memo dialog is separate from "CreateMemoView" and from the invoice memo
            // dialogs, and it has its own view model.
            moduleService.RegisterView<CreateOrderMemoView, CreateOrderMemoViewModel>("Common", "CreateOrderMemoView");
            // The view model is qualified to pick the Vessel namespace type, since more than one
            // imported namespace could supply that name.
            moduleService.RegisterView<SystemAreaComponentTreeView, EvraTo.Framework.Common.Module.ViewModel.Vessel.SystemAreaComponentTreeViewModel>("Common", "SystemAreaComponentTreeView");
            // The view model name has "Docs" where the view name has "Doc". The key follows the
            // view's spelling, "POSupportingDocNavigationView".
            moduleService.RegisterView<POSupportingDocNavigationView, POSupportingDocsNavigationViewModel>("Common", "POSupportingDocNavigationView");
            // Crew lookup. "OnBoardCrewLookupView", "HDMCrewLookupView" and the report crew select
            // dialogs are separate registrations with their own keys.
            moduleService.RegisterView<CrewLookupView, CrewLookupViewModel>("Common", "CrewLookupView");
            moduleService.RegisterView<OnBoardCrewLookupView, OnBoardCrewLookupViewModel>("Common", "OnBoardCrewLookupView");
            // The three TOM lookups sit side by side, each with its own key and view model.
            moduleService.RegisterView<TOMCategoryLookupView, TOMCategoryLookupViewModel>("Common", "TOMCategoryLookupView");
            moduleService.RegisterView<TOMTypeLookupView, TOMTypeLookupViewModel>("Common", "TOMTypeLookupView");
            moduleService.RegisterView<TOMSystemAreaLookupView, TOMSystemAreaLookupViewModel>("Common", "TOMSystemAreaLookupView");
            moduleService.RegisterView<SiteLookupView, SiteLookupViewModel>("Common", "SiteLookupView");
            // The keys keep the capitalisation of their type names exactly, "MocLookupView" here
            // and "JSALookupView" on the next line.
            moduleService.RegisterView<MocLookupView, MocLookupViewModel>("Common", "MocLookupView");
            moduleService.RegisterView<JSALookupView, JSALookupViewModel>("Common", "JSALookupView");
            // This attachment add dialog uses a navigation view model. "ViewAttachmentsDialogView"
            // and "CommonAttachmentsDialogView" later are separate entries with their own keys.
            moduleService.RegisterView<AddAttachmentsNavigationView, AddAttachmentsNavigationViewModel>("Common", "AddAttachmentsNavigationView");
            // The recharge lines dialog is distinct from the entity PO recharge and recovery
            // dialogs, which are registered later under nameof keys.
            moduleService.RegisterView<AddEditRechargeLinesDialogView, AddEditRechargeLinesDialogViewModel>("Common", "AddEditRechargeLinesDialogView");
            // HierarchyExplorerViewModel is paired with two views here and on the next line.
            // Changing it affects both "HierarchyExplorerView" and "HierarchySystemAreaView".
            moduleService.RegisterView<HierarchyExplorerView, HierarchyExplorerViewModel>("Common", "HierarchyExplorerView");
            // Shares its view model type with "HierarchyExplorerView", so both keys depend on the
            // same view model contract.
            moduleService.RegisterView<HierarchySystemAreaView, HierarchyExplorerViewModel>("Common", "HierarchySystemAreaView");
            // The bank detail dialog is separate from the bank details add/edit navigation view
            // and the IBan view, which are registered further down.
            moduleService.RegisterView<BankDetailDialogView, BankDetailDialogViewModel>("Common", "BankDetailDialogView");
            moduleService.RegisterView<SeaRoutesWeatherDetailView, SeaRoutesWeatherDetailViewModel>("Common", "SeaRoutesWeatherDetailView");
            moduleService.RegisterView<VesselServiceLookupView, VesselServiceLookupViewModel>("Common", "VesselServiceLookupView");
            moduleService.RegisterView<FormTemplatePreviewView, FormTemplatePreviewViewModel>("Common", "FormTemplatePreviewView");
            // The posting account code lookup is distinct from "AccountCodeLookupDialog", so
            // callers choose the account list by key.
            moduleService.RegisterView<AllPostingAccountCodeLookupView, AllPostingAccountCodeLookupViewModel>("Common", "AllPostingAccountCodeLookupView");
            // The spare mapping dialog is separate from "CommonMapSpareNavigationView", a
            // different pair registered later with its own key.
            moduleService.RegisterView<MapSparesDialogView, MapSparesDialogViewModel>("Common", "MapSparesDialogView");
            // The location add view uses a literal key. The search location dialog later uses a
            // nameof key instead.
            moduleService.RegisterView<CommonAddLocationView, CommonAddLocationViewModel>("Common", "CommonAddLocationView");
            moduleService.RegisterView<CrewUserVesselLookupView, CrewUserVesselLookupViewModel>("Common", "CrewUserVesselLookupView");
            // The staff add/edit dialog's literal key matches its type name.
            moduleService.RegisterView<CommonAddEditStaffDialogView, CommonAddEditStaffDialogViewModel>("Common", "CommonAddEditStaffDialogView");
            // The paired type has no "ViewModel" suffix, but it is registered as this view's view
            // model all the same.
            moduleService.RegisterView<GeneralParameterValueMultiSelectDialogView, GeneralParameterValueMultiSelectDialog>("Common", nameof(GeneralParameterValueMultiSelectDialogView));
            // Spares usage history and, on the next line, duplicate spare detail are each keyed by
            // the literal name of their type.
            moduleService.RegisterView<CommonSparesUsageHistoryView, CommonSparesUsageHistoryViewModel>("Common", "CommonSparesUsageHistoryView");
            moduleService.RegisterView<DuplicateSpareDetailView, DuplicateSpareDetailViewModel>("Common", "DuplicateSpareDetailView");
            // The link navigation view has its own key. The many Link dialogs registered later are
            // separate entries with their own view models.
            moduleService.RegisterView<AddLinkNavigationView, AddLinkNavigationViewModel>("Common", "AddLinkNavigationView");
            // HazOcc lookup. "LinkHazoccNavigationView" later spells the name with a lower-case
            // "occ", and each key keeps its own type's spelling.
            moduleService.RegisterView<HazOccLookupView, HazOccLookupViewModel>("Common", "HazOccLookupView");
            // Fully qualified because the port call namespaces are not imported above.
            moduleService.RegisterView<Common.Module.View.Voyage.PortCall.PortCallAgentsDetailsView, EvraTo.Framework.Common.Module.ViewModel.Voyage.PortCall.PortCallAgentsDetailsViewModel>("Common", "PortCallAgentsDetailsView");
            // Fully qualified so the view and view model resolve to these namespaces, since
            // another imported namespace may hold the same simple name.
            moduleService.RegisterView<EvraTo.Framework.Common.Module.View.HDMCrewLookupView, EvraTo.Framework.Common.Module.ViewModel.Lookups.HDMCrewLookupViewModel>("Common", "HDMCrewLookupView");
            // The login view is registered under "TransferFilesLoginView", not its own type name,
            // so callers open it by that string alone.
            moduleService.RegisterView<EvraTo.Framework.Common.Module.View.Login.UserLoginView, EvraTo.Framework.Common.Module.ViewModel.Login.UserLoginViewModel>("Common", "TransferFilesLoginView");
            // nameof key, so the string is "SearchLocationDialogView" and it follows any rename of
            // the view.
            moduleService.RegisterView<SearchLocationDialogView, SearchLocationDialogViewModel>("Common", nameof(SearchLocationDialogView));
            // Job and risk assessment mapping views from here on are registered one per key.
            // "MapMaintainerRiskAssessmentsDialogView" much later is a separate pair.
            moduleService.RegisterView<MapAssociatedJobView, MapAssociatedJobViewModel>("Common", "MapAssociatedJobView");
            moduleService.RegisterView<MapRiskAssessmentView, MapRiskAssessmentViewModel>("Common", "MapRiskAssessmentView");
            // The hazard add/edit navigation view is separate from the maintainer additional
            // hazard dialog, which has its own key later.
            moduleService.RegisterView<AddEditHazardNavigationView, AddEditHazardNavigationViewModel>("Common", "AddEditHazardNavigationView");
            // The further control measure view is separate from
            // "AddMaintainerFcmDetailsDialogView", a different registration.
            moduleService.RegisterView<AddFurtherControlMeasureView, AddFurtherControlMeasureViewModel>("Common", "AddFurtherControlMeasureView");
            moduleService.RegisterView<MappedRiskAssessmentView, MappedRiskAssessmentViewModel>("Common", "MappedRiskAssessmentView");
            // The document request history view uses a literal key equal to its type name.
            moduleService.RegisterView<DocumentRequestHistoryView, DocumentRequestHistoryViewModel>("Common", "DocumentRequestHistoryView");
            // The dynamic report listing view and the parameters view on the next line have two
            // separate keys, each with its own view model.
            moduleService.RegisterView<DynamicReportListingView, DynamicReportListingViewModel>("Common", "DynamicReportListingView");
            moduleService.RegisterView<DynamicReportParametersView, DynamicReportParametersViewModel>("Common", "DynamicReportParametersView");
            moduleService.RegisterView<MakerDetailsNavigationView, MakerDetailsNavigationViewModel>("Common", "MakerDetailsNavigationView");
            // Document preview. "CompanyMaintainerDocumentPreviewDialogView" later is a distinct
            // preview dialog with its own view model.
            moduleService.RegisterView<DocumentPreviewView, DocumentPreviewViewModel>("Common", "DocumentPreviewView");
            moduleService.RegisterView<AutoScanPCView, AutoScanPCViewModel>("Common", "AutoScanPCView");
            // Question mapping, the question library and question add/edit take three separate
            // keys. The alert maintainer question views registered later are other pairs.
            moduleService.RegisterView<MapQuestionView, MapQuestionViewModel>("Common", "MapQuestionView");
            moduleService.RegisterView<QuestionLibraryView, QuestionLibraryViewModel>("Common", "QuestionLibraryView");
            moduleService.RegisterView<AddEditQuestionView, AddEditQuestionViewModel>("Common", "AddEditQuestionView");
            // The image viewer is separate from the image editor dialog, which is registered later
            // under its own key.
            moduleService.RegisterView<ImageViewerDialogView, ImageViewerDialogViewModel>("Common", "ImageViewerDialogView");
            // The key "ReportFleetTreeDialogView" differs from the view type name, so a nameof on
            // the view would not find this registration.
            moduleService.RegisterView<ReportFleetTreeControlDialogView, ReportFleetTreeControlDialog>("Common", "ReportFleetTreeDialogView");
            // The key keeps the type's casing, "Hazocc", not the "HazOcc" used by the lookup and
            // HazOcc views.
            moduleService.RegisterView<LinkHazoccNavigationView, LinkHazoccNavigationViewModel>("Common", "LinkHazoccNavigationView");
            // The PDF and Excel export view is separate from the HazOcs export view, another pair
            // registered later with its own key.
            moduleService.RegisterView<ExportToPdfAndExcelView, ExportToPdfAndExcelViewModel>("Common", "ExportToPdfAndExcelView");
            // Port services dialog. "PortServicesLogDialogView" is a separate registration further
            // down.
            moduleService.RegisterView<PortServicesDialogView, PortServicesDialogViewModel>("Common", "PortServicesDialogView");
            // The alert acknowledgement dialog and the pending acknowledgement dialog on the next
            // line each have their own view model and a literal key equal to the type name.
            moduleService.RegisterView<AcknowledgeAlertDialogView, AcknowledgeAlertDialogViewModel>("Common", "AcknowledgeAlertDialogView");
            moduleService.RegisterView<PendingAcknowledgementDialogView, PendingAcknowledgementDialogViewModel>("Common", "PendingAcknowledgementDialogView");
            // This vessel lookup variant is separate from "InsuranceClaimLookupView", which is
            // registered later.
            moduleService.RegisterView<VesselLookupForInsuranceView, VesselLookupForInsuranceViewModel>("Common", "VesselLookupForInsuranceView");
            // The multi-select crew dialog and the single-select one on the next line are separate
            // pairs, so a caller chooses the selection mode by key.
            moduleService.RegisterView<ReportCrewMultiSelectDialogView, ReportCrewMultiSelectDialogViewModel>("Common", "ReportCrewMultiSelectDialogView");
            moduleService.RegisterView<ReportCrewSingleSelectDialogView, ReportCrewSingleSelectDialogViewModel>("Common", "ReportCrewSingleSelectDialogView");
            // The payroll client vessel lookup is separate from "PayrollAllVesselLookupView", a
            // different pair a few entries later.
            moduleService.RegisterView<PayrollClientVesselLookupView, PayrollClientVesselLookupViewModel>("Common", "PayrollClientVesselLookupView");
            // Order details report. "OrderDetailsAndInvoiceValueReportView" near the end uses a
            // nameof key instead.
            moduleService.RegisterView<OrderDetailsReportView, OrderDetailsReportViewModel>("Common", "OrderDetailsReportView");
            // This key is a literal, while "CommonAttachmentsDialogView" on the next line uses
            // nameof, so only the second follows a rename of its view.
            moduleService.RegisterView<ViewAttachmentsDialogView, ViewAttachmentsDialogViewModel>("Common", "ViewAttachmentsDialogView");
            moduleService.RegisterView<CommonAttachmentsDialogView, CommonAttachmentsDialogViewModel>("Common", nameof(CommonAttachmentsDialogView));
            moduleService.RegisterView<PayrollAllVesselLookupView, PayrollAllVesselLookupViewModel>("Common", "PayrollAllVesselLookupView");
            // The link dialogs from here to the rank mapping dialog each carry a literal key equal
            // to the view type's name.
            moduleService.RegisterView<LinkVesselJSADialogView, LinkVesselJSADialogViewModel>("Common", "LinkVesselJSADialogView");
            moduleService.RegisterView<LinkVesselDefectView, LinkVesselDefectViewModel>("Common", "LinkVesselDefectView");
            moduleService.RegisterView<LinkVesselRequisitionDialogView, LinkVesselRequisitionDialogViewModel>("Common", "LinkVesselRequisitionDialogView");
            moduleService.RegisterView<LinkWorkOrdersDialogView, LinkWorkOrdersDialogViewModel>("Common", "LinkWorkOrdersDialogView");
            moduleService.RegisterView<LinkGenericSparesDialogView, LinkGenericSparesDialogViewModel>("Common", "LinkGenericSparesDialogView");
            moduleService.RegisterView<GenericMapRanksDialogView, GenericMapRanksDialogViewModel>("Common", "GenericMapRanksDialogView");
            moduleService.RegisterView<BlockSpareView, BlockSpareViewModel>("Common", "BlockSpareView");
            // The view type lacks the "View" suffix its neighbours have. The key is the literal
            // type name, "ViewBlockedSpareDetail".
            moduleService.RegisterView<ViewBlockedSpareDetail, ViewBlockedSpareDetailViewModel>("Common", "ViewBlockedSpareDetail");
            // The entity order search navigation view is kept apart from "OrderSearchView", which
            // is registered earlier with its own view model.
            moduleService.RegisterView<EntityOrderSearchNavigationView, EntityOrderSearchNavigationViewModel>("Common", "EntityOrderSearchNavigationView");
            // The link spare navigation view is separate from "CommonLinkSpareView", a different
            // pair from other namespaces registered a few entries down.
            moduleService.RegisterView<LinkSpareNavigationView, LinkSpareNavigationViewModel>("Common", "LinkSpareNavigationView");
            moduleService.RegisterView<DefectWorkOrdersView, DefectWorkOrdersViewModel>("Common", "DefectWorkOrdersView");
            moduleService.RegisterView<OrderDeliveriesView, OrderDeliveriesViewModel>("Common", "OrderDeliveriesView");
            moduleService.RegisterView<CreateEntityMemoView, CreateEntityMemoViewModel>("Common", "CreateEntityMemoView");
            // The link spares namespaces are not imported, so both types are written with their
            // namespace.
            moduleService.RegisterView<Common.Module.View.LinkSpares.CommonLinkSpareView, Common.Module.ViewModel.LinkSpares.CommonLinkSpareViewModel>("Common", "CommonLinkSpareView");
            // The defect required spares view uses a literal key equal to its type name.
            moduleService.RegisterView<DefectRequiredSparesView, DefectRequiredSparesViewModel>("Common", "DefectRequiredSparesView");
            moduleService.RegisterView<VesselInspectionNeverDoneDetailView, VesselInspectionNeverDoneDetailViewModel>("Common", "VesselInspectionNeverDoneDetailView");
            // This port call activity view is separate from "CommonAddPortCallActivityView", which
            // is registered later with a nameof key.
            moduleService.RegisterView<AddPortCallActivityAgainstInspectionView, AddPortCallActivityAgainstInspectionViewModel>("Common", "AddPortCallActivityAgainstInspectionView");
            moduleService.RegisterView<CommonMapSpareNavigationView, CommonMapSpareNavigationViewModel>("Common", "CommonMapSpareNavigationView");
            moduleService.RegisterView<CommonMapComponentView, CommonMapComponentViewModel>("Common", "CommonMapComponentView");
            moduleService.RegisterView<VesselLocationMapView, VesselLocationMapViewModel>("Common", "VesselLocationMapView");
            // This is the entity variant of the manual invoice dialog. The vessel version uses
            // nameof, but this key is a literal, so renaming this view leaves the key unchanged.
            moduleService.RegisterView<EntityOrderCreateInvoiceManuallyView, EntityOrderCreateInvoiceManuallyViewModel>("Common", "EntityOrderCreateInvoiceManuallyView");
            // The work order history link navigation is distinct from
            // "LinkWorkOrdersHistoryDialogView", which is registered near the end with a nameof
            // key.
            moduleService.RegisterView<LinkWorkOrderHistoryNavigationView, LinkWorkOrderHistoryNavigationViewModel>("Common", "LinkWorkOrderHistoryNavigationView");
            moduleService.RegisterView<CommonLinkLandingPortDialogView, CommonLinkLandingPortDialogViewModel>("Common", "CommonLinkLandingPortDialogView");
            // The IHM extract report uses a literal key, while the vendor and order line IHM
            // extracts at the end use nameof keys.
            moduleService.RegisterView<IHMExtractReportView, IHMExtractReportViewModel>("Common", "IHMExtractReportView");
            // The multi-select vessel lookup is separate from "MultipleFleetSelectDialogView", a
            // fleet multi-select pair registered later.
            moduleService.RegisterView<VesLookupMultiSelectView, VesLookupMultiSelectViewModel>("Common", "VesLookupMultiSelectView");
            moduleService.RegisterView<MapUnmapRolesDialogView, MapUnmapRolesDialogViewModel>("Common", "MapUnmapRolesDialogView");
            // The CII with correction dialog is registered under a literal key equal to its type
            // name.
            moduleService.RegisterView<CIIWithCorrectionDialogView, CIIWithCorrectionDialogViewModel>("Common", "CIIWithCorrectionDialogView");
            // The crew expense all-vessel lookup is distinct from the payroll all-vessel lookup,
            // with a different view model.
            moduleService.RegisterView<CrewExpenseAllVesselLookupView, CrewExpenseAllVesselLookupViewModel>("Common", "CrewExpenseAllVesselLookupView");
            moduleService.RegisterView<CommonMapUserDialogView, CommonMapUserDialogViewModel>("Common", "CommonMapUserDialogView");
            moduleService.RegisterView<CommonAssignedStakeholderDialogView, CommonAssignedStakeholderDialogViewModel>("Common", "CommonAssignedStakeholderDialogView");
            // nameof key, so the string is "CompanyClientsMappingDialogView".
            moduleService.RegisterView<CompanyClientsMappingDialogView, CompanyClientsMappingDialogViewModel>("Common", nameof(CompanyClientsMappingDialogView));
            moduleService.RegisterView<LinkRankDialogView, LinkRankDialogViewModel>("Common", "LinkRankDialogView");
            // The alert maintainer question add/edit view and the user defined list view on the
            // next line are separate from the plain question and user defined list views.
            moduleService.RegisterView<AddEditAlertMaintainerQuestionView, AddEditAlertMaintainerQuestionViewModel>("Common", "AddEditAlertMaintainerQuestionView");
            moduleService.RegisterView<AddEditAlertMaintainerUserDefinedListView, AddEditAlertMaintainerUserDefinedListViewModel>("Common", "AddEditAlertMaintainerUserDefinedListView");
            // Entity report variants run from here to the PO received/not received report. Their
            // keys start with "Entity", so callers choose the vessel or entity form of a report by
            // key.
            moduleService.RegisterView<EntityOutstandingDeliveryInformationReportView, EntityOutstandingDeliveryInformationReportViewModel>("Common", "EntityOutstandingDeliveryInformationReportView");
            moduleService.RegisterView<EntitySupplierPurchaseOrdersReportView, EntitySupplierPurchaseOrdersReportViewModel>("Common", "EntitySupplierPurchaseOrdersReportView");
            // This key replaces "Vessel" with "Entity" rather than adding a prefix, matching
            // "VesselOrderStatusReportView". The stored orders report on the next line follows the
            // same pattern.
            moduleService.RegisterView<EntityOrderStatusReportView, EntityOrderStatusReportViewModel>("Common", "EntityOrderStatusReportView");
            moduleService.RegisterView<EntityStoredOrdersReportView, EntityStoredOrdersReportViewModel>("Common", "EntityStoredOrdersReportView");
            moduleService.RegisterView<EntityOutstandingOrderByAccountReportView, EntityOutstandingOrderByAccountReportViewModel>("Common", "EntityOutstandingOrderByAccountReportView");
            moduleService.RegisterView<EntityOrderAccrualsReportView, EntityOrderAccrualsReportViewModel>("Common", "EntityOrderAccrualsReportView");
            moduleService.RegisterView<EntityInvoiceComparisonReportView, EntityInvoiceComparisonReportViewModel>("Common", "EntityInvoiceComparisonReportView");
            // This is the only nameof key in the entity report block, so it alone changes when its
            // view is renamed.
            moduleService.RegisterView<EntityPOReceivedNotReceivedReportView, EntityPOReceivedNotReceivedReportViewModel>("Common", nameof(EntityPOReceivedNotReceivedReportView));
            // The key keeps the abbreviated type name exactly,
            // "OdrRecdNotInvAndOpenPurOdrDialogView".
            moduleService.RegisterView<OdrRecdNotInvAndOpenPurOdrDialogView, OdrRecdNotInvAndOpenPurOdrDialogViewModel>("Common", "OdrRecdNotInvAndOpenPurOdrDialogView");
            moduleService.RegisterView<PurchaseInvoicesWithNoPODialogView, PurchaseInvoicesWithNoPODialogViewModel>("Common", "PurchaseInvoicesWithNoPODialogView");
            moduleService.RegisterView<ProductListDialogView, ProductListDialogViewModel>("Common", "ProductListDialogView");
            moduleService.RegisterView<InventoryValueDialogView, InventoryValueDialogViewModel>("Common", "InventoryValueDialogView");
            moduleService.RegisterView<EntityDisputedInvoiceReportView, EntityDisputedInvoiceReportViewModel>("Common", "EntityDisputedInvoiceReportView");
            // This user defined list add/edit view is separate from the alert maintainer version
            // registered a few entries earlier.
            moduleService.RegisterView<AddEditUserDefinedListView, AddEditUserDefinedListViewModel>("Common", "AddEditUserDefinedListView");
            // The nameof key follows the view type name.
            moduleService.RegisterView<AddEditTorvalixJobApproversView, AddEditTorvalixJobApproversViewModel>("Common", nameof(AddEditTorvalixJobApproversView));
            moduleService.RegisterView<VesselWeatherAlertsView, VesselWeatherAlertsViewModel>("Common", "VesselWeatherAlertsView");
            // The landing basket views from here to the reject view each have their own key and
            // view model.
            moduleService.RegisterView<AddToLandingBasketView, AddToLandingBasketViewModel>("Common", "AddToLandingBasketView");
            moduleService.RegisterView<LandingBasketDialogView, LandingBasketDialogViewModel>("Common", "LandingBasketDialogView");
            moduleService.RegisterView<AddNewLandingBasketItemView, AddNewLandingBasketItemViewModel>("Common", "AddNewLandingBasketItemView");
            moduleService.RegisterView<RejectLandingView, RejectLandingViewModel>("Common", "RejectLandingView");
            moduleService.RegisterView<CopyAgentDetailView, CopyAgentDetailViewModel>("Common", "CopyAgentDetailView");
            // The entity service lookup is separate from "VesselServiceLookupView", a different
            // pair registered earlier.
            moduleService.RegisterView<EntityServiceLookupView, EntityServiceLookupViewModel>("Common", "EntityServiceLookupView");
            moduleService.RegisterView<FixedAssetProjectLookupView, FixedAssetProjectLookupViewModel>("Common", "FixedAssetProjectLookupView");
            // The port mapping view uses a literal key equal to its type name.
            moduleService.RegisterView<MapPortsView, MapPortsViewModel>("Common", "MapPortsView");
            // The view model is a navigation view model, while the view is an add view. Both are
            // tied to this key only.
            moduleService.RegisterView<CommonDocumentsAddView, CommonDocumentNavigationViewModel>("Common", "CommonDocumentsAddView");
            // The company maintainer dialogs mix key styles. The delivery address, contacts and
            // contracts views use nameof, while the supplier, currency, service and commodity
            // views use literals.
            moduleService.RegisterView<CompanyMaintainerCommonAddEditDeliveryAddressView, CompanyMaintainerCommonAddEditDeliveryAddressViewModel>("Common", nameof(CompanyMaintainerCommonAddEditDeliveryAddressView));
            moduleService.RegisterView<CompanyMaintainerCommonAddEditContactsView, CompanyMaintainerCommonAddEditContactsViewModel>("Common", nameof(CompanyMaintainerCommonAddEditContactsView));
            // The crew administration supplier add view uses a literal key.
            moduleService.RegisterView<AddCrewAdministrationSupplierView, AddCrewAdministrationSupplierViewModel>("Common", "AddCrewAdministrationSupplierView");
            moduleService.RegisterView<CompanyMaintainerCommonAssociatedNewSupplierView, CompanyMaintainerCommonAssociatedNewSupplierViewModel>("Common", "CompanyMaintainerCommonAssociatedNewSupplierView");
            moduleService.RegisterView<CompanyMaintainerCommonAddEditContractsView, CompanyMaintainerCommonAddEditContractsViewModel>("Common", nameof(CompanyMaintainerCommonAddEditContractsView));
            moduleService.RegisterView<CompanyMaintainerCommonAddEditCurrenciesView, CompanyMaintainerCommonAddEditCurrenciesViewModel>("Common", "CompanyMaintainerCommonAddEditCurrenciesView");
            moduleService.RegisterView<CompanyMaintainerCommonAddEditServiceView, CompanyMaintainerCommonAddEditServiceViewModel>("Common", "CompanyMaintainerCommonAddEditServiceView");
            moduleService.RegisterView<CompanyMaintainerCommonAddEditCommoditiesView, CompanyMaintainerCommonAddEditCommoditiesViewModel>("Common", "CompanyMaintainerCommonAddEditCommoditiesView");
            // The bank details add/edit navigation view is separate from the plain bank detail
            // dialog registered earlier.
            moduleService.RegisterView<BankDetailsCommonAddEditNavigationView, BankDetailsCommonAddEditNavigationViewModel>("Common", "BankDetailsCommonAddEditNavigationView");
            // The change history view uses a literal key.
            moduleService.RegisterView<ChangeHistoryView, ChangeHistoryViewModel>("Common", "ChangeHistoryView");
            // The three discount dialogs here each have their own view model and key.
            moduleService.RegisterView<AddEditManageCommonDiscountsDialogView, AddEditManageCommonDiscountsDialogViewModel>("Common", "AddEditManageCommonDiscountsDialogView");
            moduleService.RegisterView<ManageCommonDiscountsDialogView, ManageCommonDiscountsDialogViewModel>("Common", "ManageCommonDiscountsDialogView");
            moduleService.RegisterView<ViewManageDiscountsDialogView, ViewManageDiscountsDialogViewModel>("Common", "ViewManageDiscountsDialogView");
            moduleService.RegisterView<AddEditAssignedCustomersDialogView, AddEditAssignedCustomersDialogViewModel>("Common", "AddEditAssignedCustomersDialogView");
            moduleService.RegisterView<AddEditAssignedEmailDialogView, AddEditAssignedEmailDialogViewModel>("Common", "AddEditAssignedEmailDialogView");
            // nameof key, equal to the view name.
            moduleService.RegisterView<MapCompanyAccountPayableGroupDialogView, MapCompanyAccountPayableGroupDialogViewModel>("Common", nameof(MapCompanyAccountPayableGroupDialogView));
            moduleService.RegisterView<MapOdsGasLandedItemsView, MapOdsGasLandedItemsViewModel>("Common", "MapOdsGasLandedItemsView");
            moduleService.RegisterView<GetWorkingListTypeFromUserView, GetWorkingListTypeFromUserViewModel>("Common", "GetWorkingListTypeFromUserView");
            moduleService.RegisterView<ManagementDateGuidelinesNavigationView, ManagementDateGuidelinesNavigationViewModel>("Common", "ManagementDateGuidelinesNavigationView");
            moduleService.RegisterView<MarineRankLookupView, MarineRankLookupViewModel>("Common", "MarineRankLookupView");
            // The close service dialog and the cancel service dialog on the next line are two
            // distinct registrations.
            moduleService.RegisterView<CloseServiceDialogView, CloseServiceDialogViewModel>("Common", "CloseServiceDialogView");
            moduleService.RegisterView<CancelServiceDialogView, CancelServiceDialogViewModel>("Common", "CancelServiceDialogView");
            // The guidance document upload view is separate from
            // "UploadPurchGuidanceDocumentView", a pair registered near the end with a nameof key.
            moduleService.RegisterView<UploadGuidanceDocumentView, UploadGuidanceDocumentViewModel>("Common", "UploadGuidanceDocumentView");
            // The view model type is named with "MOdel" in that letter case. Use it exactly as
            // written when referencing it.
            moduleService.RegisterView<CompanyMaintainerDocumentPreviewDialogView, CompanyMaintainerDocumentPreviewDialogViewMOdel>("Common", "CompanyMaintainerDocumentPreviewDialogView");
            moduleService.RegisterView<CompanyMaintainerAttachmentAddDialogView, CompanyMaintainerAttachmentAddDialogViewModel>("Common", "CompanyMaintainerAttachmentAddDialogView");
            moduleService.RegisterView<ManagementCompanyDetailDialogView, ManagementCompanyDetailDialogViewModel>("Common", "ManagementCompanyDetailDialogView");
            // The entity PO create invoice, recharge and recovery dialogs from here on use nameof
            // keys equal to their view names.
            moduleService.RegisterView<EntityPOCreateInvoiceDialogView, EntityPOCreateInvoiceDialogViewModel>("Common", nameof(EntityPOCreateInvoiceDialogView)); 
            moduleService.RegisterView<EntityPOEditRechargeDialogView, EntityPOEditRechargeDialogViewModel>("Common", nameof(EntityPOEditRechargeDialogView));
            moduleService.RegisterView<EntityPOAddEditRecoveryDialogView, EntityPOAddEditRecoveryDialogViewModel>("Common", nameof(EntityPOAddEditRecoveryDialogView));
            moduleService.RegisterView<AddInvoiceOrderLineTaxOrDeliveryView, AddInvoiceOrderLineTaxOrDeliveryViewModel>("Common", "AddInvoiceOrderLineTaxOrDeliveryView");
            // The port alert guidelines dialog and the port services log dialog on the next line
            // each use a literal key matching their type.
            moduleService.RegisterView<PortAlertGuidelinesDialogView, PortAlertGuidelinesDialogViewModel>("Common", "PortAlertGuidelinesDialogView");
            moduleService.RegisterView<PortServicesLogDialogView, PortServicesLogDialogViewModel>("Common", "PortServicesLogDialogView");
            moduleService.RegisterView<InvEmailCompanyView, InvEmailCompanyViewModel>("Common", "InvEmailCompanyView");
            // The dispute memo dialog uses a nameof key, while the common memo dialog on the next
            // line uses a literal.
            moduleService.RegisterView<AddDisputeMemoDialogView, AddDisputeMemoDialogViewModel>("Common", nameof(AddDisputeMemoDialogView));
            moduleService.RegisterView<CommonAddMemoDialogView, CommonAddMemoDialogViewModel>("Common", "CommonAddMemoDialogView");
            moduleService.RegisterView<ShipProfileNavigationView, ShipProfileNavigationViewModel>("Common", "ShipProfileNavigationView");
            moduleService.RegisterView<OpenPOReportView, OpenPOReportViewModel>("Common", "OpenPOReportView");
            // The entity PO order lookup uses a literal key, unlike the entity PO dialogs above.
            moduleService.RegisterView<EntityPOOrderLookupView, EntityPOOrderLookupViewModel>("Common", "EntityPOOrderLookupView");
            // The key here is the view model's name, not the view's. Callers must open this lookup
            // with nameof(AlphanumericTaxCodeLookupViewModel), and renaming either type changes
            // which string works.
            moduleService.RegisterView<AlphanumericTaxCodeLookupView, AlphanumericTaxCodeLookupViewModel>("Common", nameof(AlphanumericTaxCodeLookupViewModel));
            // Fully qualified view model, so the Lookups type is chosen over any same-named type
            // in other imported namespaces. The key tracks the view name.
            moduleService.RegisterView<ParentAccountingCompanyLookupView, EvraTo.Framework.Common.Module.ViewModel.Lookups.ParentAccountingCompanyLookupViewModel>("Common", nameof(ParentAccountingCompanyLookupView));
            // Same qualification as the parent lookup above, and for the same reason.
            moduleService.RegisterView<RelatedAccountingCompanyLookupView, EvraTo.Framework.Common.Module.ViewModel.Lookups.RelatedAccountingCompanyLookupViewModel>("Common", nameof(RelatedAccountingCompanyLookupView));
            moduleService.RegisterView<ViewPendingCertificateDialogView, ViewPendingCertificateDialogViewModel>("Common", "ViewPendingCertificateDialogView");
            // The supplier attach navigation view uses a literal key equal to its type name.
            moduleService.RegisterView<CommonAttachSupplierNavigationView, CommonAttachSupplierNavigationViewModel>("Common", "CommonAttachSupplierNavigationView");
            // The three chat views here use literal keys. The VChat views registered later are
            // other pairs.
            moduleService.RegisterView<ShowNewChatView, ShowNewChatViewModel>("Common", "ShowNewChatView");
            moduleService.RegisterView<ShowNewChatTabView, ShowNewChatTabViewModel>("Common", "ShowNewChatTabView");
            moduleService.RegisterView<CreateChatChannelView, CreateChatChannelViewModel>("Common", "CreateChatChannelView");
            // The view model type name "BankDetalsIBanViewModel" is spelled this way and must be
            // referenced exactly so.
            moduleService.RegisterView<BankDetailsIBanView, BankDetalsIBanViewModel>("Common", nameof(BankDetailsIBanView));
            moduleService.RegisterView<EntityRecoveryLinesDialogView, EntityRecoveryLinesDialogViewModel>("Common", "EntityRecoveryLinesDialogView");
            moduleService.RegisterView<EntityAdditionalDocumentsDialogView, EntityAdditionalDocumentsDialogViewModel>("Common", "EntityAdditionalDocumentsDialogView");
            moduleService.RegisterView<VesselSentinelRatingDetailView, VesselSentinelRatingDetailViewModel>("Common", "VesselSentinelRatingDetailView");
            // The spare part search uses a literal key, while the serial number inventory search
            // on the next line uses nameof.
            moduleService.RegisterView<CommonSearchSparePartView, CommonSearchSparePartViewModel>("Common", "CommonSearchSparePartView");
            moduleService.RegisterView<SearchInventoryWithSerialNumberView, SearchInventoryWithSerialNumberViewModel>("Common", nameof(SearchInventoryWithSerialNumberView));
            // The defect work order close dialog uses a literal key.
            moduleService.RegisterView<CloseDefectWorkOrderDialogView, CloseDefectWorkOrderDialogViewModel>("Common", "CloseDefectWorkOrderDialogView");

            // From here on most keys use nameof, so renaming these views also changes the strings
            // callers must pass.
            moduleService.RegisterView<CommonPostponeToNextPortCallView, CommonPostponeToNextPortCallViewModel>("Common", nameof(CommonPostponeToNextPortCallView));
            moduleService.RegisterView<CommonAddPortCallActivityView, CommonAddPortCallActivityViewModel>("Common", nameof(CommonAddPortCallActivityView));
            // nameof key "MECalcView", which keeps the upper-case prefix of the type name.
            moduleService.RegisterView<MECalcView, MECalcViewModel>("Common", nameof(MECalcView));
            // This key is a literal despite the nameof keys around it, so renaming this wizard
            // view does not change the string.
            moduleService.RegisterView<CommonLinkFindingWizardView, CommonLinkFindingWizardViewModel>("Common", "CommonLinkFindingWizardView");
            moduleService.RegisterView<LinkedVesselDefectsView, LinkedVesselDefectsViewModel>("Common", "LinkedVesselDefectsView");
            moduleService.RegisterView<LinkedVesselRequisitionView, LinkedVesselRequisitionViewModel>("Common", "LinkedVesselRequisitionView");
            moduleService.RegisterView<CommonLinkCertificateDialogView, CommonLinkCertificateDialogViewModel>("Common", "CommonLinkCertificateDialogView");
            moduleService.RegisterView<CommonUpdateJobDescriptionDialogView, CommonUpdateJobDescriptionDialogViewModel>("Common", "CommonUpdateJobDescriptionDialogView");
            moduleService.RegisterView<MultipleFleetSelectDialogView, MultipleFleetSelectDialogViewModel>("Common", "MultipleFleetSelectDialogView");
            moduleService.RegisterView<CrewTeamHierarchyDialogView, CrewTeamHierarchyDialogViewModel>("Common", "CrewTeamHierarchyDialogView");
            moduleService.RegisterView<VesselCompanyLookupView, VesselCompanyLookupViewModel>("Common", "VesselCompanyLookupView");
            moduleService.RegisterView<OilGradeTypeListingNavigationView, OilGradeTypeListingNavigationViewModel>("Common", "OilGradeTypeListingNavigationView");
            moduleService.RegisterView<LinkCompanyContactDialogView, LinkCompanyContactDialogViewModel>("Common", "LinkCompanyContactDialogView");
            moduleService.RegisterView<TechnicalVesselLookupView, TechnicalVesselLookupViewModel>("Common", "TechnicalVesselLookupView");
            // This nameof key sits among literal neighbours.
            moduleService.RegisterView<MarineProjectLookupView, MarineProjectLookupViewModel>("Common", nameof(MarineProjectLookupView));
            moduleService.RegisterView<HazOcsExportPdfAndExcelView, HazOcsExportPdfAndExcelViewModel>("Common", "HazOcsExportPdfAndExcelView");
            // The literal key repeats the full type name.
            moduleService.RegisterView<CrewHOBGroupAdvanceVesselLookupControlView, CrewHOBGroupAdvanceVesselLookupControlViewModel>("Common", "CrewHOBGroupAdvanceVesselLookupControlView");
            moduleService.RegisterView<CommonAddCrewDialogView, CommonAddCrewDialogViewModel>("Common", "CommonAddCrewDialogView");
            moduleService.RegisterView<LinkedComponentDetailsDialogView, LinkedComponentDetailsDialogViewModel>("Common", "LinkedComponentDetailsDialogView");
            // The operational index view, its detail view and the rating detail view make three
            // keys with three view models.
            moduleService.RegisterView<VesselOperationalIndexView, VesselOperationalIndexViewModel>("Common", "VesselOperationalIndexView");
            moduleService.RegisterView<VesselOperationalIndexDetailView, VesselOperationalIndexDetailViewModel>("Common", "VesselOperationalIndexDetailView");
            moduleService.RegisterView<ViewVOIRatingDetailsView, ViewVOIRatingDetailsViewModel>("Common", "ViewVOIRatingDetailsView");
            moduleService.RegisterView<AddPortCallView, AddPortCallViewModel>("Common", "AddPortCallView");
            moduleService.RegisterView<InsuranceClaimLookupView, InsuranceClaimLookupViewModel>("Common", "InsuranceClaimLookupView");
            moduleService.RegisterView<CommonMapLandingItemWizardView, CommonMapLandingItemWizardViewModel>("Common", "CommonMapLandingItemWizardView");
            moduleService.RegisterView<CommonMappedLandingFormItemView, CommonMappedLandingFormItemViewModel>("Common", "CommonMappedLandingFormItemView");
            moduleService.RegisterView<StakeholderDialogView, StakeholderDialogViewModel>("Common", "StakeholderDialogView");
            moduleService.RegisterView<ApprovalAuthorityDialogView, ApprovalAuthorityDialogViewModel>("Common", "ApprovalAuthorityDialogView");
            moduleService.RegisterView<DefaultPortNavigationView, DefaultPortNavigationViewModel>("Common", "DefaultPortNavigationView");
            // The vessel e-permit link is separate from the maintainer e-permits link dialog,
            // which is registered later.
            moduleService.RegisterView<LinkVesselEPermitView, LinkVesselEPermitViewModel>("Common", "LinkVesselEPermitView");
            moduleService.RegisterView<AuthorizeContractSupplierView, AuthorizeContractSupplierViewModel>("Common", "AuthorizeContractSupplierView");
            // The order tracker navigation is separate from the authorisation order tracking view,
            // which has its own nameof key later.
            moduleService.RegisterView<OrderTrackerNavigationView, OrderTrackerNavigationViewModel>("Common", "OrderTrackerNavigationView");
            moduleService.RegisterView<ResetTemporaryPinNavigationView, ResetTemporaryPinNavigationViewModel>("Common", "ResetTemporaryPinNavigationView");
            // The VChat maximise view uses nameof, while the create view on the next line uses a
            // literal.
            moduleService.RegisterView<VChatMaximiseView, VChatMaximiseViewModel>("Common", nameof(VChatMaximiseView));
            moduleService.RegisterView<CreateVChatView, CreateVChatViewModel>("Common", "CreateVChatView");
            // The key is built from the fully qualified view name. nameof gives only the simple
            // name, "VHelpMaximiseView".
            moduleService.RegisterView<View.VHelp.VHelpMaximiseView, ViewModel.VHelp.VHelpMaximiseViewModel>("Common", nameof(Common.Module.View.VHelp.VHelpMaximiseView));
            moduleService.RegisterView<SupplierVesselDeliveryFeedbackNavigationView, SupplierVesselDeliveryFeedbackNavigationViewModel>("Common", nameof(SupplierVesselDeliveryFeedbackNavigationView));
            moduleService.RegisterView<AwaitingVesselVerificationDialogView, AwaitingVesselVerificationDialogViewModel>("Common", "AwaitingVesselVerificationDialogView");
            moduleService.RegisterView<DocumentHierarchyExplorerDialogView, DocumentHierarchyExplorerDialogViewModel>("Common", nameof(DocumentHierarchyExplorerDialogView));
            moduleService.RegisterView<LinkHseAssessmentView, LinkHseAssessmentViewModel>("Common", "LinkHseAssessmentView");
            moduleService.RegisterView<LinkCertificateDocumentDialogView, LinkCertificateDocumentDialogViewModel>("Common", "LinkCertificateDocumentDialogView");
            moduleService.RegisterView<VesselLookupForCraftDialogView, VesselLookupForCraftDialogViewModel>("Common", "VesselLookupForCraftDialogView");
            moduleService.RegisterView<LinkDrillsAndCampaignsDialogView, LinkDrillsAndCampaignsDialogViewModel>("Common", nameof(LinkDrillsAndCampaignsDialogView));
            // The third party crew add dialog is separate from the schedule task third party staff
            // dialog, another pair registered later.
            moduleService.RegisterView<CommonAddThirdPartyCrewDialogView, CommonAddThirdPartyCrewDialogViewModel>("Common", nameof(CommonAddThirdPartyCrewDialogView));
            // The literal key repeats the type name exactly as spelled, so callers must pass it
            // the same way.
            moduleService.RegisterView<EntityPOSummeryReportView, EntityPOSummeryReportViewModel>("Common", "EntityPOSummeryReportView");
            // The batch detail dialog and the batch status dialog on the next line both use
            // literal type names as keys.
            moduleService.RegisterView<FinanceBatchDetailDialogView, FinanceBatchDetailDialogViewModel>("Common", "FinanceBatchDetailDialogView");
            moduleService.RegisterView<FinanceBatchStatusDialogView, FinanceBatchStatusDialogViewModel>("Common", "FinanceBatchStatusDialogView");
            moduleService.RegisterView<LinkMaintainerEPermitsDialogView, LinkMaintainerEPermitsDialogViewModel>("Common", "LinkMaintainerEPermitsDialogView");
            moduleService.RegisterView<JsaLibraryTaskBreakdownDialogView, JsaLibraryTaskBreakdownDialogViewModel>("Common", nameof(JsaLibraryTaskBreakdownDialogView));
            // The maintainer risk assessment dialogs from here to the FCM details dialog use
            // nameof keys.
            moduleService.RegisterView<MapMaintainerRiskAssessmentsDialogView, MapMaintainerRiskAssessmentsDialogViewModel>("Common", nameof(MapMaintainerRiskAssessmentsDialogView));
            moduleService.RegisterView<AddEditMaintainerAdditionalHazardDialogView, AddEditMaintainerAdditionalHazardDialogViewModel>("Common", nameof(AddEditMaintainerAdditionalHazardDialogView));
            moduleService.RegisterView<AddMaintainerFcmDetailsDialogView, AddMaintainerFcmDetailsDialogViewModel>("Common", nameof(AddMaintainerFcmDetailsDialogView));
            moduleService.RegisterView<ImageEditorDialogView, ImageEditorDialogViewModel>("Common", "ImageEditorDialogView");
            moduleService.RegisterView<GenericScheduleTaskAddThirdPartyStaffDialogView, GenericScheduleTaskAddThirdPartyStaffDialogViewModel>("Common", nameof(GenericScheduleTaskAddThirdPartyStaffDialogView));
            moduleService.RegisterView<ProjectCodeAnalysisReportView, ProjectCodeAnalysisReportViewModel>("Common", nameof(ProjectCodeAnalysisReportView));
            // The consolidated AR invoice dialog uses a literal key, unlike the four main invoice
            // dialogs registered earlier with nameof.
            moduleService.RegisterView<VesselConsARInvoiceMainDialogView, VesselConsARInvoiceMainDialogViewModel>("Common", "VesselConsARInvoiceMainDialogView");
            moduleService.RegisterView<MaintainerComponentLookupView, MaintainerComponentLookupViewModel>("Common", "MaintainerComponentLookupView");
            moduleService.RegisterView<VNotificationHistoryView, VNotificationHistoryViewModel>("Common", nameof(VNotificationHistoryView));
            // Registered under the view model's name rather than the view's, so callers must pass
            // nameof(LinkEFormDialogViewModel) to open this dialog.
            moduleService.RegisterView<LinkEFormDialogView, LinkEFormDialogViewModel>("Common", nameof(LinkEFormDialogViewModel));
            // The key is the view name, and this follows the view's name on rename.
            moduleService.RegisterView<AccountLibraryLookupView,AccountLibraryLookupViewModel >("Common", nameof(AccountLibraryLookupView));
            // The entries from here to the stock add-to-basket dialog use nameof keys, each equal
            // to the view's simple name.
            moduleService.RegisterView<AuthorisationOrderTrackingView, AuthorisationOrderTrackingViewModel>("Common", nameof(AuthorisationOrderTrackingView));
            moduleService.RegisterView<InvoiceOrderDetailsView, InvoiceOrderDetailsViewModel>("Common", nameof(InvoiceOrderDetailsView));
            moduleService.RegisterView<ViewSpareImageView, ViewSpareImageViewModel>("Common", nameof(ViewSpareImageView));
            moduleService.RegisterView<CommonAdjustInventoryStockView, CommonAdjustInventoryStockViewModel>("Common", nameof(CommonAdjustInventoryStockView));
            moduleService.RegisterView<EntStockAddToPurchaseBasketDialogView, EntStockAddToPurchaseBasketDialogViewModel>("Common", nameof(EntStockAddToPurchaseBasketDialogView));
            // The key "EntPurchasebasketView" matches neither type name and differs in letter case
            // from the view type. Callers must use this exact literal, and renaming the view will
            // not update it.
            moduleService.RegisterView<EntPurchaseBasketNavigationView, EntPurchaseBasketNavigationViewModel>("Common", "EntPurchasebasketView");
            // nameof here uses the simple type name, which resolves through the InsuranceClaim
            // using, so the key is "LinkInsuranceClaimView".
            moduleService.RegisterView<EvraTo.Framework.Common.Module.View.LinkDialogs.InsuranceClaim.LinkInsuranceClaimView, EvraTo.Framework.Common.Module.ViewModel.LinkDialogs.InsuranceClaim.LinkInsuranceClaimViewModel>("Common", nameof(LinkInsuranceClaimView));
            // The related company lookup is separate from "CompanyLookupView" and from the related
            // accounting company lookup.
            moduleService.RegisterView<RelatedCompanyLookupView, RelatedCompanyLookupViewModel>("Common", nameof(RelatedCompanyLookupView));
            // Yard lookup. The yard details and add/edit views registered below are separate pairs
            // with nameof keys.
            moduleService.RegisterView<YardLookupView, YardLookupViewModel>("Common", nameof(YardLookupView));
           
            // This view comes from the Vessel framework namespace, not this module, yet it is
            // keyed under "Common". Its key is the simple class name that nameof gives.
            moduleService.RegisterView<EvraTo.Framework.Vessel.View.Start.SubViews.General.AddEditSurveyAndServicesDetailsDialogView, ViewModel.CommonAddSurveyAndServices.AddEditSurveyAndServicesDetailsDialogViewModel>("Common", nameof(EvraTo.Framework.Vessel.View.Start.SubViews.General.AddEditSurveyAndServicesDetailsDialogView));
            moduleService.RegisterView<YardDetailsDialogView, YardDetailsDialogViewModel>("Common", nameof(YardDetailsDialogView));
            moduleService.RegisterView<AddEditYardDetailView, AddEditYardDetailViewModel>("Common", nameof(AddEditYardDetailView));
            // The guidance document link, attachment and link dialogs each take their key from
            // nameof of the view.
            moduleService.RegisterView<AddEditGuidanceDocumentLinksDialogView, AddEditGuidanceDocumentLinksDialogViewModel>("Common", nameof(AddEditGuidanceDocumentLinksDialogView));
            moduleService.RegisterView<AddAttachmentGuidanceDocDialogView, AddAttachmentGuidanceDocDialogViewModel>("Common", nameof(AddAttachmentGuidanceDocDialogView));
            moduleService.RegisterView<AddLinkGuidanceDocDialogView, AddLinkGuidanceDocDialogViewModel>("Common", nameof(AddLinkGuidanceDocDialogView));
            moduleService.RegisterView<UploadPurchGuidanceDocumentView, UploadPurchGuidanceDocumentViewModel>("Common", nameof(UploadPurchGuidanceDocumentView));

            // The YTD budget navigation view uses a nameof key.
            moduleService.RegisterView<YtdBudgetNavigationView, YtdBudgetNavigationViewModel>("Common", nameof(YtdBudgetNavigationView));
            // The tracked and pending orders view is separate from the by-user variant registered
            // two entries down.
            moduleService.RegisterView<TrackedAndPendingOrdersView, TrackedAndPendingOrdersViewModel>("Common", nameof(TrackedAndPendingOrdersView));
            moduleService.RegisterView<LinkOffHireDialogView, LinkOffHireDialogViewModel>("Common", nameof(LinkOffHireDialogView));
            moduleService.RegisterView<TrackedAndPendingOrdersByUserView, TrackedAndPendingOrdersByUserViewModel>("Common", nameof(TrackedAndPendingOrdersByUserView));
            moduleService.RegisterView<AllOutstandingDeliveriesReportView, AllOutstandingDeliveriesReportViewModel>("Common", nameof(AllOutstandingDeliveriesReportView));
            // This entry uses a literal key, unlike its nameof neighbours, so a rename of the view
            // leaves the key unchanged.
            moduleService.RegisterView<BotTemplateUploadStatusDialogView, BotTemplateUploadStatusDialogViewModel>("Common", "BotTemplateUploadStatusDialogView");
            // Literal key, so it does not follow renames of the view.
            moduleService.RegisterView<CommonVesselMappingDialogView, CommonVesselMappingDialogViewModel>("Common", "CommonVesselMappingDialogView");
            // The entries from here on use nameof keys, except the ones noted as qualified types.
            moduleService.RegisterView<OrderDetailsAndInvoiceValueReportView, OrderDetailsAndInvoiceValueReportViewModel>("Common", nameof(OrderDetailsAndInvoiceValueReportView));
            moduleService.RegisterView<CommonLinkJobMaintainerDialogView, CommonLinkJobMaintainerDialogViewModel>("Common", nameof(CommonLinkJobMaintainerDialogView));
            moduleService.RegisterView<CommonCopyJobToVesselWizardView, CommonCopyJobToVesselWizardViewModel>("Common", nameof(CommonCopyJobToVesselWizardView));
            moduleService.RegisterView<DocManSubFolderMissingRolesAlertDialogView, DocManSubFolderMissingRolesAlertDialogViewModel>("Common", nameof(DocManSubFolderMissingRolesAlertDialogView));
            moduleService.RegisterView<DeclinedQuotesReportView, DeclinedQuotesReportViewModel>("Common", nameof(DeclinedQuotesReportView));
            // Qualified with View.LinkDialogs, yet the key is only the simple type name.
            moduleService.RegisterView<View.LinkDialogs.LinkWorkOrdersHistoryDialogView, ViewModel.LinkDialogs.LinkWorkOrdersHistoryDialogViewModel>("Common", nameof(View.LinkDialogs.LinkWorkOrdersHistoryDialogView));
            // The key is the simple name "ViewAccidentReportsDialogView", even though the type is
            // written with its full namespace.
            moduleService.RegisterView<EvraTo.Framework.Common.Module.View.HazOcc.ViewAccidentReportsDialogView, EvraTo.Framework.Common.Module.ViewModel.HazOcc.ViewAccidentReportsDialogViewModel>("Common", nameof(EvraTo.Framework.Common.Module.View.HazOcc.ViewAccidentReportsDialogView));
            // Only the view model needs qualifying. The view resolves through the imported
            // LinkDialogs namespace.
            moduleService.RegisterView<ViewLinkedServiceRequisitionDialogView, EvraTo.Framework.Common.Module.ViewModel.LinkDialogs.ViewLinkedServiceRequisitionDialogViewModel>("Common", nameof(ViewLinkedServiceRequisitionDialogView));
            // The vendor IHM extract and the order line IHM extract on the next line use nameof
            // keys, while the plain IHM extract registered earlier uses a literal.
            moduleService.RegisterView<IHMVendorExtractReportView, IHMVendorExtractReportViewModel>("Common", nameof(IHMVendorExtractReportView));
            moduleService.RegisterView<IHMOrderLineExtractReportView, IHMOrderLineExtractReportViewModel>("Common", nameof(IHMOrderLineExtractReportView));
        }
    }
}
