/*
 * Supplies paged invoice search results to a scroll list. The base collection asks GetItems for
 * each page. GetItems sends that page request together with SearchRequest to the accounts service
 * and wraps every returned row in a scroll item view model. While SearchRequest is null every page
 * comes back empty. ClearFilterCommand clears every column filter of a grid in one batch.
 */
namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceSearch
{
    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Linq.Expressions;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Collections.Generic;
    using System.Linq;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Contracts.Accounts;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Model.Common;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource.Controls;

    public class InvoiceSearchCollectionViewModel : BaseScrollCollection<BaseScrollItem<InvoiceSearchResponseViewModel>>
    {
        private InvoiceSearchRequest _searchRequest;
        private RelayCommand<VGridView> _clearFilterCommand;
       
        public InvoiceSearchCollectionViewModel()
            : base(disablePaging: false)
        {
            AutoPage = true;
        }

        protected async override Task<ScrollResult<List<BaseScrollItem<InvoiceSearchResponseViewModel>>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Without a page request or search criteria no service call is made and an empty
            // result is returned.
            if (request != null && this.SearchRequest != null)
            {
                var data = default(EvraTo.DataServices.Shared.PagedResponse<List<InvoiceSearchResponse>>);

                // busy start
                AddIsBusy();

                // A cancelled call is swallowed and leaves data null, which yields the empty
                // result below; other exceptions propagate, and finally lowers the busy state
                // either way.
                try
                {
                    // Paging and criteria travel together in one CorePagedRequest, and the token
                    // is handed on so the call can be cancelled.
                    data = await base.VMService.DataService.AccountsServiceCoreAPI.GetInvoiceSearchList(new CorePagedRequest<InvoiceSearchRequest>(request, this.SearchRequest), token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // busy end
                    RemoveIsBusy();
                }


                if (data != null && data.Result != null)
                {
                    // Each response row becomes an InvoiceSearchResponseViewModel sharing this
                    // collection's navigation context; page counts, totals, size and number are
                    // copied from the service response.
                    var vms = data.Result.Select(x => new BaseScrollItem<InvoiceSearchResponseViewModel>(new InvoiceSearchResponseViewModel(x, this.NavigationContext))).ToList();

                    return new ScrollResult<List<BaseScrollItem<InvoiceSearchResponseViewModel>>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }

                return ScrollResult<List<BaseScrollItem<InvoiceSearchResponseViewModel>>>.EmptyResult();
            }

            return ScrollResult<List<BaseScrollItem<InvoiceSearchResponseViewModel>>>.EmptyResult();
        }

        public InvoiceSearchRequest SearchRequest
        {
            get { return _searchRequest; }
            set { Set(() => SearchRequest, ref _searchRequest, value); }
        }

        private bool CanClearFilters(VGridView arg)
        {
            // Enables the command only when a grid is passed.
            return arg != null;
        }

        private void ClearFilters(VGridView dataGrid)
        {
            if (dataGrid != null && dataGrid.FilterDescriptors != null)
            {
                // Notifications are held back while every column's filters are cleared, and resume
                // only after the last column.
                dataGrid.FilterDescriptors.SuspendNotifications();
                foreach (var c in dataGrid.Columns)
                {
                    c.ClearFilters();
                }
                dataGrid.FilterDescriptors.ResumeNotifications();
            }
        }

        public RelayCommand<VGridView> ClearFilterCommand { get { return _clearFilterCommand ?? (_clearFilterCommand = new RelayCommand<VGridView>(ClearFilters, CanClearFilters)); } }

        public override void Cleanup()
        {           
            if (SearchRequest != null)
            {
                // With the criteria nulled, any later GetItems call returns an empty result
                // without calling the service.
                SearchRequest = null;
            }

            _clearFilterCommand = null;

            base.Cleanup();
        }
    }
}
