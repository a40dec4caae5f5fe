/*
 * Registers the Ledger module with the host framework. GetModuleInfo describes the module by its
 * name and icon resource key. RegisterViews maps each ledger screen or dialog to a string key, and
 * every call here uses the module key "Ledger". Some registrations give only a view type, and
 * others pair the view with a view model type. Most keys are literals that repeat the view's type
 * name, but a few come from the shared Common.ModuleNavigation.Ledger.Constants class. Navigation
 * that asks for a view by key relies on these exact strings, so renaming a key here without
 * changing its callers stops that view from being found.
 */
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.View;
using EvraTo.Framework.Ledger.View.Start.AccountBalance;
using EvraTo.Framework.Ledger.View.Start.AgentsLedger;
using EvraTo.Framework.Ledger.View.Start.AttachmentsAndNotes;
using EvraTo.Framework.Ledger.View.Start.BankVoucher;
using EvraTo.Framework.Ledger.View.Start.ConsolidatedReverseLedger;
using EvraTo.Framework.Ledger.View.Start.CrewLedger;
using EvraTo.Framework.Ledger.View.Start.DataEntry;
using EvraTo.Framework.Ledger.View.Start.DataEntry.EntityRecovery;
using EvraTo.Framework.Ledger.View.Start.EntityGenealLedger;
using EvraTo.Framework.Ledger.View.Start.EntityInterCompanySettlement;
using EvraTo.Framework.Ledger.View.Start.EntitySalesLedger;
using EvraTo.Framework.Ledger.View.Start.EntitySalesLedger.Grouped;
using EvraTo.Framework.Ledger.View.Start.EntitySalesLedger.Invoices;
using EvraTo.Framework.Ledger.View.Start.EntitySalesLedger.InvoicesSupplierDetails;
using EvraTo.Framework.Ledger.View.Start.EntitySearchVoucher;
using EvraTo.Framework.Ledger.View.Start.Memo;
using EvraTo.Framework.Ledger.View.Start.PreviousYearJournalLedger;
using EvraTo.Framework.Ledger.View.Start.PreviousYearReversalLedger;
using EvraTo.Framework.Ledger.View.Start.Prepayment;
using EvraTo.Framework.Ledger.View.Start.PrepaymentConsolidated;
using EvraTo.Framework.Ledger.View.Start.PurchaseLedger;
using EvraTo.Framework.Ledger.View.Start.PurchaseLedger.Entity;
using EvraTo.Framework.Ledger.View.Start.PurchaseLedger.Entity.Grouped;
using EvraTo.Framework.Ledger.View.Start.PurchaseLedger.Vessel;
using EvraTo.Framework.Ledger.View.Start.ReverseLedger;
using EvraTo.Framework.Ledger.View.Start.Reports;
using EvraTo.Framework.Ledger.View.Start.SearchVoucher;
using EvraTo.Framework.Ledger.View.Start.SearchVoucherConsolidated;
using EvraTo.Framework.Ledger.View.Start.SubViews;
using EvraTo.Framework.Ledger.View.Start.Transaction;
using EvraTo.Framework.Ledger.View.Start.TransactionConsolidated;
using EvraTo.Framework.Ledger.View.Start.VesselGeneralLedger;
using EvraTo.Framework.Ledger.View.Start.VesselGeneralLedgerConsolidated;
using EvraTo.Framework.Ledger.View.Start.VesselPurchaseLedgerConsolidated;
using EvraTo.Framework.Ledger.View.Start.VesselPurchaseLedgerConsolidated.Grouped;
using EvraTo.Framework.Ledger.View.Start.VesselSalesLedger;
using EvraTo.Framework.Ledger.View.Start.VesselSalesLedgerConsolidated;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Framework.Ledger.ViewModel.Start.AccountBalance;
using EvraTo.Framework.Ledger.ViewModel.Start.AgentsLedger;
using EvraTo.Framework.Ledger.ViewModel.Start.AttachmentsAndNotes;
using EvraTo.Framework.Ledger.ViewModel.Start.BankVoucher;
using EvraTo.Framework.Ledger.ViewModel.Start.CrewLedger;
using EvraTo.Framework.Ledger.ViewModel.Start.DataEntry;
using EvraTo.Framework.Ledger.ViewModel.Start.DataEntry.EntityRecovery;
using EvraTo.Framework.Ledger.ViewModel.Start.EntitySalesLedger;
using EvraTo.Framework.Ledger.ViewModel.Start.EntitySalesLedger.Grouped;
using EvraTo.Framework.Ledger.ViewModel.Start.EntitySalesLedger.Invoices;
using EvraTo.Framework.Ledger.ViewModel.Start.EntitySalesLedger.InvoicesSupplierDetails;
using EvraTo.Framework.Ledger.ViewModel.Start.Memo;
using EvraTo.Framework.Ledger.ViewModel.Start.PreviousYearJournalLedger;
using EvraTo.Framework.Ledger.ViewModel.Start.PreviousYearReversalLedger;
using EvraTo.Framework.Ledger.ViewModel.Start.Prepayment;
using EvraTo.Framework.Ledger.ViewModel.Start.PrepaymentConsolidated;
using EvraTo.Framework.Ledger.ViewModel.Start.PurchaseLedger.Entity;
using EvraTo.Framework.Ledger.ViewModel.Start.PurchaseLedger.Entity.Grouped;
using EvraTo.Framework.Ledger.ViewModel.Start.PurchaseLedger.Vessel;
using EvraTo.Framework.Ledger.ViewModel.Start.Reports;
using EvraTo.Framework.Ledger.ViewModel.Start.SearchVoucher;
using EvraTo.Framework.Ledger.ViewModel.Start.SearchVoucherConsolidated;
using EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels;
using EvraTo.Framework.Ledger.ViewModel.Start.Transaction;
using EvraTo.Framework.Ledger.ViewModel.Start.TransactionConsolidated;
using EvraTo.Framework.Ledger.ViewModel.Start.VesselGeneralLedgerConsolidated;
using EvraTo.Framework.Ledger.ViewModel.Start.VesselPurchaseLedgerConsolidated;
using EvraTo.Framework.Ledger.ViewModel.Start.VesselPurchaseLedgerConsolidated.Grouped;
using EvraTo.Framework.Ledger.ViewModel.Start.VesselSalesLedger;
using EvraTo.Framework.Ledger.ViewModel.Start.VesselSalesLedgerConsolidated;

