/*
 * Loads one accounting company for the consolidated sales ledger view and exposes it as bindable
 * properties: the company record, its additional details, the financial year bounds and the
 * functional currency. SelectedAccountingCompanyChanged is the entry point. A blank id clears only
 * AccountingCompany; any other id runs three fetches concurrently under one fresh cancellation
 * token and one busy increment. Each fetch writes its own properties and swallows cancellation, so
 * a cancelled or empty fetch leaves those properties as they were. Cleanup cleans up the child
 * view models and drops the cached data.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Threading;
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.ViewModel.Data;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public class SalesLedgerConsolidatedViewModel : BaseViewModel
    {
        #region FIELDS

        private string _accountingCompanyId;
        private AccountingCompanyDetailViewModel _accountingCompanyDetail;
        private bool _headerIsVisible;
        private string _functionalCurrency;
        private string _chartHeaderId;
        private UserMenuItemViewModel _selectedVessel;
        private AccCompanyDetail _accountingCompany;
        private DateTime? _financialYearStartDate;
        private DateTime? _financialYearEndDate;
        /// <summary>
        /// Accounts-payable preview for the current company; it supplies the financial year dates
        /// and the functional currency. Each vessel fetch resets it to null first.
        /// </summary>
        private AccountsPayableAccountingCompanyPreview _baseParameter;

        #endregion

        #region PROPERTIES
        public string AccountingCompanyId
        {
            get => _accountingCompanyId;
            // Set raises PropertyChanged only when the new value differs from the stored one.
            set => Set(() => AccountingCompanyId, ref _accountingCompanyId, value);
        }

        public AccountingCompanyDetailViewModel AccountingCompanyDetail
        {
            get => _accountingCompanyDetail;
            set => Set(() => AccountingCompanyDetail, ref _accountingCompanyDetail, value);
        }

        public bool HeaderIsVisible
        {
            get => _headerIsVisible;
            set => Set(() => HeaderIsVisible, ref _headerIsVisible, value);
        }

        public string FunctionalCurrency
        {
            get => _functionalCurrency;
            set => Set(() => FunctionalCurrency, ref _functionalCurrency, value);
        }

        public string ChartHeaderId
        {
            get => _chartHeaderId;
            set => Set(() => ChartHeaderId, ref _chartHeaderId, value);
        }

        public UserMenuItemViewModel SelectedVessel
        {
            get => _selectedVessel;
            set => Set(() => SelectedVessel, ref _selectedVessel, value);
        }
        public AccCompanyDetail AccountingCompany
        {
            get => _accountingCompany;
            set => Set(() => AccountingCompany, ref _accountingCompany, value);
        }

        public DateTime? FinancialYearStartDate
        {
            get => _financialYearStartDate;
            set => Set(() => FinancialYearStartDate, ref _financialYearStartDate, value);
        }

        public DateTime? FinancialYearEndDate
        {
            get => _financialYearEndDate;
            set => Set(() => FinancialYearEndDate, ref _financialYearEndDate, value);
        }
        #endregion

        #region CONSTRUCTOR
        public SalesLedgerConsolidatedViewModel(INavigationContext navigationContext) : base(navigationContext)
        {
        }
        #endregion

        #region METHODS
        /// <summary>
        /// Cancellation leaves AccountingCompany unchanged; any other exception reaches the
        /// Task.WhenAll in SelectedAccountingCompanyChanged.
        /// </summary>
        private async Task GetAccountingCompanyAsync(string coyId, CancellationToken token)
        {
            try
            {
                this.AccountingCompany = await this.VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(coyId, token);
            }
            catch (OperationCanceledException)
            {                
            }
        }
        /// <summary>
        /// For example, a coyId of " " sets AccountingCompany to null and returns without raising
        /// busy, so the details, dates and currency from the previous company remain.
        /// </summary>
        public async Task SelectedAccountingCompanyChanged(string coyId)
        {
            if (string.IsNullOrWhiteSpace(coyId))
            {
                this.AccountingCompany = null;
                return;
            }
            AddIsBusy();
            try
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                // WhenAll waits for all three tasks. A non-cancellation exception from any of them
                // is rethrown to the caller, and the finally still removes the busy count.
                await Task.WhenAll(GetAccountCompanyAdditionalInfo(coyId, token), GetAccountingCompanyAsync(coyId, token), GetVesselDetailsForSelectedMenu(coyId, token));
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

        }
        /// <summary>
        /// Updates AccountingCompanyDetail only when the service returns an entity, and then takes
        /// AccountingCompanyId from that entity rather than from coyId.
        /// </summary>
        private async Task GetAccountCompanyAdditionalInfo(string coyId, CancellationToken token)
        {
            AccountingCompanyDetail entity = null;
            try
            {
                entity = await this.VMService.DataService.AccountsServiceCoreAPI.GetAccCompanyAdditionalInfo(coyId, token);
            }
            catch (OperationCanceledException)
            {
            }
            if (entity != null)
            {
                this.AccountingCompanyDetail = new AccountingCompanyDetailViewModel(entity, NavigationContext);
                this.AccountingCompanyId = this.AccountingCompanyDetail.AccountingCompanyId;
            }
        }
        private async Task GetVesselDetailsForSelectedMenu(string accountingCompanyId, CancellationToken token)
        {
            // Cleared first so that a cancelled call cannot leave the previous company's preview
            // in place.
            _baseParameter = null;

            try
            {
                _baseParameter = await this.VMService.DataService.AccountsServiceCoreAPI.GetAccountsPayableAccCompany(new GetAccountsPayableAccCompanyRequest()
                {
                    AccountingCompanyId = accountingCompanyId,
                }, token);
            }
            catch (OperationCanceledException)
            {
            }

            // With no preview, the dates and currency keep the values from the previous company.
            if (_baseParameter != null)
            {
                this.FinancialYearStartDate = _baseParameter.FinancialYearStartDate;
                this.FinancialYearEndDate = _baseParameter.FinancialYearEndDate;

                this.FunctionalCurrency = _baseParameter.FunctionalCurrency;
            }
        }

        /// <summary>
        /// Child view models get their own Cleanup before being dropped, while plain data is just
        /// released. The fields are cleared directly, so no property change notifications are
        /// raised.
        /// </summary>
        public override void Cleanup()
        {
            if (_accountingCompanyDetail != null)
            {
                _accountingCompanyDetail.Cleanup();
                _accountingCompanyDetail = null;
            }
            if (_selectedVessel != null)
            {
                _selectedVessel.Cleanup();
                _selectedVessel = null;
            }
            if (_accountingCompany != null)
            {
                _accountingCompany = null;
            }
            if (_baseParameter != null)
            {
                _baseParameter = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}
