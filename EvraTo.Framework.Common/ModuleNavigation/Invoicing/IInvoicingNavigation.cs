namespace EvraTo.Framework.Common.ModuleNavigation.Invoicing
{
    /// <summary>
    /// Opens the views of the Invoicing area.
    /// </summary>
    public interface IInvoicingNavigation
    {
        /// <summary>
        /// Opens the view AddEditRecoveryLinesDialogView stands for.
        /// </summary>
        void AddEditRecoveryLinesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedDetailLineId, object recoveryLines, object chartHeaderId, object coyId, object invoiceCurrencyId, string description, object amount, object customerCompany);

        /// <summary>
        /// Opens the view AgentAdvancesLookupView stands for.
        /// </summary>
        void AgentAdvancesLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string currencyId, System.Delegate callback, object invoiceLookupRequest, object selectedAdvances);

        /// <summary>
        /// Opens the view EntityAddEditRechargeLinesDialogView stands for.
        /// </summary>
        void EntityAddEditRechargeLinesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string rechargeCompanyCode, string rechargeCompanyType, bool allowRecharge, string customerCompany);

        /// <summary>
        /// Opens the view EntityAddEditRecoveryLinesDialogView stands for.
        /// </summary>
        void EntityAddEditRecoveryLinesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedDetailLineId, object recoveryLines, object chartHeaderId, object coyId, object invoiceCurrencyId, object coyCurrencyId, string description, object amount, object customerCompany, System.Delegate callback, object hasRecoveryLines, object crewSpecificAccountType, object lineDetails);

        /// <summary>
        /// Opens the view EntityAllocateAccountDialogView stands for.
        /// </summary>
        void EntityAllocateAccountDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object coyId, object voucherNumber, object invoiceNumber, object invoiceApprovalStatus, object invoiceSourceType);

        /// <summary>
        /// Opens the view EntityDisputeNonPOInvoiceDialogView stands for.
        /// </summary>
        void EntityDisputeNonPOInvoiceDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedInvoiceDetail, bool isDisputeResolved, string entityCompanyName, string invoiceTitle, System.Delegate callback);

        /// <summary>
        /// Opens the view EntityInvoicingApproveInvoice stands for.
        /// </summary>
        void EntityInvoicingApproveInvoice(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object status, object invoices, int usersMaxLimitForAuthInvoice, int usersMaxLimitForAuthCreditNote);

        /// <summary>
        /// Opens the view EntityInvoicingNavigateChangeRouting stands for.
        /// </summary>
        void EntityInvoicingNavigateChangeRouting(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectInvoicesForChangeRouting);

        /// <summary>
        /// Opens the view EntityInvoicingNavigateEditInvoice stands for.
        /// </summary>
        void EntityInvoicingNavigateEditInvoice(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object coyId, object voucherNumber, object invoiceNumber, object invoiceApprovalStatus, bool isCopyToCreditNote, bool isInvoiceCreatedInInvoiceApproval);

        /// <summary>
        /// Opens the view EntityInvoicingNavigateRegisterInvoice stands for.
        /// </summary>
        void EntityInvoicingNavigateRegisterInvoice(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string title, object value = default);

        /// <summary>
        /// Opens the view EntityInvoicingViewInvoiceOrderDetail stands for.
        /// </summary>
        void EntityInvoicingViewInvoiceOrderDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object invoiceId);

        /// <summary>
        /// Opens the view EntityReplaceAccountCodesDialogViewModel stands for.
        /// </summary>
        void EntityReplaceAccountCodesDialogViewModel(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view EntityUnmatchedViewOrderDialogView stands for.
        /// </summary>
        void EntityUnmatchedViewOrderDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view InvoicingApproveInvoice stands for.
        /// </summary>
        void InvoicingApproveInvoice(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view InvoicingApproveInvoiceForNonPO stands for.
        /// </summary>
        void InvoicingApproveInvoiceForNonPO(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object status, object invoices);

        /// <summary>
        /// Opens the view InvoicingNavigateChangeRouting stands for.
        /// </summary>
        void InvoicingNavigateChangeRouting(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object invoices);

        /// <summary>
        /// Opens the view InvoicingNavigateDisputeInvoice stands for.
        /// </summary>
        void InvoicingNavigateDisputeInvoice(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object invoiceToDispute, bool isDisputeResolved, string vesselName, string title, bool isEntity, System.Delegate callback);

        /// <summary>
        /// Opens the view InvoicingNavigateEditInvoice stands for.
        /// </summary>
        void InvoicingNavigateEditInvoice(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object coyId, object voucherNumber, object invoiceNumber, object invoiceApprovalStatus, bool isCopyToCreditNote, object isCalledForEntityInvoiceManagement, object isInvoiceCreatedInInvoiceApproval, object ettId = default, bool normalToMultiInvTypeChangeNonPO = default);

        /// <summary>
        /// Opens the view InvoicingNavigateEntityInvoiceManagement stands for.
        /// </summary>
        void InvoicingNavigateEntityInvoiceManagement(System.Collections.Generic.Dictionary<string, object> parameter = default);

        /// <summary>
        /// Opens the view InvoicingNavigateInvoiceManagement stands for.
        /// </summary>
        void InvoicingNavigateInvoiceManagement(object vesselDetails, object invoice, object invoiceApprovalStatus, bool showAgedInvoices, bool showAllDepartments, EvraTo.DataServices.Shared.Enumerations.Accounts.AwaitingApprovalInvoiceTypeEnum awaitingApprovalInvoiceTypeEnum = default, object treeSelection = default);

        /// <summary>
        /// Opens the view InvoicingNavigateInvoiceManagement stands for, with the side filter's selection before the invoice type.
        /// </summary>
        void InvoicingNavigateInvoiceManagement(object vesselDetails, object invoice, object invoiceApprovalStatus, bool showAgedInvoices, bool showAllDepartments, object treeSelection, EvraTo.DataServices.Shared.Enumerations.Accounts.AwaitingApprovalInvoiceTypeEnum awaitingApprovalInvoiceTypeEnum = default);

        /// <summary>
        /// Opens the view InvoicingNavigateInvoiceSearch stands for.
        /// </summary>
        void InvoicingNavigateInvoiceSearch();

        /// <summary>
        /// Opens the view InvoicingNavigateRegisterInvoice stands for.
        /// </summary>
        void InvoicingNavigateRegisterInvoice(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string title, bool isCalledForEntityInvoiceManagement = default, object value = default, bool isMultiInvoiceNonPo = default);

        /// <summary>
        /// Opens the view NavigateAddEditCommitmentsDialogView stands for.
        /// </summary>
        void NavigateAddEditCommitmentsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateAllocateAccount stands for.
        /// </summary>
        void NavigateAllocateAccount(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object coyId, object voucherNumber, object invoiceNumber, object invoiceApprovalStatus, object vesselEntity, object invoiceSourceType);

        /// <summary>
        /// Opens the view NavigateCashAccountApprovedLogDetailsDialogView stands for.
        /// </summary>
        void NavigateCashAccountApprovedLogDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateCopyVesselCashAccountsDialogView stands for.
        /// </summary>
        void NavigateCopyVesselCashAccountsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateDisputedIncoicesView stands for.
        /// </summary>
        void NavigateDisputedIncoicesView();

        /// <summary>
        /// Opens the view NavigateEntityAddNonPoDocument stands for.
        /// </summary>
        void NavigateEntityAddNonPoDocument(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateEntityAuthoriseDisputeComparator stands for.
        /// </summary>
        void NavigateEntityAuthoriseDisputeComparator(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateEntityCostApprovalOverview stands for.
        /// </summary>
        void NavigateEntityCostApprovalOverview();

        /// <summary>
        /// Opens the view NavigateEntityDeleteComparator stands for.
        /// </summary>
        void NavigateEntityDeleteComparator(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateEntityEditUnmatchedInvoiceView stands for.
        /// </summary>
        void NavigateEntityEditUnmatchedInvoiceView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object invoiceId, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateEntityInvoiceSearchView stands for.
        /// </summary>
        void NavigateEntityInvoiceSearchView();

        /// <summary>
        /// Opens the view NavigateExceptionInvoiceReport stands for.
        /// </summary>
        void NavigateExceptionInvoiceReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateInvoiceComparator stands for.
        /// </summary>
        void NavigateInvoiceComparator(object accountingCompanyId = default);

        /// <summary>
        /// Opens the view NavigateInvoiceComparatorAnalysisView stands for.
        /// </summary>
        void NavigateInvoiceComparatorAnalysisView();

        /// <summary>
        /// Opens the view NavigateInvoiceComparatorReport stands for.
        /// </summary>
        void NavigateInvoiceComparatorReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateMultiAllocateAccount stands for.
        /// </summary>
        void NavigateMultiAllocateAccount(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedInvoices);

        /// <summary>
        /// Opens the view NavigateOcrDocValidationInfoDialogView stands for.
        /// </summary>
        void NavigateOcrDocValidationInfoDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigatePurchasingInvoiceAnalysisView stands for.
        /// </summary>
        void NavigatePurchasingInvoiceAnalysisView();

        /// <summary>
        /// Opens the view NavigateReviewSubmittedVcaDialog stands for.
        /// </summary>
        void NavigateReviewSubmittedVcaDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object accountHeaderId, object vesselId, object currencyName, System.DateTime? transactionMonth, object period, System.Action<string> action);

        /// <summary>
        /// Opens the view NavigateSaveSeafarerRecoverySummary stands for.
        /// </summary>
        void NavigateSaveSeafarerRecoverySummary(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, string> saveRecoveryErrors, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateSeafarerRecoveries stands for.
        /// </summary>
        void NavigateSeafarerRecoveries();

        /// <summary>
        /// Opens the view NavigateSeafarerRecoveriesDialog stands for.
        /// </summary>
        void NavigateSeafarerRecoveriesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object lineDetails, object seafarerRecoveryConsumeLines, System.Delegate callback, bool isSeafarerRecoverySelected);

        /// <summary>
        /// Opens the view NavigateSeafarerRecoveryAuditLogsDialog stands for.
        /// </summary>
        void NavigateSeafarerRecoveryAuditLogsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateSeafarerRecoveryDuplicatesDialog stands for.
        /// </summary>
        void NavigateSeafarerRecoveryDuplicatesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object entity, object invoiceStatusDesc);

        /// <summary>
        /// Opens the view NavigateSeafarerRecoveryLinkInvoiceDetailDialog stands for.
        /// </summary>
        void NavigateSeafarerRecoveryLinkInvoiceDetailDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object coyId, object voucherNumber, System.Collections.Generic.List<System.Tuple<string, string>> recoveryList);

        /// <summary>
        /// Opens the view NavigateSeafarerSuspenseJournal stands for.
        /// </summary>
        void NavigateSeafarerSuspenseJournal();

        /// <summary>
        /// Opens the view NavigateToAgentAdvances stands for.
        /// </summary>
        void NavigateToAgentAdvances(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter = null);

        /// <summary>
        /// Opens the view NavigateToEditEntityComparatorInvoice stands for.
        /// </summary>
        void NavigateToEditEntityComparatorInvoice(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object invoiceId, object accountingCompanyId, System.Action<string> action);

        /// <summary>
        /// Opens the view NavigateToPendingInvoicesReportView stands for.
        /// </summary>
        void NavigateToPendingInvoicesReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view ReplaceAccountCodesDialogView stands for.
        /// </summary>
        void ReplaceAccountCodesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);
    }
}