namespace EvraTo.Framework.Ledger
{
    /// <summary>
    /// This class is used to initialize the Ledger module.
    /// </summary>
    public class ModuleInit : BaseModuleInit
    {
        /// <summary>
        /// This function gets and set's the the detail of Module Info.
        /// <returns>Moduleinfo contains module's details i.e. Name, icon, isdefault and so on.</returns>
        /// </summary>
        protected override ModuleInfo GetModuleInfo()
        {
            // The name "Ledger" is the same string passed as the module key in every RegisterView
            // call below, so changing one without the others separates the module's description
            // from its views. The icon is named by the resource key "LedgerGeometry" and is not
            // built here, so that key must resolve wherever ResourceIcon looks it up.
            return new ModuleInfo("Ledger", new ResourceIcon("LedgerGeometry"), false);
        }
        /// <summary>
        /// This method registers all Views of the module.
        /// </summary>
        public override void RegisterViews(IModuleService moduleService)
        {
            // Each call passes the module key first and the view key second. A call with one type
            // argument registers only the view class. Those views are not paired with a view model
            // in this method, so any data context they use is supplied outside this registration.
            moduleService.RegisterView<LedgerStartView>("Ledger", "LedgerStartView");
            moduleService.RegisterView<LedgerStartMainView>("Ledger", "LedgerStartMainView");
            moduleService.RegisterView<StartItemView>("Ledger", "StartItemView");
            moduleService.RegisterView<DataEntryTabView>("Ledger", "DataEntryTabView");
            moduleService.RegisterView<AuditTabView>("Ledger", "AuditTabView");
            // This is the first call with two type arguments, which pairs a view with a view model
            // type under one key. The view model's name does not repeat the view's name, so the
            // pairing exists only in this line.
            moduleService.RegisterView<DocumentsAddEditView, DocumentsDialogViewModel>("Ledger", "DocumentsAddEditView");
            moduleService.RegisterView<CreateLedgerMemoDialogView, CreateLedgerMemoDialogViewModel>("Ledger", "CreateLedgerMemoDialogView");
            moduleService.RegisterView<LedgerTabView>("Ledger", "LedgerTabView");
            moduleService.RegisterView<ConsolidatedLedgerTabView>("Ledger", "ConsolidatedLedgerTabView");
            moduleService.RegisterView<ConsolidatedReverseLedgerTabView>("Ledger", "ConsolidatedReverseLedgerTabView");
            // The print view is registered without a view model, the same as the tab and start
            // views above it.
            moduleService.RegisterView<LedgerEntryPrintView>("Ledger", "LedgerEntryPrintView");
            // This is the vessel-side split view. The entity-side counterpart is registered
            // further down with its own view and view model under the key
            // "EntityLedgerEntrySplitView", so the two split screens can be changed independently.
            moduleService.RegisterView<LedgerEntrySplitView, LedgerEntrySplitViewModel>("Ledger", "LedgerEntrySplitView");
            // The key and the view name use "Edit...View", but the paired view model is named with
            // "Dialogue". A search for the view model by the key's wording will not find it.
            moduleService.RegisterView<TransactionEditView, TransactionEditDialogueViewModel>("Ledger", "TransactionEditView");
            moduleService.RegisterView<EntityTransactionEditDialogView, EntityTransactionEditDialogViewModel>("Ledger", "EntityTransactionEditDialogView");
            moduleService.RegisterView<LedgerEntryRechargeView>("Ledger", "LedgerEntryRechargeView");
            // The date-edit dialog exists as a vessel version here and an entity version on the
            // next line. Each has its own view model, so a change to date-editing behaviour has to
            // be made in both.
            moduleService.RegisterView<LedgerEntryEditDateView, LedgerEntryEditDateViewModel>("Ledger", "LedgerEntryEditDateView");
            moduleService.RegisterView<EntityLedgerEntryEditDateDialogView, EntityLedgerEntryEditDateDialogViewModel>("Ledger", "EntityLedgerEntryEditDateDialogView");
            moduleService.RegisterView<LedgerEntryAlternativeRatesView, LedgerEntryAlternativeRatesViewModel>("Ledger", "LedgerEntryAlternativeRatesView");
            moduleService.RegisterView<ReverseLedgerTabView>("Ledger", "ReverseLedgerTabView");
            moduleService.RegisterView<CopyEditTransactionDialogView, CopyEditTransactionDialogViewModel>("Ledger", "CopyEditTransactionDialogView");
            // This navigation view has no view model here. Its entity counterpart
            // "EntityLedgerSearchVoucherTransactionNavigationView" is registered the same way
            // further down.
            moduleService.RegisterView<LedgerSearchVoucherTransactionNavigationView>("Ledger", "LedgerSearchVoucherTransactionNavigationView");
            moduleService.RegisterView<SaveDataEntryDialogView, SaveDataEntryDialogViewModel>("Ledger", "SaveDataEntryDialogView");
            moduleService.RegisterView<VesselPurchaseLedgerMainView>("Ledger", "VesselPurchaseLedgerMainView");
            // The view class is PurchaseLedgerTabView, but the key is
            // "VesselPurchaseLedgerTabView". The same class is registered again under
            // "EntityPurchaseLedgerTabView", so both keys resolve to one view type. Any
            // vessel-versus-entity difference therefore does not come from this mapping.
            moduleService.RegisterView<PurchaseLedgerTabView>("Ledger", "VesselPurchaseLedgerTabView");
            moduleService.RegisterView<VesselPurchaseLedgerItemView>("Ledger", "VesselPurchaseLedgerItemView");
            moduleService.RegisterView<EntityPurchaseLedgerItemView>("Ledger", "EntityPurchaseLedgerItemView");
            // The general-ledger report and its NRS variant on the next line are separate view and
            // view-model pairs under separate keys.
            moduleService.RegisterView<GeneralLedgerReportView, GeneralLedgerReportViewModel>("Ledger", "GeneralLedgerReportView");
            moduleService.RegisterView<NRSGeneralLedgerReportView, NRSGeneralLedgerReportViewModel>("Ledger", "NRSGeneralLedgerReportView");
            moduleService.RegisterView<SalesLedgerMainView>("Ledger", "SalesLedgerMainView");
            moduleService.RegisterView<SalesLedgerTabView>("Ledger", "SalesLedgerTabView");
            moduleService.RegisterView<SalesLedgerItemView>("Ledger", "SalesLedgerItemView");
            moduleService.RegisterView<RecentVouchersView, RecentVouchersViewModel>("Ledger", "RecentVouchersView");
            moduleService.RegisterView<EntityPurchaseLedgerMainView>("Ledger", "EntityPurchaseLedgerMainView");
            // This is the second registration of PurchaseLedgerTabView, this time under the entity
            // key. Removing or renaming the class affects both the vessel and entity
            // purchase-ledger tabs.
            moduleService.RegisterView<PurchaseLedgerTabView>("Ledger", "EntityPurchaseLedgerTabView");
            moduleService.RegisterView<EntityLedgerStartMainView>("Ledger", "EntityLedgerStartMainView");
            moduleService.RegisterView<EntityLedgerSearchVoucherTransactionNavigationView>("Ledger", "EntityLedgerSearchVoucherTransactionNavigationView");
            moduleService.RegisterView<PreviousYearJournalLedgerTabView, PreviousYearJournalLedgerTabViewModel>("Ledger", "PreviousYearJournalLedgerTabView");
            moduleService.RegisterView<PreviousYearReversalLedgerTabView, PreviousYearReversalLedgerTabViewModel>("Ledger", "PreviousYearReversalLedgerTabView");
            moduleService.RegisterView<AddEditLedgerRecoveryDialogView, AddEditLedgerRecoveryDialogViewModel>("Ledger", "AddEditLedgerRecoveryDialogView");
            moduleService.RegisterView<AuxAccountBalanceDialogView, AuxAccountBalanceDialogViewModel>("Ledger", "AuxAccountBalanceDialogView");
            moduleService.RegisterView<AddVoucherHeaderDocumentDialogView, AddVoucherHeaderDocumentDialogViewModel>("Ledger", "AddVoucherHeaderDocumentDialogView");
            // The view key comes from a constant in the shared Common navigation constants rather
            // than from a literal. Code that navigates by that constant stays in step with this
            // registration, but the constant's value, not the view's type name, is what must
            // match.
            moduleService.RegisterView<TransactionListDialogView, TransactionListDialogViewModel>("Ledger", EvraTo.Framework.Common.ModuleNavigation.Ledger.Constants.TransactionListDialogView);
            moduleService.RegisterView<EntityTransactionListDialogView, EntityTransactionListDialogViewModel>("Ledger", EvraTo.Framework.Common.ModuleNavigation.Ledger.Constants.EntityTransactionListDialogView);
            moduleService.RegisterView<AgentsLedgerStartView, AgentsLedgerStartViewModel>("Ledger", "AgentsLedgerStartView");
            moduleService.RegisterView<VesselSalesLedgerStartView, VesselSalesLedgerStartViewModel>("Ledger", "VesselSalesLedgerStartView");
            // The PL and Agent all-offices export navigation views, here and on the next line,
            // each get their own view model.
            moduleService.RegisterView<PLAllOfficesExportNavigationView, PLAllOfficesExportNavigationViewModel>("Ledger", "PLAllOfficesExportNavigationView");
            moduleService.RegisterView<AgentAllOfficesExportNavigationView, AgentAllOfficesExportNavigationViewModel>("Ledger", "AgentAllOfficesExportNavigationView");
            moduleService.RegisterView<CalculatorDialogView, CalculatorDialogViewModel>("Ledger", "CalculatorDialogView");
            moduleService.RegisterView<SalesLedgerInvoicesListDialogView, SalesLedgerInvoicesListDialogViewModel>("Ledger", "SalesLedgerInvoicesListDialogView");
            moduleService.RegisterView<StatementGroupMaintainerDialogView, StatementGroupMaintainerDialogViewModel>("Ledger", "StatementGroupMaintainerDialogView");
            moduleService.RegisterView<AddEditStatementGroupDialogView, AddEditStatementGroupDialogViewModel>("Ledger", "AddEditStatementGroupDialogView");
            moduleService.RegisterView<EntityPurchaseLedgerInvoicesListDialogView, EntityPurchaseLedgerInvoicesListDialogViewModel>("Ledger", "EntityPurchaseLedgerInvoicesListDialogView");
            // The crew ledger main view is registered with a view model, unlike the vessel and
            // entity purchase-ledger main views above, which are registered without one.
            moduleService.RegisterView<VesselCrewLedgerMainView, VesselCrewLedgerMainViewModel>("Ledger", "VesselCrewLedgerMainView");
            moduleService.RegisterView<CustomerStatementReportDialogView, CustomerStatementReportDialogViewModel>("Ledger", "CustomerStatementReportDialogView");
            moduleService.RegisterView<CustomerStatementReportConsolidatedDialogView, CustomerStatementReportConsolidatedDialogViewModel>("Ledger", "CustomerStatementReportConsolidatedDialogView");
            moduleService.RegisterView<BankVoucherStartView, BankVoucherStartViewModel>("Ledger", "BankVoucherStartView");
            moduleService.RegisterView<EntityLedgerEntrySplitView, EntityLedgerEntrySplitViewModel>("Ledger", "EntityLedgerEntrySplitView");
            moduleService.RegisterView<ViewSalesInvoiceDialogView, ViewSalesInvoiceDialogViewModel>("Ledger", "ViewSalesInvoiceDialogView");
            moduleService.RegisterView<PrepaymentsDialogView, PrepaymentsDialogViewModel>("Ledger", "PrepaymentsDialogView");
            moduleService.RegisterView<PrepaymentsConsolidatedDialogView, PrepaymentsConsolidatedDialogViewModel>("Ledger", "PrepaymentsConsolidatedDialogView");
            moduleService.RegisterView<GenerateEntPrepaymentVoucherDialogView, GenerateEntPrepaymentVoucherDialogViewModel>("Ledger", "GenerateEntPrepaymentVoucherDialogView");
            // The view type and its key both spell "Dailog", while the paired view model spells
            // "Dialog". Requests must use the key exactly as written here, including that
            // spelling.
            moduleService.RegisterView<GenerateConsolidatedPrepaymentVoucherDailogView, GenerateConsolidatedPrepaymentVoucherDialogViewModel>("Ledger", "GenerateConsolidatedPrepaymentVoucherDailogView");
            moduleService.RegisterView<AddPromisedPaymentDateDialogView, AddPromisedPaymentDateDialogViewModel>("Ledger", "AddPromisedPaymentDateDialogView");
            moduleService.RegisterView<AddEditEntityLedgerRecoveryDialogView, AddEditEntityLedgerRecoveryDialogViewModel>("Ledger", "AddEditEntityLedgerRecoveryDialogView");
            moduleService.RegisterView<VoyageCostCenterDialogView, VoyageCostCenterDialogViewModel>("Ledger", "VoyageCostCenterDialogView");
            // Like the other constant-based keys, this one takes its value from the shared
            // navigation constants. Changing the literal form here would not work; the constant
            // itself is the contract.
            moduleService.RegisterView<VoyageTransListView, VoyageTransListViewModel>("Ledger", EvraTo.Framework.Common.ModuleNavigation.Ledger.Constants.VoyageTransListView);
            moduleService.RegisterView<LedgerInterCompanySettlementStartView>("Ledger", "LedgerInterCompanySettlementStartView");
            // The vessel promised-payment-date dialog is keyed by a shared constant. The
            // entity-style "AddPromisedPaymentDateDialogView" a few lines up is keyed by a
            // literal, so the two are looked up in different ways.
            moduleService.RegisterView<AddVessPromisedPaymtDateDialogView, AddVessPromisedPaymtDateDialogViewModel>("Ledger", EvraTo.Framework.Common.ModuleNavigation.Ledger.Constants.AddVessPromisedPaymtDateDialogView);
            moduleService.RegisterView<EntityAuxAccountBalanceDialogView, EntityAuxAccountBalanceDialogViewModel>("Ledger", "EntityAuxAccountBalanceDialogView");
            // The keys here and on the next four lines all come from the shared constants class.
            // Callers in other assemblies can reach these dialogs only through those constant
            // values.
            moduleService.RegisterView<FundRequestJournalDialogView, FundRequestJournalDialogViewModel>("Ledger", EvraTo.Framework.Common.ModuleNavigation.Ledger.Constants.FundRequestJournalDialogView);
            moduleService.RegisterView<CreateEntRecurringJournalsDialogView, CreateEntRecurringJournalsDialogViewModel>("Ledger", EvraTo.Framework.Common.ModuleNavigation.Ledger.Constants.CreateEntRecurringJournalsDialogView);
            moduleService.RegisterView<BankFileDetailDialogView, BankFileDetailDialogViewModel>("Ledger", EvraTo.Framework.Common.ModuleNavigation.Ledger.Constants.BankFileDetailDialogView);
            moduleService.RegisterView<EntityGLTransactionModifyAllAuxView, EntityGLTransactionModifyAllAuxViewModel>("Ledger", EvraTo.Framework.Common.ModuleNavigation.Ledger.Constants.EntityGLTransactionModifyAllAuxView);
            moduleService.RegisterView<PostToLedgerDialogView, PostToLedgerDialogViewModel>("Ledger", EvraTo.Framework.Common.ModuleNavigation.Ledger.Constants.PostToLedgerDialogView);
            // The view key goes back to a literal that matches the view type name.
            moduleService.RegisterView<ViewPaymentHistoryDialogView, ViewPaymentHistoryDialogViewModel>("Ledger", "ViewPaymentHistoryDialogView");
            // The registrations from here on cover the consolidated vessel screens. Each is paired
            // with its own view model, separate from the single-vessel screens registered earlier.
            moduleService.RegisterView<VesLedgerConsolidatedStartMainView, VesLedgerConsolidatedStartMainViewModel>("Ledger", "VesLedgerConsolidatedStartMainView");
            moduleService.RegisterView<ConsolidatedVoucherActionsDialogView, ConsolidatedVoucherActionsDialogViewModel>("Ledger", "ConsolidatedVoucherActionsDialogView");
            moduleService.RegisterView<ConsolidatedGLCoyListingDialogView, ConsolidatedGLCoyListingDialogViewModel>("Ledger", "ConsolidatedGLCoyListingDialogView");
            moduleService.RegisterView<SearchVoucherConsolidatedStartView, SearchVoucherConsolidatedStartViewModel>("Ledger", "SearchVoucherConsolidatedStartView");
            moduleService.RegisterView<VesPurchaseLedgerConsolidatedStartView, VesPurchaseLedgerConsolidatedStartViewModel>("Ledger", "VesPurchaseLedgerConsolidatedStartView");
            // The view type is VesselSalesLedgerConsolidated, without the "StartView" suffix, but
            // it is registered under "VesselSalesLedgerConsolidatedStartView". Code looking up
            // this screen must use the key, not the class name.
            moduleService.RegisterView<VesselSalesLedgerConsolidated, VesselSalesLedgerConsolidatedStartViewModel>("Ledger", "VesselSalesLedgerConsolidatedStartView");
            // The consolidated invoice-list dialogs here and on the next line use shortened names.
            // Each key repeats its own view type name exactly, abbreviations included.
            moduleService.RegisterView<VesPurLedConsInvoiceListDialogView, VesPurLedConsInvoiceListDialogViewModel>("Ledger", "VesPurLedConsInvoiceListDialogView");
            moduleService.RegisterView<SalesLedgerConsolidatedInvListDialogView, SalesLedgerConsolidatedInvListDialogViewModel>("Ledger", "SalesLedgerConsolidatedInvListDialogView");
            // The inter-company journal entry view is registered without a view model. The next
            // two inter-company registrations do pair a view model.
            moduleService.RegisterView<CreateInterCompanyJournalEntryView>("Ledger", "CreateInterCompanyJournalEntryView");
            moduleService.RegisterView<ShowIntercoVouchersSummaryView, ShowIntercoVouchersSummaryViewModel>("Ledger", "ShowIntercoVouchersSummaryView");
            moduleService.RegisterView<SaveInterCoDataEntryDialogView, SaveInterCoDataEntryDialogViewModel>("Ledger", "SaveInterCoDataEntryDialogView");
            moduleService.RegisterView<ViewInvoiceConsolidatedDialogView, ViewInvoiceConsolidatedDialogViewModel>("Ledger", "ViewInvoiceConsolidatedDialogView");
            // The PL and SL export report dialogs, here and on the next line, are separate pairs
            // under separate literal keys.
            moduleService.RegisterView<PLExportReportDialogView, PLExportReportDialogViewModel>("Ledger", "PLExportReportDialogView");
            // This is the last registration. The literal keys in this method are all distinct. A
            // new view is added by appending a RegisterView call with a key not used elsewhere,
            // because what a repeated key does is decided by the module service, not by this
            // method.
            moduleService.RegisterView<SLExportReportDialogView, SLExportReportDialogViewModel>("Ledger", "SLExportReportDialogView");
        }
    }
}
