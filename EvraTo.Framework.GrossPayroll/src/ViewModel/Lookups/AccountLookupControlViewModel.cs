/*
 * Looks up accounts for one chart header, either by paged search or by opening a tree browser for
 * the same chart header. GetItems puts the search text and stored chart header id into a paged
 * request, calls the gross payroll service, and wraps each returned account in a view model.
 * Lookup passes SelectedItemChanged as the tree's callback, so an account picked there becomes
 * SelectedItem here. Both paths do nothing while the chart header id is blank.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Lookups
{
    public class AccountLookupControlViewModel : BaseLookupViewModel<ChartDetailAccountResponseViewModel>
    {
        #region Constructors
        /// <summary>
        /// The chart header id is fixed here and sent with every search and tree lookup, and
        /// AllowLookup is switched on so Lookup can open the tree.
        /// </summary>
        public AccountLookupControlViewModel(EvraTo.Framework.Common.Services.INavigationContext navigationContext, Action<ChartDetailAccountResponseViewModel> selectionAction, string chartHeaderId) : base(navigationContext, selectionAction, false)
        {
            AllowLookup = true;
            _chartHeaderId = chartHeaderId;
        }
        #endregion

        #region Fields
        private string _chartHeaderId;
        #endregion

        #region Public Methods
        /// <summary>
        /// Callback handed to the tree lookup; the cast is unchecked, so any argument that is not a
        /// ChartDetailAccountResponseViewModel throws InvalidCastException.
        /// </summary>
        public void SelectedItemChanged(object obj)
        {
            var selectedItem = (ChartDetailAccountResponseViewModel)obj;
            SelectedItem = selectedItem;
        }
        #endregion

        #region BaseLookupViewModel
        /// <summary>
        /// Returns EmptyResult when the chart header id is blank, when the call is cancelled, or
        /// when the page holds no rows; otherwise the server's page size, number and totals are
        /// passed through unchanged.
        /// </summary>
        protected override async Task<ScrollResult<List<ChartDetailAccountResponseViewModel>>> GetItems(PagedRequest request, string searchText, System.Threading.CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(this._chartHeaderId))
            {
                var searchRequest = new ChartDetailAccountRequest { SearchText = searchText, ChartHeaderId = this._chartHeaderId };
                DataServices.Shared.PagedResponse<List<ChartDetailAccountResponse>> accountList = null;
                // RemoveIsBusy sits in finally so the busy count drops again even when the call is
                // cancelled or throws.
                AddIsBusy();
                try
                {
                    // Cancellation is swallowed and leaves accountList null, so the method falls
                    // through to the empty result.
                    accountList = await this.VMService.DataService.GrossPayrollServiceCoreAPI.GetChartDetailAccountListPaged(new EvraTo.Framework.Common.Model.Common.CorePagedRequest<EvraTo.Contracts.Custom.GrossPayroll.ChartDetailAccountRequest>(request, searchRequest), token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                if (accountList != null && accountList.Result != null && accountList.Result.Any())
                {
                    var vms = accountList.Result.Select(x => new ChartDetailAccountResponseViewModel(x, this.NavigationContext)).ToList();

                    return new ScrollResult<List<ChartDetailAccountResponseViewModel>>(vms, accountList.TotalPages, accountList.TotalRecords, accountList.PageSize, accountList.PageNumber);
                }
            }
            return ScrollResult<List<ChartDetailAccountResponseViewModel>>.EmptyResult();
        }

        protected override void Lookup()
        {
            // CanLookup alone is not enough; the tree needs a chart header id to load anything.
            if (CanLookup() && !string.IsNullOrWhiteSpace(this._chartHeaderId))
            {
                VMService.ModuleNavigationService.GrossPayroll.NavigateChartDetailAccountsTreeLookupView(
                    this.NavigationContext,
                    this._chartHeaderId,
                    SelectedItemChanged
                    );
            }
        }
        #endregion
    }
}
