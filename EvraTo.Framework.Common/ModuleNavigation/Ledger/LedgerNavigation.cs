using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.Ledger
{
    /// <summary>
    /// The navigation of the Ledger area: each method opens the registered view its name stands for.
    /// </summary>
    public class LedgerNavigation : BaseModuleNavigation, ILedgerNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public LedgerNavigation(IModuleService moduleService)
            : base("Ledger", moduleService)
        {
        }

        /// <inheritdoc />
        public void AddAttachmentLedgerNavigation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, object value, System.Collections.Generic.IEnumerable<string> items)
        {
            Navigate("DocumentsAddEditView", navigationContext, text, text2, value, items);
        }

        /// <inheritdoc />
        public void AddEditEntityLedgerRecoveryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value, object value2, object value3, string text2, object value4, object value5, bool flag, bool flag2)
        {
            Navigate(nameof(AddEditEntityLedgerRecoveryDialogView), navigationContext, text, value, value2, value3, text2, value4, value5, flag, flag2);
        }

        /// <inheritdoc />
        public void AddEditLedgerRecoveryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value, object value2, object value3, string text2, object value4)
        {
            Navigate(nameof(AddEditLedgerRecoveryDialogView), navigationContext, text, value, value2, value3, text2, value4);
        }

        /// <inheritdoc />
        public void AddEditStatementGroupDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(AddEditStatementGroupDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void AddVoucherHeaderDocumentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, EvraTo.DataServices.Shared.Enumerations.Accounts.AccountingCompanyType accountingCompanyType, object value2 = default)
        {
            Navigate(nameof(AddVoucherHeaderDocumentView), navigationContext, value, accountingCompanyType, value2);
        }

        /// <inheritdoc />
        public void AuxAccountBalanceDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Accounts.AuxDetailRequest auxDetailRequest, string text, object value, object value2, string text2, object value3, object value4)
        {
            Navigate(nameof(AuxAccountBalanceDialogView), navigationContext, auxDetailRequest, text, value, value2, text2, value3, value4);
        }

        /// <inheritdoc />
        public void ConsolidatedGLCoyListingDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object items)
        {
            Navigate(nameof(ConsolidatedGLCoyListingDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void ConsolidatedVoucherActionsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, string text)
        {
            Navigate(nameof(ConsolidatedVoucherActionsDialogView), navigationContext, value, value2, text);
        }

        /// <inheritdoc />
        public void CopyEditTransactionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, string text)
        {
            Navigate(nameof(CopyEditTransactionDialogView), navigationContext, value, value2, text);
        }

        /// <inheritdoc />
        public void CreateBankVoucher(object value, object value2 = default)
        {
            Navigate("BankVoucherStartView", value, value2);
        }

        /// <inheritdoc />
        public void CreateLedgerMemoNavigation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, object value, bool flag, bool flag2, string text3)
        {
            Navigate(nameof(CreateLedgerMemoNavigation), navigationContext, text, text2, value, flag, flag2, text3);
        }

        /// <inheritdoc />
        public void CreateReversalAccountConsolidatedLedger(object value)
        {
            Navigate("ConsolidatedReverseLedgerTabView", value);
        }

        /// <inheritdoc />
        public void CreateReversalAccountLedger(object value, object value2 = default)
        {
            Navigate("ReverseLedgerTabView", value, value2);
        }

        /// <inheritdoc />
        public void CreateVesselAccountConsolidatedLedger(object value)
        {
            Navigate("ConsolidatedLedgerTabView", value);
        }

        /// <inheritdoc />
        public void CreateVesselAccountLedger(object value, string key = default)
        {
            Navigate("LedgerTabView", value, key);
        }

        /// <inheritdoc />
        public void CreateVesselPreviousYearJournalLedger(object value, object value2 = default)
        {
            Navigate("PreviousYearJournalLedgerTabView", value, value2);
        }

        /// <inheritdoc />
        public void CreateVesselPreviousYearReversalLedger(object value, object value2 = default)
        {
            Navigate("PreviousYearReversalLedgerTabView", value, value2);
        }

        /// <inheritdoc />
        public void CustomerStatementReportConsolidatedDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(CustomerStatementReportConsolidatedDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void CustomerStatementReportDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(CustomerStatementReportDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void EntityLedgerEntryEditDateView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items, System.Delegate callback)
        {
            Navigate(nameof(EntityLedgerEntryEditDateView), navigationContext, items, callback);
        }

        /// <inheritdoc />
        public void EntityLedgerEntrySplitView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, string text, object value3 = default)
        {
            Navigate(nameof(EntityLedgerEntrySplitView), navigationContext, value, value2, text, value3);
        }

        /// <inheritdoc />
        public void EntityPurchaseLedgerInvoicesListDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(EntityPurchaseLedgerInvoicesListDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void EntityTransactionEditDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback, bool flag, bool flag2, object value2)
        {
            Navigate(nameof(EntityTransactionEditDialogView), navigationContext, value, callback, flag, flag2, value2);
        }

        /// <inheritdoc />
        public void EntityTransactionListDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, EvraTo.DataServices.Shared.Contracts.Accounts.AuxDetailRequest auxDetailRequest, string text, string text2)
        {
            Navigate(nameof(EntityTransactionListDialogView), navigationContext, value, auxDetailRequest, text, text2);
        }

        /// <inheritdoc />
        public void FundRequestJournalDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate("FundRequestJournalDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void GeneralLedgerReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, object value2, bool flag)
        {
            Navigate(nameof(GeneralLedgerReportView), navigationContext, value, text, value2, flag);
        }

        /// <inheritdoc />
        public void GenerateConsolidatedPrepamentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("GenerateConsolidatedPrepaymentVoucherDailogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void JournalLedgerNavigation(string text, string text2, object value)
        {
            Navigate(nameof(JournalLedgerNavigation), text, text2, value);
        }

        /// <inheritdoc />
        public void LedgerEntryAlternativeRatesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, System.Delegate callback)
        {
            Navigate(nameof(LedgerEntryAlternativeRatesView), navigationContext, value, value2, callback);
        }

        /// <inheritdoc />
        public void LedgerEntryEditDateView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback, object value2, bool flag = default)
        {
            Navigate(nameof(LedgerEntryEditDateView), navigationContext, value, callback, value2, flag);
        }

        /// <inheritdoc />
        public void LedgerEntrySplitView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, string text, object value3 = default)
        {
            Navigate(nameof(LedgerEntrySplitView), navigationContext, value, value2, text, value3);
        }

        /// <inheritdoc />
        public void LedgerNavigationRecentVouchers(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(LedgerNavigationRecentVouchers), navigationContext, value);
        }

        /// <inheritdoc />
        public void NRSGeneralLedgerReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NRSGeneralLedgerReportView), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateALAllOfficesExport(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate("AgentAllOfficesExportNavigationView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateBankFileDetailDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateBankFileDetailDialogView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateCreateRecurringJournalsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate("CreateEntRecurringJournalsDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateDialogByViewName(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text)
        {
            Navigate(text, navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateEntityGLTransactionModifyAllAuxDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, string text, string text2)
        {
            Navigate("EntityGLTransactionModifyAllAuxView", navigationContext, value, value2, text, text2);
        }

        /// <inheritdoc />
        public void NavigateEntitySalesLedger(object value)
        {
            Navigate("SalesLedgerMainView", value);
        }

        /// <inheritdoc />
        public void NavigateGenerateEntityPrepamentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("GenerateEntPrepaymentVoucherDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigatePLAllOfficesExport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, bool flag)
        {
            Navigate(nameof(NavigatePLAllOfficesExport), navigationContext, flag);
        }

        /// <inheritdoc />
        public void NavigatePostToLedgerDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Delegate callback)
        {
            Navigate(nameof(NavigatePostToLedgerDialogView), navigationContext, text, callback);
        }

        /// <inheritdoc />
        public void NavigateToCalculatorDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateToCalculatorDialog), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateVesselAddPromiseDateDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("AddVessPromisedPaymtDateDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void OpenEntityPurchaseLedger()
        {
            Navigate("EntityPurchaseLedgerMainView");
        }

        /// <inheritdoc />
        public void OpenEntitySalesLedger()
        {
            Navigate("SalesLedgerMainView");
        }

        /// <inheritdoc />
        public void OpenSearchVoucherTransactionDetail(object value, bool flag)
        {
            Navigate(flag ? "NavigateToEntityLedgerSearchVoucherTransactionNavigationView" : "NavigateToLedgerSearchVoucherTransactionNavigationView", value, flag);
        }

        /// <inheritdoc />
        public void OpenVesselAccountLedger()
        {
            Navigate("LedgerStartMainView");
        }

        /// <inheritdoc />
        public void OpenVesselGeneralLedgerConsolidated(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate("VesLedgerConsolidatedStartMainView", navigationContext);
        }

        /// <inheritdoc />
        public void OpenVesselPurchaseLedger()
        {
            Navigate(nameof(OpenVesselPurchaseLedger));
        }

        /// <inheritdoc />
        public void OpenVesselPurchaseLedgerConsolidated(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate("VesPurchaseLedgerConsolidatedStartView", navigationContext);
        }

        /// <inheritdoc />
        public void OpenVesselSalesLedgerConsolidated(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(OpenVesselSalesLedgerConsolidated), navigationContext);
        }

        /// <inheritdoc />
        public void PLExportReportDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(PLExportReportDialogView), navigationContext);
        }

        /// <inheritdoc />
        public void PrepamentsConsolidatedDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("PrepaymentsConsolidatedDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void SLExportReportDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(SLExportReportDialogView), navigationContext);
        }

        /// <inheritdoc />
        public void SalesLedgerConsolidatedInvListDailogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(SalesLedgerConsolidatedInvListDailogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void SalesLedgerInvoicesListDailogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(SalesLedgerInvoicesListDailogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void SaveDataEntry(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback, System.Delegate callback2)
        {
            Navigate(nameof(SaveDataEntry), navigationContext, value, callback, callback2);
        }

        /// <inheritdoc />
        public void SaveInterCoDataEntry(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.Model.Finance.IntercoGeneralLedgerVoucherRequest intercoGeneralLedgerVoucherRequest, object value, int number, EvraTo.DataServices.Shared.Enumerations.Accounts.GLVoucherStatus? glVoucherStatus, System.Delegate callback, System.Delegate callback2)
        {
            Navigate(nameof(SaveInterCoDataEntry), navigationContext, intercoGeneralLedgerVoucherRequest, value, number, glVoucherStatus, callback, callback2);
        }

        /// <inheritdoc />
        public void SearchVoucherConsoTransactionDetail(object value)
        {
            Navigate("SearchVoucherConsolidatedStartView", value);
        }

        /// <inheritdoc />
        public void ShowIntercoVouchersSummaryDailogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.Model.Finance.IntercoGeneralLedgerVoucherRequest intercoGeneralLedgerVoucherRequest)
        {
            Navigate(nameof(ShowIntercoVouchersSummaryDailogView), navigationContext, intercoGeneralLedgerVoucherRequest);
        }

        /// <inheritdoc />
        public void StatementGroupMaintainerDailogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(StatementGroupMaintainerDailogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void TransactionEditDialogueView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback, bool flag, EvraTo.DataServices.Shared.Enumerations.Accounts.AccountingCompanyType accountingCompanyType, bool flag2, object value2)
        {
            Navigate(nameof(TransactionEditDialogueView), navigationContext, value, callback, flag, accountingCompanyType, flag2, value2);
        }

        /// <inheritdoc />
        public void TransactionEntityAccountLedgerNavigation(object value = default)
        {
            Navigate("EntityLedgerStartMainView", value);
        }

        /// <inheritdoc />
        public void TransactionListDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, EvraTo.DataServices.Shared.Contracts.Accounts.AuxDetailRequest auxDetailRequest, string text)
        {
            Navigate(nameof(TransactionListDialogView), navigationContext, value, auxDetailRequest, text);
        }

        /// <inheritdoc />
        public void TransactionVesselAccountLedgerNavigation(System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("LedgerStartMainView", items);
        }

        /// <inheritdoc />
        public void VesPurchaseLedgerConsInvoiceListDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("VesPurLedConsInvoiceListDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void ViewInvoiceConsolidatedDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(ViewInvoiceConsolidatedDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void ViewPaymentHistoryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(ViewPaymentHistoryDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void ViewSalesInvoiceDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(ViewSalesInvoiceDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void VoyageCostCenterDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(VoyageCostCenterDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void VoyageTransListView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(VoyageTransListView), navigationContext, value);
        }
    }
}
