namespace EvraTo.Framework.Common.ModuleNavigation.AccountMaintenance
{
    /// <summary>
    /// Opens the views of the AccountMaintenance area.
    /// </summary>
    public interface IAccountMaintenanceNavigation
    {
        /// <summary>
        /// Opens the view BalancesSelectedCompanyDialogView stands for.
        /// </summary>
        void BalancesSelectedCompanyDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedItems, System.DateTime settlementCutOffDate);

        /// <summary>
        /// Opens the view NavigateAddEditAssignedCustomersDialogView stands for.
        /// </summary>
        void NavigateAddEditAssignedCustomersDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object companyId, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateAddEditAssignedEmailDialogView stands for.
        /// </summary>
        void NavigateAddEditAssignedEmailDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object companyId, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateAuxiliaryCodeAnalysisDialogView stands for.
        /// </summary>
        void NavigateAuxiliaryCodeAnalysisDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateBalanceSheetReportView stands for.
        /// </summary>
        void NavigateBalanceSheetReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateClientAccountLegderReportView stands for.
        /// </summary>
        void NavigateClientAccountLegderReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateClientTrialBalanceReportView stands for.
        /// </summary>
        void NavigateClientTrialBalanceReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateCreditorAnalysisReportView stands for.
        /// </summary>
        void NavigateCreditorAnalysisReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateEntityAccountController stands for.
        /// </summary>
        void NavigateEntityAccountController(object parameter);

        /// <summary>
        /// Opens the view NavigateEntityExchangeRevaluation stands for.
        /// </summary>
        void NavigateEntityExchangeRevaluation(object parameter);

        /// <summary>
        /// Opens the view NavigateEntityRollNClear stands for.
        /// </summary>
        void NavigateEntityRollNClear(object parameter);

        /// <summary>
        /// Opens the view NavigateExpenditureStatementDialogView stands for.
        /// </summary>
        void NavigateExpenditureStatementDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateFixedAssetDepreciationStartView stands for.
        /// </summary>
        void NavigateFixedAssetDepreciationStartView(object parameter);

        /// <summary>
        /// Opens the view NavigateFixedAssetMaintenanceStartView stands for.
        /// </summary>
        void NavigateFixedAssetMaintenanceStartView(EvraTo.Framework.Common.Model.Dashboards.FinanceDashboard.PendingActivitiesOverviewDetails pendingActivitiesOverviewDetails);

        /// <summary>
        /// Opens the view NavigateFundRequestStartView stands for.
        /// </summary>
        void NavigateFundRequestStartView(System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateFundingPositionReportView stands for.
        /// </summary>
        void NavigateFundingPositionReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateGLAnalysisReportView stands for.
        /// </summary>
        void NavigateGLAnalysisReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateGLAuditListReportView stands for.
        /// </summary>
        void NavigateGLAuditListReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateGeneralLedgerOpenTransactionDialogView stands for.
        /// </summary>
        void NavigateGeneralLedgerOpenTransactionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateGeneralLedgerTextReportView stands for.
        /// </summary>
        void NavigateGeneralLedgerTextReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateGroupPaidInvoicesReportView stands for.
        /// </summary>
        void NavigateGroupPaidInvoicesReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateInterCompanySettlementStartView stands for.
        /// </summary>
        void NavigateInterCompanySettlementStartView(object parameter);

        /// <summary>
        /// Opens the view NavigateInvoiceReconciliationReportView stands for.
        /// </summary>
        void NavigateInvoiceReconciliationReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateMappedEntityDialog stands for.
        /// </summary>
        void NavigateMappedEntityDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateOutStandingInvoiceReportDialogView stands for.
        /// </summary>
        void NavigateOutStandingInvoiceReportDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigatePeriodEndProcessOverviewStartView stands for.
        /// </summary>
        void NavigatePeriodEndProcessOverviewStartView(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateProfitAndLossReportView stands for.
        /// </summary>
        void NavigateProfitAndLossReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateRunningCostFleetReportView stands for.
        /// </summary>
        void NavigateRunningCostFleetReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateRunningCostReportNSNavigationView stands for.
        /// </summary>
        void NavigateRunningCostReportNSNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateRunningCostReportNavigationView stands for.
        /// </summary>
        void NavigateRunningCostReportNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateTrialBalanceDialogView stands for.
        /// </summary>
        void NavigateTrialBalanceDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view SettlementRequestDialogView stands for.
        /// </summary>
        void SettlementRequestDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view VesselGeneralLedgerReportNavigationView stands for.
        /// </summary>
        void VesselGeneralLedgerReportNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object accountingCompanyDetails, object vesselName = default);
    }
}
