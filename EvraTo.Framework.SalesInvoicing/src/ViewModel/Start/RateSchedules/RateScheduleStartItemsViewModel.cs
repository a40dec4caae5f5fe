/*
 * Supplies the side list of accounting companies on the rate-schedule start screen, driven by a
 * filter view model that is created on the first refresh. Refresh passes the start parameter to
 * the filter and then reloads the list. When the filter later reports a change, RefreshMiddleList
 * reloads the list without refreshing the filter again. GetItems searches the user's accounting
 * companies with the filter text and selects the first match, or clears the selection when nothing
 * matches.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ModuleNavigation.SalesInvoicing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.RateSchedules
{
    public class RateScheduleStartItemsViewModel : SideListViewModel<AccountingCompanyPreviewWrapperViewModel>
    {
        private StartItemsFilterViewModel _sideListFilter;
        public StartItemsFilterViewModel SideListFilter 
        {
            get => _sideListFilter;
            set => Set(() => SideListFilter, ref _sideListFilter, value);
        }
        public RateScheduleStartItemsViewModel(INavigationContext context) : base(context, "")
        {
        }

        public override void Refresh(object parameter)
        {
            // A missing or differently typed parameter is replaced by a default start parameter,
            // so the filter and the base always receive one.
            SalesInvoicingStartParameter startParameter = parameter as SalesInvoicingStartParameter ?? new SalesInvoicingStartParameter();
            // The filter is created once and reused; later refreshes only pass it the new
            // parameter.
            if(SideListFilter == null)
            {
                SideListFilter = new StartItemsFilterViewModel(NavigationContext, startParameter, param => RefreshMiddleList(param));
            }            
            SideListFilter.Refresh(startParameter);
            base.Refresh(startParameter);
        }
        protected override async Task<ScrollResult<List<AccountingCompanyPreviewWrapperViewModel>>> GetItems(PagedRequest request, object parameter, System.Threading.CancellationToken token)
        {
            // Without a start parameter that carries a filter, no search runs and the list comes
            // back empty.
            if (parameter is SalesInvoicingStartParameter param && param.Filter != null)
            {                                
                AddIsBusy();

                List<AccountingCompanyPreview> accounts = null;

                try
                {
                    // The same search text is sent as both the company id and the company name.
                    accounts = await base.VMService.DataService.AccountsServiceCoreAPI.GetEntityAccCompanyByUser(new AccountingCompanySearchRequest
                    {
                        AccountingCompanyId= param.Filter.SearchString,
                        AccountingCompanyName = param.Filter.SearchString
                    }, token);
                    
                    if (accounts != null && accounts.Any())
                    {
                        var items = accounts.Select(x => new AccountingCompanyPreviewWrapperViewModel(x, NavigationContext, string.Empty,false)).ToList();
                        SelectedItem = items.FirstOrDefault();
                        // All matching companies are returned as one page, with every count fixed
                        // at 1.
                        return new ScrollResult<List<AccountingCompanyPreviewWrapperViewModel>>(items, 1, 1, 1, 1);
                    }
                    else
                    {
                        SelectedItem = null;
                        // The hook is called directly after the selection is cleared, so anything
                        // that depends on the selection reacts to the empty result.
                        OnSelectedItemChanged();
                    }
                }
                catch (System.OperationCanceledException) { }
                finally 
                {
                    // Runs on every exit from the try block, including the early return and a
                    // cancellation, so the busy count added above is always removed.
                    RemoveIsBusy();
                }                
            }
            return ScrollResult<List<AccountingCompanyPreviewWrapperViewModel>>.EmptyResult();
        }

        private void RefreshMiddleList(SalesInvoicingStartParameter parameter)
        {
            // Calls the base reload directly and skips this class's Refresh override, so the
            // filter that raised the callback is not refreshed again.
            base.Refresh(parameter);            
        }

        public override void Cleanup()
        {
            // The filter is cleaned up before the base cleanup, and the field is set to null so a
            // second Cleanup call skips it.
            if(_sideListFilter != null)
            {
                _sideListFilter.Cleanup();
                _sideListFilter = null;
            }
            base.Cleanup();
        }
    }
}
