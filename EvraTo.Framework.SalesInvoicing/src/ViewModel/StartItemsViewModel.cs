/*
 * Lists, in pages, the accounting companies that sales invoicing can start from. Refresh lazily
 * creates a filter view model whose callback reloads the list through the base Refresh. GetItems
 * sends the filter's search string to the accounts service and wraps each result in a preview view
 * model. A messenger registration lets an invoice request put its accounting company id into the
 * search box and run the search. Cleanup undoes that registration and tears down the filter.
 */
namespace EvraTo.Framework.SalesInvoicing.ViewModel
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    using GalaSoft.MvvmLight.Messaging;
    using EvraTo.DataServices.Shared;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Contracts.Accounts;
    using EvraTo.Framework.Common.Model.Common;
    using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ModuleNavigation.SalesInvoicing;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.SalesInvoicing.ViewModel.Data;

    public class StartItemsViewModel : SideListViewModel<SalesInvoicingAccountingCompanyPreviewViewModel>
    {
        private StartItemsFilterViewModel _sideListFilter;

        public StartItemsFilterViewModel SideListFilter
        {
            get => _sideListFilter;
            set => Set(() => SideListFilter, ref _sideListFilter, value);
        }

        #region Constructors

        /// <summary>
        /// At design time this constructor loads a default parameter so the designer has data; at
        /// run time it does nothing more than the base constructor.
        /// </summary>
        public StartItemsViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "Entity Accounting Companies", true)
        {
            if (IsInDesignMode)
            {
                this.Refresh(new SalesInvoicingStartParameter());
            }
        }

        public StartItemsViewModel(INavigationContext context)
            : base(context, "Entity Accounting Companies", true)
        {
            // The token must match the one used in Cleanup's Unregister, or the handler stays
            // registered after Cleanup.
            Messenger.Default.Register<SalesInvoiceRequestViewModel>(this, "RefreshAsPerNavigationSideList", RefreshAsPerNavigation);
        }

        void RefreshAsPerNavigation(SalesInvoiceRequestViewModel invoiceRequest)
        {
            if (invoiceRequest != null)
            {
                // This new parameter is used only when no filter exists yet; an existing filter
                // keeps its current parameter.
                var data = new SalesInvoicingStartParameter();

                if (SideListFilter == null)
                {
                    SideListFilter = new StartItemsFilterViewModel(
                        this.NavigationContext,
                        data,
                        (param) => this.RefreshMiddleList(param));
                }
                // The company id goes in as plain search text, so it is matched against both
                // company id and name by GetItems.
                SideListFilter.SearchText = invoiceRequest.AccountingCompanyId;

                if (SideListFilter.SearchCommand != null)
                {
                    SideListFilter.SearchCommand.Execute(null);
                }
            }
        }
        #endregion

        public override void Refresh(object parameter)
        {
            // A null parameter or one of another type falls back to a default parameter rather
            // than failing.
            var data = parameter as SalesInvoicingStartParameter ?? new SalesInvoicingStartParameter();
            if (this.SideListFilter == null)
            {
                this.SideListFilter = new StartItemsFilterViewModel(
                    this.NavigationContext,
                    data,
                    (param) => this.RefreshMiddleList(param));
            }

            // The filter is updated even when it was just created with the same data, so a later
            // search writes into the parameter that is being loaded.
            this.SideListFilter.Refresh(data);
            base.Refresh(data);
        }

        /// <summary>
        /// Calls the base Refresh directly, which skips the override above, so the filter parameter
        /// is not replaced when the filter itself triggers a reload.
        /// </summary>
        private void RefreshMiddleList(SalesInvoicingStartParameter parameter)
        {
            base.Refresh(parameter);
        }

        protected override async Task<ScrollResult<List<SalesInvoicingAccountingCompanyPreviewViewModel>>> GetItems(
            PagedRequest request,
            object parameter,
            CancellationToken token)
        {
            var data = parameter as SalesInvoicingStartParameter;

            // Without a parameter that has a Filter, no service call is made and an empty result
            // is returned.
            if (data?.Filter != null)
            {
                try
                {
                    // One search string fills both the id and name fields of the request; for
                    // example, typing a company id also searches names for that text.
                    var accounts = await this.VMService.DataService.AccountsServiceCoreAPI.GetEntityAccCompanyByUserPaged(new CorePagedRequest<AccountingCompanySearchRequest>(request, new AccountingCompanySearchRequest() { AccountingCompanyId = data.Filter.SearchString, AccountingCompanyName = data.Filter.SearchString }), token);


                    if (accounts != null && accounts.Result != null)
                    {
                        var items = accounts
                            .Result
                            .Select(x => new SalesInvoicingAccountingCompanyPreviewViewModel(x, this.NavigationContext))
                            .ToList();
                        // Paging values come straight from the response, so the scrolling base
                        // sees the server's page count and total.
                        return new ScrollResult<List<SalesInvoicingAccountingCompanyPreviewViewModel>>(
                            items,
                            accounts.TotalPages,
                            accounts.TotalRecords,
                            accounts.PageSize,
                            accounts.PageNumber);
                    }

                    // Reached only when the response or its Result is null: the selection is
                    // cleared and announced before an empty result is returned.
                    this.SelectedItem = null;
                    this.OnSelectedItemChanged();
                }
                catch (System.OperationCanceledException)
                {
                }
            }
            return ScrollResult<List<SalesInvoicingAccountingCompanyPreviewViewModel>>.EmptyResult();
        }

        public override void Cleanup()
        {
            Messenger.Default.Unregister<SalesInvoiceRequestViewModel>(this, "RefreshAsPerNavigationSideList", RefreshAsPerNavigation);
            // Cleaning up the filter first clears its callback, so it can no longer reload this
            // list.
            if (_sideListFilter != null)
            {
                _sideListFilter.Cleanup();
                _sideListFilter = null;
            }
            base.Cleanup();
        }
    }
}
