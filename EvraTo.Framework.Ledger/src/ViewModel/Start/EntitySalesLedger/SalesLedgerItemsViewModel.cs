/*
 * Lists the accounting companies for the sales ledger side panel. Refresh makes sure a filter view
 * model exists, refreshes it and then the base list, which calls GetItems. GetItems sends the
 * filter's search text as both company id and name, wraps each result and selects the first one if
 * nothing is selected yet. Sort and group options are given as dotted property paths into each
 * item, and the actions menu is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.ModuleNavigation.Ledger;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Ledger.ViewModel.Data;

namespace EvraTo.Framework.Ledger.ViewModel.Start.EntitySalesLedger
{
    public class SalesLedgerItemsViewModel : SideListViewModel<AccountingCompanyLedgerViewModel>
    {
        private StartItemsFilterViewModel _sideListFilter;

        public StartItemsFilterViewModel SideListFilter
        {
            get { return _sideListFilter; }
            set { Set(() => SideListFilter, ref _sideListFilter, value); }
        }

        public SalesLedgerItemsViewModel(INavigationContext context)
            : base(context, "Sales Ledger Company List")
        {

        }

        public SalesLedgerItemsViewModel()
            : this(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {

            }
        }

        #region - Overrides of LedgerItemsViewModel -
        /// <summary>
        /// Without a LedgerStartParameter carrying a Filter, an empty result comes back and the
        /// selection is not touched. The request's paging values are not sent to the service, so
        /// every match comes back in one result. Example: three companies returned with nothing
        /// selected gives three items, and the first becomes SelectedItem.
        /// </summary>
        protected override async Task<ScrollResult<List<AccountingCompanyLedgerViewModel>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
        {
            var param = parameter as LedgerStartParameter;
            if (param != null && param.Filter != null)
            {
                List<AccountingCompanyPreview> pagedAccounts = null;
                try
                {
                    pagedAccounts = await VMService.DataService.AccountsServiceCoreAPI.GetEntityAccCompanyByUser(new AccountingCompanySearchRequest()
                    {
                        AccountingCompanyId = param.Filter.SearchString,
                        AccountingCompanyName = param.Filter.SearchString,
                    }, token);

                }
                catch (OperationCanceledException)
                {
                }

                // A null list, including after cancellation, clears the selection, raises the
                // change by hand and falls through to the empty result.
                if (pagedAccounts != null && pagedAccounts != null)
                {
                    var items = pagedAccounts.Select(x => new AccountingCompanyLedgerViewModel(x, NavigationContext)).ToList();

                    if (SelectedItem == null)
                    {
                        SelectedItem = items.FirstOrDefault();
                    }

                    return new ScrollResult<List<AccountingCompanyLedgerViewModel>>(items, 1, 1, 1, 1);
                }
                else
                {
                    SelectedItem = null;
                    OnSelectedItemChanged();
                }
            }
            return ScrollResult<List<AccountingCompanyLedgerViewModel>>.EmptyResult();
        }

        #endregion

        #region Refresh

        public override void Refresh(object parameter)
        {
            // A missing or differently typed parameter becomes a default LedgerStartParameter, so
            // the filter and the base always get a non-null one.
            var navigationParameter = parameter as LedgerStartParameter ?? new LedgerStartParameter();

            if (SideListFilter == null)
            {
                // Created only on the first refresh; its callback calls base.Refresh directly, so
                // reloads started by the filter skip this override and do not refresh the filter
                // again.
                SideListFilter = new StartItemsFilterViewModel(NavigationContext, navigationParameter, p => base.Refresh(p), true);
            }

            SideListFilter.Refresh(navigationParameter);

            base.Refresh(navigationParameter);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Paths are joined from nameof parts, e.g. "Entity.AccCompPreview.AccountingCompanyId";
        /// the management type path uses a literal name that a rename would not update.
        /// </summary>
        protected override SortDefinitionCollection CreateSorts()
        {
            return new SortDefinitionCollection(new[]{
                new SortDefinition(nameof(BaseScrollItem<AccountingCompanyLedgerViewModel>.Entity) +"."+ nameof(AccountingCompanyLedgerViewModel.AccCompPreview) +"."+ nameof(AccountingCompanyLedgerViewModel.AccCompPreview.AccountingCompanyId), "Company Id"), 
                new SortDefinition(nameof(BaseScrollItem<AccountingCompanyLedgerViewModel>.Entity) +"."+ nameof(AccountingCompanyLedgerViewModel.AccountingCompanyTitle), "Name"), new 
                SortDefinition(nameof(BaseScrollItem<AccountingCompanyLedgerViewModel>.Entity) +"."+ nameof(AccountingCompanyLedgerViewModel.AccCompPreview) +"."+ nameof(AccountingCompanyLedgerViewModel.AccCompPreview.AccountingCompanyStatusDescription), "Status"), 
                new SortDefinition(nameof(BaseScrollItem<AccountingCompanyLedgerViewModel>.Entity) +"."+ "ManagementTypeDescription", "Management Type"),
    
            });
        }

        /// <summary>
        /// Grouping uses the same status and management type paths as the sorts.
        /// </summary>
        protected override GroupDefinitionCollection CreateGroups()
        {
            return new GroupDefinitionCollection(new[]{
                new GroupDefinition(nameof(BaseScrollItem<AccountingCompanyLedgerViewModel>.Entity) +"."+nameof(AccountingCompanyLedgerViewModel.AccCompPreview) +"."+ nameof(AccountingCompanyLedgerViewModel.AccCompPreview.AccountingCompanyStatusDescription), "Status"),
                new GroupDefinition(nameof(BaseScrollItem<AccountingCompanyLedgerViewModel>.Entity) +"."+ "ManagementTypeDescription", "Management Type"),
            });
        }

        /// <summary>
        /// No side list actions; an empty container is returned.
        /// </summary>
        protected override MenuItem CreateActions()
        {
            var actions = new MenuItem();

            return actions;
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// The filter is cleaned before the base, which may own the list it filters.
        /// </summary>
        public override void Cleanup()
        {
            if (SideListFilter != null)
            {
                SideListFilter.Cleanup();
            }

            base.Cleanup();
        }
        #endregion
    }
}
