namespace EvraTo.Framework.Common.ModuleNavigation.Ledger
{
    /// <summary>
    /// Opens the views of the Ledger area.
    /// </summary>
    public interface ILedgerNavigation
    {
        /// <summary>
        /// Opens the view AddAttachmentLedgerNavigation stands for.
        /// </summary>
        void AddAttachmentLedgerNavigation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string coyId, string voucherNo, object voucherHeader, System.Collections.Generic.IEnumerable<string> files);

        /// <summary>
        /// Opens the view AddEditEntityLedgerRecoveryDialogView stands for.
        /// </summary>
        void AddEditEntityLedgerRecoveryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string selectedDetailLineId, object selectedVoucherLine, object chartHeaderId, object coyId, string invoiceCurrencyId, object customerCompany, object coyCurrencyId, bool notValidForRR, bool isInViewMode);

        /// <summary>
        /// Opens the view AddEditLedgerRecoveryDialogView stands for.
        /// </summary>
        void AddEditLedgerRecoveryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string selectedDetailLineId, object selectedVoucherLine, object chartHeaderId, object coyId, string invoiceCurrencyId, object customerCompany);

        /// <summary>
        /// Opens the view AddEditStatementGroupDialogView stands for.
        /// </summary>
        void AddEditStatementGroupDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view AddVoucherHeaderDocumentView stands for.
        /// </summary>
        void AddVoucherHeaderDocumentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object files, EvraTo.DataServices.Shared.Enumerations.Accounts.AccountingCompanyType accountingCompanyType, object callingView = default);

        /// <summary>
        /// Opens the view AuxAccountBalanceDialogView stands for.
        /// </summary>
        void AuxAccountBalanceDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Accounts.AuxDetailRequest auxDetailRequest, string coyAndCoyDisplayName, object totalOriginalBalance, object totalBaseBalance, string baseCurrency, object accountDescription, object accountType);

        /// <summary>
        /// Opens the view ConsolidatedGLCoyListingDialogView stands for.
        /// </summary>
        void ConsolidatedGLCoyListingDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view ConsolidatedVoucherActionsDialogView stands for.
        /// </summary>
        void ConsolidatedVoucherActionsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object accountingCompanyDetails, object accCompPreview, string title);

        /// <summary>
        /// Opens the view CopyEditTransactionDialogView stands for.
        /// </summary>
        void CopyEditTransactionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object accountingCompanyDetails, object accCompPreview, string title);

        /// <summary>
        /// Opens the view CreateBankVoucher stands for.
        /// </summary>
        void CreateBankVoucher(object parameter, object value2 = default);

        /// <summary>
        /// Opens the view CreateLedgerMemoNavigation stands for.
        /// </summary>
        void CreateLedgerMemoNavigation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string accountingCompanyId, string voucherId, object replyToMemoId, bool showApproverOption, bool isVessel, string entityOrVesselName);

        /// <summary>
        /// Opens the view CreateReversalAccountConsolidatedLedger stands for.
        /// </summary>
        void CreateReversalAccountConsolidatedLedger(object parameter);

        /// <summary>
        /// Opens the view CreateReversalAccountLedger stands for.
        /// </summary>
        void CreateReversalAccountLedger(object transactionCustomEntity, object value2 = default);

        /// <summary>
        /// Opens the view CreateVesselAccountConsolidatedLedger stands for.
        /// </summary>
        void CreateVesselAccountConsolidatedLedger(object parameter);

        /// <summary>
        /// Opens the view CreateVesselAccountLedger stands for.
        /// </summary>
        void CreateVesselAccountLedger(object parameter, string key = default);

        /// <summary>
        /// Opens the view CreateVesselPreviousYearJournalLedger stands for.
        /// </summary>
        void CreateVesselPreviousYearJournalLedger(object ledgerCustomEntity, object value2 = default);

        /// <summary>
        /// Opens the view CreateVesselPreviousYearReversalLedger stands for.
        /// </summary>
        void CreateVesselPreviousYearReversalLedger(object ledgerCustomEntity, object value2 = default);

        /// <summary>
        /// Opens the view CustomerStatementReportConsolidatedDialogView stands for.
        /// </summary>
        void CustomerStatementReportConsolidatedDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view CustomerStatementReportDialogView stands for.
        /// </summary>
        void CustomerStatementReportDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view EntityLedgerEntryEditDateView stands for.
        /// </summary>
        void EntityLedgerEntryEditDateView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter, System.Delegate callback);

        /// <summary>
        /// Opens the view EntityLedgerEntrySplitView stands for.
        /// </summary>
        void EntityLedgerEntrySplitView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object accountingCompany, string voucherNumber, object splitHeader = default);

        /// <summary>
        /// Opens the view EntityPurchaseLedgerInvoicesListDialogView stands for.
        /// </summary>
        void EntityPurchaseLedgerInvoicesListDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view EntityTransactionEditDialogView stands for.
        /// </summary>
        void EntityTransactionEditDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object gltId, System.Delegate callback, bool canEdit, bool isJournalType, object accountingCompanyDetails);

        /// <summary>
        /// Opens the view EntityTransactionListDialogView stands for.
        /// </summary>
        void EntityTransactionListDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedAux, EvraTo.DataServices.Shared.Contracts.Accounts.AuxDetailRequest auxDetailRequest, string accountDescription, string accountType);

        /// <summary>
        /// Opens the view FundRequestJournalDialog stands for.
        /// </summary>
        void FundRequestJournalDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view GeneralLedgerReportView stands for.
        /// </summary>
        void GeneralLedgerReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object accountingCompanyDetails, string text, object value2, bool flag);

        /// <summary>
        /// Opens the view GenerateConsolidatedPrepamentDialog stands for.
        /// </summary>
        void GenerateConsolidatedPrepamentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view JournalLedgerNavigation stands for.
        /// </summary>
        void JournalLedgerNavigation(string accountingCompanyId, string voucherId, object value);

        /// <summary>
        /// Opens the view LedgerEntryAlternativeRatesView stands for.
        /// </summary>
        void LedgerEntryAlternativeRatesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object customSelectedItems, object alternatives, System.Delegate callback);

        /// <summary>
        /// Opens the view LedgerEntryEditDateView stands for.
        /// </summary>
        void LedgerEntryEditDateView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object accountingCompanyLedgerCutoffDate, System.Delegate callback, object callingView, bool isReversal = default);

        /// <summary>
        /// Opens the view LedgerEntrySplitView stands for.
        /// </summary>
        void LedgerEntrySplitView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object accountingCompany, string voucherNumber, object splitHeader = default);

        /// <summary>
        /// Opens the view LedgerNavigationRecentVouchers stands for.
        /// </summary>
        void LedgerNavigationRecentVouchers(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object coyCoyType);

        /// <summary>
        /// Opens the view NRSGeneralLedgerReportView stands for.
        /// </summary>
        void NRSGeneralLedgerReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateALAllOfficesExport stands for.
        /// </summary>
        void NavigateALAllOfficesExport(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateBankFileDetailDialogView stands for.
        /// </summary>
        void NavigateBankFileDetailDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedEntity);

        /// <summary>
        /// Opens the view NavigateCreateRecurringJournalsDialog stands for.
        /// </summary>
        void NavigateCreateRecurringJournalsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object ledgerView);

        /// <summary>
        /// Opens the view NavigateDialogByViewName stands for.
        /// </summary>
        void NavigateDialogByViewName(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter, string text);

        /// <summary>
        /// Opens the view NavigateEntityGLTransactionModifyAllAuxDialog stands for.
        /// </summary>
        void NavigateEntityGLTransactionModifyAllAuxDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object transactionId, object accountId, string accountDescription, string coyId);

        /// <summary>
        /// Opens the view NavigateEntitySalesLedger stands for.
        /// </summary>
        void NavigateEntitySalesLedger(object parameter);

        /// <summary>
        /// Opens the view NavigateGenerateEntityPrepamentDialog stands for.
        /// </summary>
        void NavigateGenerateEntityPrepamentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigatePLAllOfficesExport stands for.
        /// </summary>
        void NavigatePLAllOfficesExport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, bool isCrewLedgerView);

        /// <summary>
        /// Opens the view NavigatePostToLedgerDialogView stands for.
        /// </summary>
        void NavigatePostToLedgerDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string bankFileReference, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateToCalculatorDialog stands for.
        /// </summary>
        void NavigateToCalculatorDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateVesselAddPromiseDateDialog stands for.
        /// </summary>
        void NavigateVesselAddPromiseDateDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view OpenEntityPurchaseLedger stands for.
        /// </summary>
        void OpenEntityPurchaseLedger();

        /// <summary>
        /// Opens the view OpenEntitySalesLedger stands for.
        /// </summary>
        void OpenEntitySalesLedger();

        /// <summary>
        /// Opens the view OpenSearchVoucherTransactionDetail stands for.
        /// </summary>
        void OpenSearchVoucherTransactionDetail(object coyId, bool isBusinessUnit);

        /// <summary>
        /// Opens the view OpenVesselAccountLedger stands for.
        /// </summary>
        void OpenVesselAccountLedger();

        /// <summary>
        /// Opens the view OpenVesselGeneralLedgerConsolidated stands for.
        /// </summary>
        void OpenVesselGeneralLedgerConsolidated(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view OpenVesselPurchaseLedger stands for.
        /// </summary>
        void OpenVesselPurchaseLedger();

        /// <summary>
        /// Opens the view OpenVesselPurchaseLedgerConsolidated stands for.
        /// </summary>
        void OpenVesselPurchaseLedgerConsolidated(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view OpenVesselSalesLedgerConsolidated stands for.
        /// </summary>
        void OpenVesselSalesLedgerConsolidated(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view PLExportReportDialogView stands for.
        /// </summary>
        void PLExportReportDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view PrepamentsConsolidatedDialogView stands for.
        /// </summary>
        void PrepamentsConsolidatedDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view SLExportReportDialogView stands for.
        /// </summary>
        void SLExportReportDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view SalesLedgerConsolidatedInvListDailogView stands for.
        /// </summary>
        void SalesLedgerConsolidatedInvListDailogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view SalesLedgerInvoicesListDailogView stands for.
        /// </summary>
        void SalesLedgerInvoicesListDailogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view SaveDataEntry stands for.
        /// </summary>
        void SaveDataEntry(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object summary, System.Delegate callback, System.Delegate callback2);

        /// <summary>
        /// Opens the view SaveInterCoDataEntry stands for.
        /// </summary>
        void SaveInterCoDataEntry(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.Model.Finance.IntercoGeneralLedgerVoucherRequest intercoGeneralLedgerVoucherRequest, object accountingCompanyDetails, int voucherDocumentCount, EvraTo.DataServices.Shared.Enumerations.Accounts.GLVoucherStatus? glVoucherStatus, System.Delegate callback, System.Delegate callback2);

        /// <summary>
        /// Opens the view SearchVoucherConsoTransactionDetail stands for.
        /// </summary>
        void SearchVoucherConsoTransactionDetail(object coyId);

        /// <summary>
        /// Opens the view ShowIntercoVouchersSummaryDailogView stands for.
        /// </summary>
        void ShowIntercoVouchersSummaryDailogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.Model.Finance.IntercoGeneralLedgerVoucherRequest intercoGeneralLedgerVoucherRequest);

        /// <summary>
        /// Opens the view StatementGroupMaintainerDailogView stands for.
        /// </summary>
        void StatementGroupMaintainerDailogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view TransactionEditDialogueView stands for.
        /// </summary>
        void TransactionEditDialogueView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object transaction, System.Delegate callback, bool canEdit, EvraTo.DataServices.Shared.Enumerations.Accounts.AccountingCompanyType accountingCompanyType, bool isJournalType, object accountingCompanyDetails);

        /// <summary>
        /// Opens the view TransactionEntityAccountLedgerNavigation stands for.
        /// </summary>
        void TransactionEntityAccountLedgerNavigation(object parameter = default);

        /// <summary>
        /// Opens the view TransactionListDialogView stands for.
        /// </summary>
        void TransactionListDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedAux, EvraTo.DataServices.Shared.Contracts.Accounts.AuxDetailRequest auxDetailRequest, string accountDescription);

        /// <summary>
        /// Opens the view TransactionVesselAccountLedgerNavigation stands for.
        /// </summary>
        void TransactionVesselAccountLedgerNavigation(System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view VesPurchaseLedgerConsInvoiceListDialogView stands for.
        /// </summary>
        void VesPurchaseLedgerConsInvoiceListDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view ViewInvoiceConsolidatedDialogView stands for.
        /// </summary>
        void ViewInvoiceConsolidatedDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view ViewPaymentHistoryDialogView stands for.
        /// </summary>
        void ViewPaymentHistoryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view ViewSalesInvoiceDialogView stands for.
        /// </summary>
        void ViewSalesInvoiceDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view VoyageCostCenterDialogView stands for.
        /// </summary>
        void VoyageCostCenterDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view VoyageTransListView stands for.
        /// </summary>
        void VoyageTransListView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object filters);
    }
}
