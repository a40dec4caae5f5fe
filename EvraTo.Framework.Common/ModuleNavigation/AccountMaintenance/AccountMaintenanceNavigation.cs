using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.AccountMaintenance
{
    /// <summary>
    /// The navigation of the AccountMaintenance area: each method opens the registered view its name stands for.
    /// </summary>
    public class AccountMaintenanceNavigation : BaseModuleNavigation, IAccountMaintenanceNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public AccountMaintenanceNavigation(IModuleService moduleService)
            : base("AccountMaintenance", moduleService)
        {
        }

        /// <inheritdoc />
        public void BalancesSelectedCompanyDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.DateTime dateTime)
        {
            Navigate(nameof(BalancesSelectedCompanyDialogView), navigationContext, value, dateTime);
        }

        /// <inheritdoc />
        public void NavigateAddEditAssignedCustomersDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback)
        {
            Navigate(nameof(NavigateAddEditAssignedCustomersDialogView), navigationContext, value, callback);
        }

        /// <inheritdoc />
        public void NavigateAddEditAssignedEmailDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback)
        {
            Navigate(nameof(NavigateAddEditAssignedEmailDialogView), navigationContext, value, callback);
        }

        /// <inheritdoc />
        public void NavigateAuxiliaryCodeAnalysisDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateAuxiliaryCodeAnalysisDialogView), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateBalanceSheetReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateBalanceSheetReportView), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateClientAccountLegderReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateClientAccountLegderReportView), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateClientTrialBalanceReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateClientTrialBalanceReportView), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateCreditorAnalysisReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateCreditorAnalysisReportView), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateEntityAccountController(object value)
        {
            Navigate(nameof(NavigateEntityAccountController), value);
        }

        /// <inheritdoc />
        public void NavigateEntityExchangeRevaluation(object value)
        {
            Navigate(nameof(NavigateEntityExchangeRevaluation), value);
        }

        /// <inheritdoc />
        public void NavigateEntityRollNClear(object value)
        {
            Navigate(nameof(NavigateEntityRollNClear), value);
        }

        /// <inheritdoc />
        public void NavigateExpenditureStatementDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateExpenditureStatementDialogView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateFixedAssetDepreciationStartView(object value)
        {
            Navigate(nameof(NavigateFixedAssetDepreciationStartView), value);
        }

        /// <inheritdoc />
        public void NavigateFixedAssetMaintenanceStartView(EvraTo.Framework.Common.Model.Dashboards.FinanceDashboard.PendingActivitiesOverviewDetails pendingActivitiesOverviewDetails)
        {
            Navigate(nameof(NavigateFixedAssetMaintenanceStartView), pendingActivitiesOverviewDetails);
        }

        /// <inheritdoc />
        public void NavigateFundRequestStartView(System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateFundRequestStartView), items);
        }

        /// <inheritdoc />
        public void NavigateFundingPositionReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateFundingPositionReportView), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateGLAnalysisReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateGLAnalysisReportView), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateGLAuditListReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateGLAuditListReportView), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateGeneralLedgerOpenTransactionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateGeneralLedgerOpenTransactionDialogView), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateGeneralLedgerTextReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateGeneralLedgerTextReportView), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateGroupPaidInvoicesReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateGroupPaidInvoicesReportView), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateInterCompanySettlementStartView(object value)
        {
            Navigate(nameof(NavigateInterCompanySettlementStartView), value);
        }

        /// <inheritdoc />
        public void NavigateInvoiceReconciliationReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateInvoiceReconciliationReportView), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateMappedEntityDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateMappedEntityDialog), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateOutStandingInvoiceReportDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateOutStandingInvoiceReportDialogView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigatePeriodEndProcessOverviewStartView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigatePeriodEndProcessOverviewStartView), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateProfitAndLossReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateProfitAndLossReportView), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateRunningCostFleetReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateRunningCostFleetReportView), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateRunningCostReportNSNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateRunningCostReportNSNavigationView), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateRunningCostReportNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateRunningCostReportNavigationView), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateTrialBalanceDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateTrialBalanceDialogView), navigationContext);
        }

        /// <inheritdoc />
        public void SettlementRequestDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(SettlementRequestDialogView), navigationContext);
        }

        /// <inheritdoc />
        public void VesselGeneralLedgerReportNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2 = default)
        {
            Navigate(nameof(VesselGeneralLedgerReportNavigationView), navigationContext, value, value2);
        }
    }
}
