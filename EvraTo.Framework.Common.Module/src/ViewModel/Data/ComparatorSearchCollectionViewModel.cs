/*
 * Pages comparator invoice search results into a scrolling grid and lets the grid's column filters
 * be cleared in one step. The base scroll collection calls GetItems for each page. GetItems sends
 * the page request together with the held SearchRequest to the accounts service and wraps each
 * returned row in a scroll item. Without a SearchRequest, or when the call is cancelled, the page
 * comes back empty. Cleanup drops the request and the cached command before the base cleans up.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;
using Telerik.Windows.Data;


namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public partial class ComparatorSearchCollectionViewModel : BaseScrollCollection<BaseScrollItem<ComparatorInvoiceSearchResponseViewModel>>
    {
        private RelayCommand<VGridView> _clearFilterCommand;

        private InvoiceSearchRequest _searchRequest;

        public InvoiceSearchRequest SearchRequest { get => _searchRequest; set => _searchRequest = value; }

        /// <summary>
        /// Created on first read and cached; Cleanup clears the cache, so a later read builds a new
        /// command.
        /// </summary>
        public RelayCommand<VGridView> ClearFilterCommand => _clearFilterCommand ?? (_clearFilterCommand = new RelayCommand<VGridView>(ClearFilters, CanClearFilters));
               
        protected override async Task<ScrollResult<List<BaseScrollItem<ComparatorInvoiceSearchResponseViewModel>>>> GetItems(PagedRequest request, CancellationToken token)
        {
            if (request != null && SearchRequest!=null)
            {
                PagedResponse<List<ComparatorInvoiceSearchResponse>> data = null;
                // A cancelled call is swallowed and leaves data null, which falls through to the
                // empty result below; other exceptions propagate to the caller.
                try
                {
                    data = await this.VMService.DataService.AccountsServiceCoreAPI.GetComparatorInvoiceSearchList(new CorePagedRequest<InvoiceSearchRequest>(request, SearchRequest), token);
                }
                catch (System.OperationCanceledException ex) { }

                if (data != null && data.Result != null)
                {
                    var vms = data.Result.Select(x => new BaseScrollItem<ComparatorInvoiceSearchResponseViewModel>(new ComparatorInvoiceSearchResponseViewModel(x, this.NavigationContext))).ToList();
                    // Paging figures are passed through from the service response, not recounted
                    // from the mapped list.
                    return new ScrollResult<List<BaseScrollItem<ComparatorInvoiceSearchResponseViewModel>>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }

                return ScrollResult<List<BaseScrollItem<ComparatorInvoiceSearchResponseViewModel>>>.EmptyResult();
            }

            return ScrollResult<List<BaseScrollItem<ComparatorInvoiceSearchResponseViewModel>>>.EmptyResult();
        }
              
        private bool CanClearFilters(VGridView dataGrid)
        {
            return dataGrid != null && dataGrid.FilterDescriptors != null;
        }

        private void ClearFilters(VGridView dataGrid)
        {
            if (dataGrid != null && dataGrid.FilterDescriptors != null)
            {
                // Notifications are held while every column is cleared and resumed afterwards, so
                // listeners are not notified once per column.
                dataGrid.FilterDescriptors.SuspendNotifications();

                foreach (var c in dataGrid.Columns)
                {
                    c.ClearFilters();
                }
                dataGrid.FilterDescriptors.ResumeNotifications();
            }
        }
       
        public override void Cleanup()
        {
            if (this.SearchRequest != null)
            {
                this.SearchRequest = null;
            }

            //Command
            this._clearFilterCommand = null;

            base.Cleanup();
        }
    }
}
