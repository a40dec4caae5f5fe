/*
 * Supplies a paged side list of accounting companies, loaded through the accounts service and
 * wrapped as preview view models. A StartItemsFilterViewModel holds the search state and is
 * created on first use, with RefreshMiddleList as its callback, so filter-driven refreshes go
 * straight to the base list refresh. Navigation from elsewhere arrives as a
 * SalesInvoiceRequestViewModel message on the "RefreshAsPerNavigationSideList" token. It puts the
 * request's AccountingCompanyId into the filter and runs the filter's search command. The
 * messenger registration made in the context constructor is undone in Cleanup, which also releases
 * the filter.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModelBase;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.ModuleNavigation.SalesInvoicing;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.MapLegalEntity
{
    public class MapLegalEntityStartItemsViewModel : SideListViewModel<SalesInvoicingAccountingCompanyPreviewViewModel>
    {
        /// <summary>
        /// Created on the first Refresh or navigation message rather than in a constructor, and set
        /// back to null in Cleanup.
        /// </summary>
        private StartItemsFilterViewModel _sideListFilter;

        public StartItemsFilterViewModel SideListFilter
        {
            get => _sideListFilter;
            set => Set(() => SideListFilter, ref _sideListFilter, value);
        }

        /// <summary>
        /// The design-time constructor uses a design navigation context and loads with a default
        /// parameter only in design mode. It registers no messenger handler.
        /// </summary>
        public MapLegalEntityStartItemsViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "Map Legal Entity", true)
        {
            if (IsInDesignMode)
            {
                Refresh(new SalesInvoicingStartParameter());
            }
        }

        public MapLegalEntityStartItemsViewModel(INavigationContext context) : base(context, "Map Legal Entity", true)
        {
            // Cleanup must unregister with this same token and handler, or the messenger keeps
            // calling this instance.
            Messenger.Default.Register<SalesInvoiceRequestViewModel>(this, "RefreshAsPerNavigationSideList", RefreshAsPerNavigation);
        }

        private void RefreshAsPerNavigation(SalesInvoiceRequestViewModel obj)
        {
            if (obj != null)
            {
                SalesInvoicingStartParameter par = new SalesInvoicingStartParameter();

                // A message can arrive before any Refresh, so the filter may have to be created
                // here with a default parameter.
                if (SideListFilter == null)
                {
                    SideListFilter = new StartItemsFilterViewModel(NavigationContext, par, param => RefreshMiddleList(param));
                }

                // The company id becomes the search text, and the search runs only when the filter
                // exposes a command.
                SideListFilter.SearchText = obj.AccountingCompanyId;
                if (SideListFilter.SearchCommand != null)
                {
                    SideListFilter.SearchCommand.Execute(null);
                }
            }
        }

        ///<inheritdoc/>
        public override void Refresh(object parameter)
        {
            // A null parameter, or one of another type, is replaced by a default one, so the
            // filter and the base list always get a SalesInvoicingStartParameter.
            var parater = parameter as SalesInvoicingStartParameter ?? new SalesInvoicingStartParameter();

            if (SideListFilter == null)
            {
                SideListFilter = new StartItemsFilterViewModel(NavigationContext, parater, param => RefreshMiddleList(param));
            }

            // The filter is refreshed with the same parameter before the base list loads.
            SideListFilter.Refresh(parater);

            base.Refresh(parater);
        }

        /// <summary>
        /// Calls base.Refresh and skips this class's override, so a filter change reloads the list
        /// without refreshing the filter again.
        /// </summary>
        private void RefreshMiddleList(SalesInvoicingStartParameter parameter)
        {
            base.Refresh(parameter);
        }

        /// <inheritdoc />
        protected override async Task<ScrollResult<List<SalesInvoicingAccountingCompanyPreviewViewModel>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
        {
            var param = parameter as SalesInvoicingStartParameter;
            // Without a parameter or filter, no service call is made and the list is empty.
            if (param != null && param.Filter != null)
            {
                try
                {
                    // The same search string is sent as both the id and the name criterion.
                    var accounts = await VMService.DataService.AccountsServiceCoreAPI.GetEntityAccCompanyByUserPaged(new CorePagedRequest<DataServices.Shared.Contracts.Accounts.AccountingCompanySearchRequest>  (request, new DataServices.Shared.Contracts.Accounts.AccountingCompanySearchRequest()
                    {
                        AccountingCompanyId= param.Filter.SearchString,
                        AccountingCompanyName= param.Filter.SearchString
                    }), token);
                    if (accounts != null && accounts.Result != null)
                    {
                        var items = accounts.Result.Select(x => new SalesInvoicingAccountingCompanyPreviewViewModel(x, NavigationContext)).ToList();

                        // The response's paging figures are passed on unchanged with the mapped
                        // items.
                        return new ScrollResult<List<SalesInvoicingAccountingCompanyPreviewViewModel>>(items, accounts.TotalPages, accounts.TotalRecords, accounts.PageSize, accounts.PageNumber);
                    }
                    else
                    {
                        // When the service returns no result, the selection is cleared and its
                        // change signalled before falling through to an empty result.
                        SelectedItem = null;
                        OnSelectedItemChanged();
                    }
                }
                catch (OperationCanceledException)
                {
                    // Cancellation yields an empty result, while other exceptions propagate to the
                    // caller.
                    return ScrollResult<List<SalesInvoicingAccountingCompanyPreviewViewModel>>.EmptyResult();
                }
            }

            return ScrollResult<List<SalesInvoicingAccountingCompanyPreviewViewModel>>.EmptyResult();
        }

        public override void Cleanup()
        {
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister<SalesInvoiceRequestViewModel>(this, "RefreshAsPerNavigationSideList", RefreshAsPerNavigation);
            // The filter is cleaned up and dropped before the base cleanup runs.
            if (_sideListFilter != null)
            {
                _sideListFilter.Cleanup();
                _sideListFilter = null;
            }

            base.Cleanup();
        }
    }
}
