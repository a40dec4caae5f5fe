/*
 * Makes the Invoicing screens and dialogs known to the host framework. GetModuleInfo describes the
 * module with the name "Invoicing" and an icon, and RegisterViews makes one RegisterView call per
 * screen or dialog, 69 in all, on the IModuleService passed in. Each call files a view type, and
 * usually its view model type, under the module name "Invoicing" and a string key. Both methods
 * override BaseModuleInit, so the base class and its callers decide when and in what order they
 * run. The class keeps no state of its own, and the only data moving through it are the type
 * arguments and strings in each call.
 */
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Invoicing.View;
using EvraTo.Framework.Invoicing.View.Lookups;
using EvraTo.Framework.Invoicing.View.Start;
using EvraTo.Framework.Invoicing.View.Start.ComparatorException;
using EvraTo.Framework.Invoicing.View.Start.EditEntityUnmatchedInvoices;
using EvraTo.Framework.Invoicing.View.Start.EntityInvoiceComparator;
using EvraTo.Framework.Invoicing.View.Start.EntityInvoiceComparator.AuthoriseDispute;
using EvraTo.Framework.Invoicing.View.Start.EntityInvoiceComparator.DeleteInvoice;
using EvraTo.Framework.Invoicing.View.Start.EntityInvoiceComparator.EditEntityComparator;
using EvraTo.Framework.Invoicing.View.Start.EntityInvoiceComparator.InvoiceOrderDetails;
using EvraTo.Framework.Invoicing.View.Start.EntityInvoiceComparator.ProcessInvoice;
using EvraTo.Framework.Invoicing.View.Start.EntityInvoiceComparator.Reports;
using EvraTo.Framework.Invoicing.View.Start.EntityInvoiceSearch;
using EvraTo.Framework.Invoicing.View.Start.InvoiceComparator.AuthoriseDispute;
using EvraTo.Framework.Invoicing.View.Start.InvoiceComparator.DeleteInvoice;
using EvraTo.Framework.Invoicing.View.Start.InvoiceComparator.ProcessInvoice;
using EvraTo.Framework.Invoicing.View.Start.InvoiceComparator.Reports;
using EvraTo.Framework.Invoicing.View.Start.InvoiceComparator.SubView;
using EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.AgentsAdvancesOrInvoice;
using EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.Commitments;
using EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.Crew;
using EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.EntityInvoice;
using EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.EntityInvoiceManagement;
using EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.EntityInvoiceManagement.SubViews;
using EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.EntityOverview;
using EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.NonPO;
using EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.NonPO.EditInvoice;
using EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.NonPO.SubViews;
using EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.Overview;
using EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.OverviewConsolidated;
using EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.SeafarerRecoveries;
using EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.SeafarerRecoveries.SuspenseJournal;
using EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.VesselCashAccountMapping;
using EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.VesselCashAccountOverview;
using EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.VesselInvoiceManagement;
using EvraTo.Framework.Invoicing.View.Start.InvoiceSearch;
using EvraTo.Framework.Invoicing.ViewModel.Lookups;
using EvraTo.Framework.Invoicing.ViewModel.Start.ComparatorException;
using EvraTo.Framework.Invoicing.ViewModel.Start.EditEntityUnmatchedInvoices;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoice;
using EvraTo.Framework.Invoicing.ViewModel.Start.EntityInvoiceComparator;
using EvraTo.Framework.Invoicing.ViewModel.Start.EntityInvoiceComparator.AuthoriseDispute;
using EvraTo.Framework.Invoicing.ViewModel.Start.EntityInvoiceComparator.DeleteInvoice;
using EvraTo.Framework.Invoicing.ViewModel.Start.EntityInvoiceComparator.EditEntityComparatorView;
using EvraTo.Framework.Invoicing.ViewModel.Start.EntityInvoiceComparator.InvoiceOrderDetails;
using EvraTo.Framework.Invoicing.ViewModel.Start.EntityInvoiceComparator.ProcessInvoice;
using EvraTo.Framework.Invoicing.ViewModel.Start.EntityInvoiceComparator.Reports;
using EvraTo.Framework.Invoicing.ViewModel.Start.EntityInvoiceSearch;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceComparator.AuthoriseDispute;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceComparator.DeleteInvoice;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceComparator.ProcessInvoice;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceComparator.Reports;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceComparator.SubViewModel;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.AgentsAdvancesOrInvoice;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.Commitments;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.Crew;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoiceManagement;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoiceManagement.SubViewModels;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityOverview;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO.EditInvoice;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO.SubViewModels;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.Overview;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.OverviewConsolidated;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.SeafarerRecoveries;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.SeafarerRecoveries.SuspenseJournal;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.VesselCashAccountMapping;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.VesselCashAccountOverview;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.VesselInvoiceManagement;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceSearch;
using System.Windows;

namespace EvraTo.Framework.Invoicing
{
    /// <summary>
    /// Entry point for the module. It holds no fields, so both overrides give the same result each
    /// time they are called.
    /// </summary>
    public class ModuleInit : BaseModuleInit
    {
        /// <summary>
        /// Supplies the descriptor that identifies the module to the host. A new instance is built
        /// on every call, so nothing is shared between callers.
        /// </summary>
        protected override ModuleInfo GetModuleInfo()
        {
            // The name "Invoicing" matches the first argument of every RegisterView call below, so
            // renaming the module means changing it in both places. The icon is chosen by the
            // resource key "InvoiceGeometry", and the third argument is passed as a fixed false.
            return new ModuleInfo("Invoicing", new ResourceIcon("InvoiceGeometry"), false);
        }
        
        /// <summary>
        /// Registers views one by one, in a fixed order, on the service passed in. Every call uses
        /// "Invoicing" as its first argument, and all 69 keys are different from each other. A new
        /// registration should use a key that is not already listed here. Four calls register a
        /// view type alone, and the rest pair the view with a view model type.
        /// </summary>
        public override void RegisterViews(IModuleService moduleService)
        {
            // This is one of the four registrations that give no view model type. The "View."
            // prefix is resolved through the enclosing EvraTo.Framework.Invoicing namespace, so it
            // names EvraTo.Framework.Invoicing.View.InvoicingMainView. The key
            // "InvoicingStartView" does not follow the class name, so code looking up this screen
            // must use the key, not the type name.
            moduleService.RegisterView<View.InvoicingMainView>("Invoicing", "InvoicingStartView");
            // The key here is the literal "InvoiceCamparatorView", spelling included, and it is
            // not derived from the class name InvoiceComparatorMainView. Any lookup has to match
            // this string character for character.
            moduleService.RegisterView<InvoiceComparatorMainView>("Invoicing", "InvoiceCamparatorView");
            // This is a view-only registration whose key, "InvoiceSearchView", is shorter than its
            // class name InvoiceSearchListView.
            moduleService.RegisterView<InvoiceSearchListView>("Invoicing", "InvoiceSearchView");
            // This is the first registration that pairs a view with a view model. From here on,
            // almost every key is the view's class name written as a string, as with
            // AuthoriseDisputeInvoiceView here.
            moduleService.RegisterView<AuthoriseDisputeInvoiceView, AuthoriseDisputeInvoiceViewModel>("Invoicing", "AuthoriseDisputeInvoiceView");
            moduleService.RegisterView<ProcessInvoiceView, ProcessInvoiceViewModel>("Invoicing", "ProcessInvoiceView");
            // This is the last of the four view-only registrations. Its key matches the class name
            // VesselInvoiceManagementMainView.
            moduleService.RegisterView<VesselInvoiceManagementMainView>("Invoicing", "VesselInvoiceManagementMainView");
            moduleService.RegisterView<VesselCashAccountOverviewStartView, VesselCashAccountOverviewStartViewModel>("Invoicing", "VesselCashAccountOverviewStartView");
            // This key has no "View" or "Dialog" suffix because it copies the class name
            // DisputeNonPOInvoice exactly.
            moduleService.RegisterView<DisputeNonPOInvoice, DisputeNonPOInvoiceViewModel>("Invoicing", "DisputeNonPOInvoice");
            moduleService.RegisterView<EditNonPOInvoiceDialogView, EditNonPOInvoiceDialogViewModel>("Invoicing", "EditNonPOInvoiceDialogView");
            moduleService.RegisterView<EntityAddEditNonPOInvoiceDialogView, EntityAddEditNonPOInvoiceDialogViewModel>("Invoicing", "EntityAddEditNonPOInvoiceDialogView");
            moduleService.RegisterView<ApproveInvoiceDialogView, ApproveInvoiceDialogViewModel>("Invoicing", "ApproveInvoiceDialogView");
            // The view type ApproveInvoiceForNonPODialogView is paired with
            // ApproveInvoiceForNonPOOpexDialogViewModel. The key is built from the view model's
            // name with "View" in place of "ViewModel", not from the view's name. Renaming either
            // type therefore does not change what callers must pass as the key.
            moduleService.RegisterView<ApproveInvoiceForNonPODialogView, ApproveInvoiceForNonPOOpexDialogViewModel>("Invoicing", "ApproveInvoiceForNonPOOpexDialogView");
            // From here the list often pairs a plain registration with an "Entity"-prefixed one,
            // as with ApproveInvoiceDialogView and EntityApproveInvoiceDialogView. Each of the two
            // has its own view, view model and key, so changing one does not change the other.
            moduleService.RegisterView<EntityApproveInvoiceDialogView, EntityApproveInvoiceDialogViewModel>("Invoicing", "EntityApproveInvoiceDialogView");
            moduleService.RegisterView<ChangeRoutingDialogView, ChangeRoutingDialogViewModel>("Invoicing", "ChangeRoutingDialogView");
            moduleService.RegisterView<EntityChangeRoutingDialogView, EntityChangeRoutingDialogViewModel>("Invoicing", "EntityChangeRoutingDialogView");
            // This registration has no plain counterpart in the list, only the "Entity"-prefixed
            // form. Its view model comes from the EntityInvoiceComparator.InvoiceOrderDetails
            // namespace.
            moduleService.RegisterView<EntityInvoiceOrderDialogView, EntityInvoiceOrderDialogViewModel>("Invoicing", "EntityInvoiceOrderDialogView");
            moduleService.RegisterView<InvoiceComparatorReportView, InvoiceComparatorReportViewModel>("Invoicing", "InvoiceComparatorReportView");
            moduleService.RegisterView<ExceptionInvoiceReportView, ExceptionInvoiceReportViewModel>("Invoicing", "ExceptionInvoiceReportView");
            moduleService.RegisterView<AllocateAccountDialogView, AllocateAccountDialogViewModel>("Invoicing", "AllocateAccountDialogView");
            moduleService.RegisterView<EntityAllocateAccountDialogView, EntityAllocateAccountDialogViewModel>("Invoicing", "EntityAllocateAccountDialogView");
            moduleService.RegisterView<DeleteInvoiceView, DeleteInvoiceViewModel>("Invoicing", "DeleteInvoiceView");
            // This entity-level main screen is registered with a view model, while its
            // vessel-level counterpart VesselInvoiceManagementMainView was registered as a view
            // alone.
            moduleService.RegisterView<EntityInvoiceManagementMainView, EntityInvoiceManagementMainViewModel>("Invoicing", "EntityInvoiceManagementMainView");
            // This is the first of the SeafarerRecoveries registrations. The related dialogs for
            // lines, summaries, audit logs, invoice links, duplicates, company, Pcn and apply-copy
            // appear further down with their own keys.
            moduleService.RegisterView<SeafarerRecoveriesStartView, SeafarerRecoveriesStartViewModel>("Invoicing", "SeafarerRecoveriesStartView");
            moduleService.RegisterView<AddEditRecoveryLinesDialogView, AddEditRecoveryLinesDialogViewModel>("Invoicing", "AddEditRecoveryLinesDialogView");
            moduleService.RegisterView<EntityAddEditRecoveryLinesDialogView, EntityAddEditRecoveryLinesDialogViewModel>("Invoicing", "EntityAddEditRecoveryLinesDialogView");
            moduleService.RegisterView<EntityAddEditRechargeLinesDialogView, EntityAddEditRechargeLinesDialogViewModel>("Invoicing", "EntityAddEditRechargeLinesDialogView");
            // The CostApprovalOverview start views come from the InvoiceManagement Overview
            // namespaces. They are registered here and in an "Entity" form next, and a
            // consolidated form is registered further down.
            moduleService.RegisterView<CostApprovalOverviewStartView, CostApprovalOverviewStartViewModel>("Invoicing", "CostApprovalOverviewStartView");
            moduleService.RegisterView<EntityCostApprovalOverviewStartView, EntityCostApprovalOverviewStartViewModel>("Invoicing", "EntityCostApprovalOverviewStartView");
            moduleService.RegisterView<AddEditCommitmentsDialogView, AddEditCommitmentsDialogViewModel>("Invoicing", "AddEditCommitmentsDialogView");
            moduleService.RegisterView<EditComparatorView, EditComparatorViewModel>("Invoicing", "EditComparatorView");
            moduleService.RegisterView<AddEditAgentsAdvancesOrInvoiceDialogView, AddEditAgentsAdvancesOrInvoiceDialogViewModel>("Invoicing", "AddEditAgentsAdvancesOrInvoiceDialogView");
            // This lookup view comes from the View.Lookups namespace, and its view model from
            // ViewModel.Lookups. It is registered under the same "Invoicing" module name as the
            // screens.
            moduleService.RegisterView<AgentAdvancesLookupView, AgentAdvancesLookupViewModel>("Invoicing", "AgentAdvancesLookupView");
            moduleService.RegisterView<InvoiceComparatorAnalysisView, InvoiceComparatorAnalysisViewModel>("Invoicing", "InvoiceComparatorAnalysisView");
            moduleService.RegisterView<DisputedInvoiceView, DisputedInvoiceViewModel>("Invoicing", "DisputedInvoiceView");
            moduleService.RegisterView<PurchasingInvoiceAnalysisView, PurchasingInvoiceAnalysisViewModel>("Invoicing", "PurchasingInvoiceAnalysisView");
            moduleService.RegisterView<AddEditCrewInvoiceDialogView, AddEditCrewInvoiceDialogViewModel>("Invoicing", "AddEditCrewInvoiceDialogView");
            moduleService.RegisterView<ReplaceAccountCodesDialogView, ReplaceAccountCodesDialogViewModel>("Invoicing", "ReplaceAccountCodesDialogView");
            moduleService.RegisterView<EntityReplaceAccountCodesDialogView, EntityReplaceAccountCodesDialogViewModel>("Invoicing", "EntityReplaceAccountCodesDialogView");
            // These two navigation views come from the ComparatorException namespaces. Their keys
            // are the class names unchanged.
            moduleService.RegisterView<ComparatorExceptionNavigationView, ComparatorExceptionNavigationViewModel>("Invoicing", "ComparatorExceptionNavigationView");
            moduleService.RegisterView<PendingInvoicesReportNavigationView, PendingInvoicesReportNavigationViewModel>("Invoicing", "PendingInvoicesReportNavigationView");
            moduleService.RegisterView<EntityDisputeNonPOInvoiceDialogView, EntityDisputeNonPOInvoiceDialogViewModel>("Invoicing", "EntityDisputeNonPOInvoiceDialogView");
            // From here to EntityInvoiceComparatorReportView, the registrations cover the
            // EntityInvoiceComparator and EntityInvoiceSearch namespaces. Each has its own view
            // model, separate from the non-entity comparator registrations above.
            moduleService.RegisterView<EntityInvoiceComparatorNavigationView, EntityInvoiceComparatorNavigationViewModel>("Invoicing", "EntityInvoiceComparatorNavigationView");
            moduleService.RegisterView<EditEntityComparatorView, EditEntityComparatorViewModel>("Invoicing", "EditEntityComparatorView");
            moduleService.RegisterView<AuthoriseDisputeEntityInvoiceView, AuthoriseDisputeEntityInvoiceViewModel>("Invoicing", "AuthoriseDisputeEntityInvoiceView");
            moduleService.RegisterView<ProcessEntityComparatorInvoiceView, ProcessEntityComparatorInvoiceViewModel>("Invoicing", "ProcessEntityComparatorInvoiceView");
            moduleService.RegisterView<DeleteEntityComparatorInvoiceView, DeleteEntityComparatorInvoiceViewModel>("Invoicing", "DeleteEntityComparatorInvoiceView");
            moduleService.RegisterView<EntityInvoiceSearchListView, EntityInvoiceSearchListViewModel>("Invoicing", "EntityInvoiceSearchListView");
            moduleService.RegisterView<EditEntityComparatorInvoiceView, EditEntityComparatorInvoiceViewModel>("Invoicing", "EditEntityComparatorInvoiceView");
            // This view and its view model come from the EditEntityUnmatchedInvoices namespaces,
            // not from the EntityInvoiceComparator ones around it.
            moduleService.RegisterView<EditEntityUnmatchedInvoiceView, EditEntityUnmatchedInvoiceViewModel>("Invoicing", "EditEntityUnmatchedInvoiceView");
            moduleService.RegisterView<EntityInvoiceComparatorReportView, EntityInvoiceComparatorReportViewModel>("Invoicing", "EntityInvoiceComparatorReportView");
            moduleService.RegisterView<NonPOInvoiceDocDialogView, NonPOInvoiceDocDialogViewModel>("Invoicing", "NonPOInvoiceDocDialogView");
            moduleService.RegisterView<EntityUnmatchedViewOrderDialogView, EntityUnmatchedViewOrderDialogViewModel>("Invoicing", "EntityUnmatchedViewOrderDialogView");
            moduleService.RegisterView<OcrDocValidationInfoDialogView, OcrDocValidationInfoDialogViewModel>("Invoicing", "OcrDocValidationInfoDialogView");
            moduleService.RegisterView<SaveSeafarerRecoverySummaryDialogView, SaveSeafarerRecoverySummaryDialogViewModel>("Invoicing", "SaveSeafarerRecoverySummaryDialogView");
            moduleService.RegisterView<SeafarerRecoveryAuditLogsDialogView, SeafarerRecoveryAuditLogsDialogViewModel>("Invoicing", "SeafarerRecoveryAuditLogsDialogView");
            moduleService.RegisterView<SeafarerRecoveryInvoiceLinkDialogView, SeafarerRecoveryInvoiceLinkDialogViewModel>("Invoicing", "SeafarerRecoveryInvoiceLinkDialogView");
            // The suspense journal start view comes from the SeafarerRecoveries.SuspenseJournal
            // namespaces, a level below the other seafarer registrations.
            moduleService.RegisterView<SeafarerSuspenseJournalStartView, SeafarerSuspenseJournalStartViewModel>("Invoicing", "SeafarerSuspenseJournalStartView");
            // The key "SeafarerRecoveriesDialogViews" ends in "Views", while the class is
            // SeafarerRecoveriesDialogView. A lookup must use the key exactly as written here.
            moduleService.RegisterView<SeafarerRecoveriesDialogView, SeafarerRecoveriesDialogViewModel>("Invoicing", "SeafarerRecoveriesDialogViews");
            moduleService.RegisterView<ReviewSubmittedVcaDialogView, ReviewSubmittedVcaDialogViewModel>("Invoicing", "ReviewSubmittedVcaDialogView");
            moduleService.RegisterView<SeafarerRecoveryDuplicatesDialogView, SeafarerRecoveryDuplicatesDialogViewModel>("Invoicing", "SeafarerRecoveryDuplicatesDialogView");
            moduleService.RegisterView<CashAccountApprovedLogDetailsView, CashAccountApprovedLogDetailsViewModel>("Invoicing", "CashAccountApprovedLogDetailsView");
            moduleService.RegisterView<SeafarerRecoveryEditCompanyDialogView, SeafarerRecoveryEditCompanyDialogViewModel>("Invoicing", "SeafarerRecoveryEditCompanyDialogView");
            moduleService.RegisterView<SeafarerRecoveryEditPcnDialogView, SeafarerRecoveryEditPcnDialogViewModel>("Invoicing", "SeafarerRecoveryEditPcnDialogView");
            // This consolidated start view comes from the OverviewConsolidated namespaces. It is
            // registered under a key of its own, apart from the two CostApprovalOverview start
            // views above.
            moduleService.RegisterView<CostApprovalOverviewConsolidatedStartView, CostApprovalOverviewConsolidatedStartViewModel>("Invoicing", "CostApprovalOverviewConsolidatedStartView");
            moduleService.RegisterView<SeafarerRecoveryApplyCopyDialogView, SeafarerRecoveryApplyCopyDialogViewModel>("Invoicing", "SeafarerRecoveryApplyCopyDialogView");
            // The key "MultiAllocateAccountView" drops the "Dialog" part of the class name
            // MultiAllocateAccountDialogView. Code opening this dialog has to ask for that shorter
            // key.
            moduleService.RegisterView<MultiAllocateAccountDialogView, MultiAllocateAccountDialogViewModel>("Invoicing", "MultiAllocateAccountView");
            // The VesselCashAccountMapping registrations run from here to the end of the method.
            // They are separate from the VesselCashAccountOverview start view registered near the
            // top.
            moduleService.RegisterView<VesselCashAccountMappingStartView, VesselCashAccountMappingStartViewModel>("Invoicing", "VesselCashAccountMappingStartView");
            moduleService.RegisterView<CopyVesselCashAccountsDialogView, CopyVesselCashAccountsDialogViewModel>("Invoicing", "CopyVesselCashAccountsDialogView");
            // This is the last registration. Its view type name
            // VesselCashAccountCodeValidationDialog has no "View" suffix, and the key copies that
            // name exactly.
            moduleService.RegisterView<VesselCashAccountCodeValidationDialog, VesselCashAccountCodeValidationDialogViewModel>("Invoicing", "VesselCashAccountCodeValidationDialog");
        }
    }
}
